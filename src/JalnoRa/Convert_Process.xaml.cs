using Kernel_Document_Converter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;

namespace JalnoRa
{
    /// <summary>
    /// Converts each file of MainHomePage.m_List to m_DestinationType on a worker thread.
    /// Extract_Process runs in the same window, with its own work on each file.
    /// </summary>
    public partial class Convert_Process : Window
    {
        /// <summary>
        /// Static, so the choice is shared by every Convert_Process and stays set between runs.
        /// When true, a new file is skipped once the credit is used up; when false, it is still
        /// converted.
        /// </summary>
        public static bool m_SkipAdditional = false;
        /// <summary>
        /// The worker thread started in Window_Loaded reads these public settings, so they must be
        /// set before the window is shown.
        /// </summary>
        public string m_DestinationType = "";
        public string m_DestinationPath = "";
        /// <summary>
        /// One of "All", "Even", "Odd", "Range" or "Number", matched case-sensitively in
        /// funToKeepPage; any other value keeps every page.
        /// </summary>
        public string m_PageFilterType = "All";
        public string m_PageFilter = "";
        public bool m_FollowHierarchy = false;
        public bool m_HtmlToPdf2nd = false;

        /// <summary>
        /// Protected so a derived window can relabel the progress text.
        /// </summary>
        protected string m_strWorking = "Converting: ";
        protected string m_strDone = "Converted";
        /// <summary>
        /// Written on the UI thread by Stop and Closing, and read by the worker between files;
        /// volatile makes sure the worker sees the change. A file already started always runs to
        /// the end.
        /// </summary>
        private volatile bool m_bStop = false;
        /// <summary>
        /// Read and cleared only on the UI thread (the final Invoke and Window_Closing), so it
        /// needs no volatile.
        /// </summary>
        private bool m_bRunning = true;
        /// <summary>
        /// The counters change only on the worker thread. Dispatcher.Invoke runs the UI updates
        /// synchronously, so the worker waits while they are read.
        /// </summary>
        private int m_nDone = 0;
        private int m_nFailed = 0;
        private int m_nSkipped = 0;

        public Convert_Process()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Work starts on Loaded so the window is on screen before the first file. The new thread
        /// is a foreground thread and keeps the process alive until its loop ends.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = CForLaunchUp.m_AppNameView;
            Thread thread = new Thread(funToRunFiles);
            thread.Start();
        }

        private void funToRunFiles()
        {
            // MainHomePage.m_List is enumerated on this thread for the whole run, so it must not
            // change while this window is open.
            foreach (string file in MainHomePage.m_List)
            {
                if (m_bStop)
                {
                    break;
                }
                Application.Current.Dispatcher.Invoke(() => tb_File.Text = m_strWorking + file);
                try
                {
                    // True counts as done and false as skipped (no credit left, or no page kept).
                    // An exception counts as failed, and the loop moves on to the next file.
                    if (funToProcessFile(file))
                    {
                        m_nDone++;
                    }
                    else
                    {
                        m_nSkipped++;
                    }
                }
                catch (Exception ex)
                {
                    m_nFailed++;
                    Application.Current.Dispatcher.Invoke(() => lb_Failed.Items.Add(file + ": " + ex.Message));
                }
                Application.Current.Dispatcher.Invoke(() => tb_Counts.Text = m_strDone + ": " + m_nDone + "   Failed: " + m_nFailed + "   Skipped: " + m_nSkipped);
            }

            // This also runs after a stop, so the keys recorded for files already converted are
            // saved.
            CForLaunchUp.funToSaveUsedFiles();
            Application.Current.Dispatcher.Invoke(() =>
            {
                tb_File.Text = (m_bStop ? "Stopped. " : "Finished. ") + m_nDone + " " + m_strDone.ToLower() + ", " + m_nFailed + " failed, " + m_nSkipped + " skipped.";
                b_Stop.IsEnabled = false;
                b_Close.IsEnabled = true;
                // Clearing m_bRunning here, on the UI thread, is what lets Window_Closing allow
                // the close.
                m_bRunning = false;
            });
        }

        /// <summary>
        /// Returns false when the page filter leaves no page. The document is loaded before the
        /// folder is made, so such a file creates no folder. The extension is the type lowercased:
        /// "JPEG" gives ".jpeg" and "JPG" gives ".jpg".
        /// </summary>
        protected virtual bool funToWorkFile(string file)
        {
            using Aspose.Pdf.Document pdf = funToLoadPages(file, m_PageFilterType, m_PageFilter, m_HtmlToPdf2nd);
            if (pdf == null)
            {
                return false;
            }

            string strFolder = funToOutputFolder(file, m_DestinationPath, m_FollowHierarchy);
            string strName = Path.GetFileNameWithoutExtension(file);
            string strExt = "." + m_DestinationType.ToLower();
            switch (m_DestinationType)
            {
                case "PDF": pdf.Save(funToFreePath(strFolder, strName, strExt), Aspose.Pdf.SaveFormat.Pdf); break;
                case "DOCX": pdf.Save(funToFreePath(strFolder, strName, strExt), Aspose.Pdf.SaveFormat.DocX); break;
                case "DOC": pdf.Save(funToFreePath(strFolder, strName, strExt), Aspose.Pdf.SaveFormat.Doc); break;
                case "EPUB": pdf.Save(funToFreePath(strFolder, strName, strExt), Aspose.Pdf.SaveFormat.Epub); break;
                case "XPS": pdf.Save(funToFreePath(strFolder, strName, strExt), Aspose.Pdf.SaveFormat.Xps); break;
                case "HTML": pdf.Save(funToFreePath(strFolder, strName, strExt), Aspose.Pdf.SaveFormat.Html); break;
                case "PPTX": pdf.Save(funToFreePath(strFolder, strName, strExt), Aspose.Pdf.SaveFormat.Pptx); break;
                case "XLSX": pdf.Save(funToFreePath(strFolder, strName, strExt), new Aspose.Pdf.ExcelSaveOptions { Format = Aspose.Pdf.ExcelSaveOptions.ExcelFormat.XLSX }); break;
                case "ODS": pdf.Save(funToFreePath(strFolder, strName, strExt), new Aspose.Pdf.ExcelSaveOptions { Format = Aspose.Pdf.ExcelSaveOptions.ExcelFormat.ODS }); break;
                case "CSV": pdf.Save(funToFreePath(strFolder, strName, strExt), new Aspose.Pdf.ExcelSaveOptions { Format = Aspose.Pdf.ExcelSaveOptions.ExcelFormat.CSV }); break;
                case "XLS":
                    // XLS is made in two steps: XLSX is written to memory, then Aspose.Cells
                    // re-saves it as Excel 97-2003. Position is reset so the workbook reads from
                    // the start.
                    using (MemoryStream xlsx = new MemoryStream())
                    {
                        pdf.Save(xlsx, new Aspose.Pdf.ExcelSaveOptions { Format = Aspose.Pdf.ExcelSaveOptions.ExcelFormat.XLSX });
                        xlsx.Position = 0;
                        new Aspose.Cells.Workbook(xlsx).Save(funToFreePath(strFolder, strName, strExt), Aspose.Cells.SaveFormat.Excel97To2003);
                    }
                    break;
                case "PPT":
                    // PPT also goes through PPTX in memory, which Aspose.Slides then re-saves.
                    using (MemoryStream pptx = new MemoryStream())
                    {
                        pdf.Save(pptx, Aspose.Pdf.SaveFormat.Pptx);
                        pptx.Position = 0;
                        new Aspose.Slides.Presentation(pptx).Save(funToFreePath(strFolder, strName, strExt), Aspose.Slides.Export.SaveFormat.Ppt);
                    }
                    break;
                default:
                    funToSaveThroughWords(pdf, strFolder, strName, strExt);
                    break;
            }
            return true;
        }

        /// <summary>
        /// The formats Aspose.Pdf does not write: ODT, RTF, TXT, MHTML, OXPS, and the images and SVG, one file a page.
        /// </summary>
        private void funToSaveThroughWords(Aspose.Pdf.Document pdf, string strFolder, string strName, string strExt)
        {
            Aspose.Words.Document doc;
            using (MemoryStream stream = new MemoryStream())
            {
                // The filtered PDF is written to memory so Aspose.Words loads only the kept pages.
                pdf.Save(stream, Aspose.Pdf.SaveFormat.Pdf);
                stream.Position = 0;
                doc = new Aspose.Words.Document(stream, new Aspose.Words.Loading.LoadOptions { LoadFormat = Aspose.Words.LoadFormat.Pdf });
            }

            Aspose.Words.SaveFormat format;
            switch (m_DestinationType)
            {
                case "ODT": doc.Save(funToFreePath(strFolder, strName, strExt), Aspose.Words.SaveFormat.Odt); return;
                case "RTF": doc.Save(funToFreePath(strFolder, strName, strExt), Aspose.Words.SaveFormat.Rtf); return;
                case "TXT": doc.Save(funToFreePath(strFolder, strName, strExt), Aspose.Words.SaveFormat.Text); return;
                case "MHTML": doc.Save(funToFreePath(strFolder, strName, strExt), Aspose.Words.SaveFormat.Mhtml); return;
                case "OXPS": doc.Save(funToFreePath(strFolder, strName, strExt), Aspose.Words.SaveFormat.OpenXps); return;
                case "JPEG":
                case "JPG": format = Aspose.Words.SaveFormat.Jpeg; break;
                case "BMP": format = Aspose.Words.SaveFormat.Bmp; break;
                case "EMF": format = Aspose.Words.SaveFormat.Emf; break;
                case "TIFF": format = Aspose.Words.SaveFormat.Tiff; break;
                case "PNG": format = Aspose.Words.SaveFormat.Png; break;
                case "GIF": format = Aspose.Words.SaveFormat.Gif; break;
                case "SVG": format = Aspose.Words.SaveFormat.Svg; break;
                // Reached when funToReturnSaveType returned an empty or unknown name;
                // funToRunFiles then counts the file as failed.
                default: throw new NotSupportedException("Unknown destination type: " + m_DestinationType);
            }

            // One image file per page. PageSet is zero-based and the file suffix one-based, so
            // page index 0 is saved as "name_1.png".
            for (int i = 0; i < pdf.Pages.Count; i++)
            {
                Aspose.Words.Saving.ImageSaveOptions options = new Aspose.Words.Saving.ImageSaveOptions(format);
                options.PageSet = new Aspose.Words.Saving.PageSet(i);
                doc.Save(funToFreePath(strFolder, strName + "_" + (i + 1).ToString(), strExt), options);
            }
        }

        /// <summary>
        /// Loads one source as the preview loads it and returns it as a PDF with only the pages the filter keeps;
        /// null when none is left.
        /// </summary>
        protected static Aspose.Pdf.Document funToLoadPages(string file, string strPageFilterType, string strPageFilter, bool bHtmlToPdf2nd)
        {
            string ext = Path.GetExtension(file).ToUpper();
            string strPassword = null;
            // The last entry whose path equals file exactly wins. With no match, the password
            // stays null.
            foreach (string[] arr in MainHomePage.m_filePassword)
            {
                if (arr[0] == file)
                {
                    strPassword = arr[1];
                }
            }

            Aspose.Pdf.Document pdf;
            // Extensions are compared upper-cased, so ".pdf" and ".PDF" load alike. HTML and XHTML
            // go through Aspose.Pdf only when bHtmlToPdf2nd is set; otherwise they go through
            // Aspose.Words below.
            if (ext == ".PDF")
            {
                pdf = new Aspose.Pdf.Document(file, strPassword);
            }
            else if (ext == ".EPUB")
            {
                pdf = new Aspose.Pdf.Document(file, new Aspose.Pdf.EpubLoadOptions());
            }
            else if (ext == ".XPS" || ext == ".OXPS")
            {
                pdf = new Aspose.Pdf.Document(file, new Aspose.Pdf.XpsLoadOptions());
            }
            else if ((ext == ".HTML" || ext == ".XHTML") && bHtmlToPdf2nd)
            {
                pdf = new Aspose.Pdf.Document(file, new Aspose.Pdf.HtmlLoadOptions());
            }
            else
            {
                // Every other format is first rendered to PDF in this stream, so filtering and
                // saving always work on an Aspose.Pdf document.
                MemoryStream stream = new MemoryStream();
                if (ext == ".XLSX" || ext == ".XLS" || ext == ".ODS" || ext == ".CSV")
                {
                    Aspose.Cells.LoadOptions loadOptions;
                    if (ext == ".CSV")
                    {
                        loadOptions = new Aspose.Cells.TxtLoadOptions(Aspose.Cells.LoadFormat.CSV) { Encoding = Encoding.UTF8, IsMultiEncoded = true };
                    }
                    else
                    {
                        loadOptions = new Aspose.Cells.LoadOptions(ext == ".XLSX" ? Aspose.Cells.LoadFormat.Xlsx : ext == ".XLS" ? Aspose.Cells.LoadFormat.Excel97To2003 : Aspose.Cells.LoadFormat.Ods);
                    }
                    loadOptions.Password = strPassword;
                    new Aspose.Cells.Workbook(file, loadOptions).Save(stream, Aspose.Cells.SaveFormat.Pdf);
                }
                else if (ext == ".PPTX" || ext == ".PPT")
                {
                    Aspose.Slides.LoadOptions loadOptions = new Aspose.Slides.LoadOptions(ext == ".PPTX" ? Aspose.Slides.LoadFormat.Pptx : Aspose.Slides.LoadFormat.Ppt);
                    loadOptions.Password = strPassword;
                    new Aspose.Slides.Presentation(file, loadOptions).Save(stream, Aspose.Slides.Export.SaveFormat.Pdf);
                }
                else if (ext == ".ODG")
                {
                    using Aspose.Imaging.Image image = Aspose.Imaging.Image.Load(file);
                    image.Save(stream, new Aspose.Imaging.ImageOptions.PdfOptions());
                }
                else
                {
                    Aspose.Words.Loading.LoadOptions loadOptions = new Aspose.Words.Loading.LoadOptions();
                    switch (ext)
                    {
                        case ".DOC": loadOptions.LoadFormat = Aspose.Words.LoadFormat.Doc; break;
                        case ".DOCX": loadOptions.LoadFormat = Aspose.Words.LoadFormat.Docx; break;
                        case ".TXT": loadOptions.LoadFormat = Aspose.Words.LoadFormat.Text; break;
                        case ".ODT": loadOptions.LoadFormat = Aspose.Words.LoadFormat.Odt; break;
                        case ".RTF": loadOptions.LoadFormat = Aspose.Words.LoadFormat.Rtf; break;
                        case ".MOBI": loadOptions.LoadFormat = Aspose.Words.LoadFormat.Mobi; break;
                        case ".HTML":
                        case ".XHTML": loadOptions.LoadFormat = Aspose.Words.LoadFormat.Html; break;
                        // Any extension not listed above, or none at all, is loaded as MHTML.
                        default: loadOptions.LoadFormat = Aspose.Words.LoadFormat.Mhtml; break;
                    }
                    loadOptions.Password = strPassword;
                    new Aspose.Words.Document(file, loadOptions).Save(stream, Aspose.Words.SaveFormat.Pdf);
                }
                stream.Position = 0;
                pdf = new Aspose.Pdf.Document(stream);
            }

            // Pages are numbered from 1. The dropped pages are collected first and deleted in one
            // call, so numbering cannot shift midway. Example: five pages with "Even" drop 1, 3
            // and 5 and keep two. A source with no pages also returns null.
            List<int> l_Dropped = Enumerable.Range(1, pdf.Pages.Count).Where(nPage => !funToKeepPage(nPage, strPageFilterType, strPageFilter)).ToList();
            if (l_Dropped.Count == pdf.Pages.Count)
            {
                pdf.Dispose();
                return null;
            }
            if (l_Dropped.Count > 0)
            {
                pdf.Pages.Delete(l_Dropped.ToArray());
            }
            return pdf;
        }

        /// <summary>
        /// Whether the page filter (All, Even, Odd, Range "1-3,5-8", Number "1,3,5") keeps page nPage.
        /// </summary>
        private static bool funToKeepPage(int nPage, string strPageFilterType, string strPageFilter)
        {
            // Range and Number reparse the filter for every page, so text not in
            // funToValidatePageFilter's form throws here and the file counts as failed. Example:
            // "1-3,5-8" keeps page 6 and drops page 4; numbers past the last page match nothing.
            switch (strPageFilterType)
            {
                case "Even":
                    return nPage % 2 == 0;
                case "Odd":
                    return nPage % 2 == 1;
                case "Range":
                    return strPageFilter.Split(',').Any(range => nPage >= int.Parse(range.Split('-')[0]) && nPage <= int.Parse(range.Split('-')[1]));
                case "Number":
                    return strPageFilter.Split(',').Any(number => int.Parse(number) == nPage);
                default:
                    return true;
            }
        }

        /// <summary>
        /// The destination folder of a source: m_DestinationPath, under the source's folder path (less its root) when following the hierarchy.
        /// </summary>
        protected static string funToOutputFolder(string file, string strDestinationPath, bool bFollowHierarchy)
        {
            string strFolder = strDestinationPath;
            if (bFollowHierarchy)
            {
                string strSourceFolder = Path.GetDirectoryName(file);
                // The root is cut off because Path.Combine returns the second path alone when it
                // is rooted. Example: "C:\Docs\A\x.docx" under "D:\Out" goes to "D:\Out\Docs\A".
                // CreateDirectory makes every missing level and does nothing when the folder
                // exists.
                strFolder = Path.Combine(strDestinationPath, strSourceFolder.Substring(Path.GetPathRoot(strSourceFolder).Length));
            }
            Directory.CreateDirectory(strFolder);
            return strFolder;
        }

        /// <summary>
        /// name.ext in the folder, or name (1).ext, name (2).ext ... when it exists: nothing is overwritten.
        /// </summary>
        protected static string funToFreePath(string strFolder, string strName, string strExt)
        {
            // If "Report.pdf" already exists, the result is "Report (1).pdf", then "Report
            // (2).pdf", and so on.
            string strPath = Path.Combine(strFolder, strName + strExt);
            for (int i = 1; File.Exists(strPath); i++)
            {
                strPath = Path.Combine(strFolder, strName + " (" + i.ToString() + ")" + strExt);
            }
            return strPath;
        }

        /// <summary>
        /// Works on one file against the credits. A file's key is its path + "_" + its size; a new key counts
        /// against the licence (m_UsedFiles) or the free credit (m_UsedFilesFree, 50 at most). False: skipped,
        /// because the file is new and no credit remains after Continue, or because no page was kept.
        /// </summary>
        private bool funToProcessFile(string file)
        {
            // The size is part of the key, so a file whose length has changed counts as new.
            // FileInfo.Length throws for a missing file, which is then counted as failed.
            string strKey = file + "_" + new FileInfo(file).Length.ToString();
            bool bFree = CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion;
            List<string> l_Used = bFree ? CForLaunchUp.m_UsedFilesFree : CForLaunchUp.m_UsedFiles;
            int nCredit = bFree ? 50 : CForLaunchUp.m_nTotalSource;
            bool bNew = !l_Used.Contains(strKey);

            // This is checked before any work, so a skipped file costs no conversion time.
            if (bNew && m_SkipAdditional && l_Used.Count >= nCredit)
            {
                return false;
            }
            if (!funToWorkFile(file))
            {
                return false;
            }
            // A key is recorded only after the work succeeds, so failed files and files with no
            // kept page spend no credit. Licensed keys are always recorded, even past
            // m_nTotalSource; free ones only while fewer than 50 are held.
            if (bNew && (!bFree || l_Used.Count < nCredit))
            {
                l_Used.Add(strKey);
            }
            return true;
        }

        private void b_Stop_Click(object sender, RoutedEventArgs e)
        {
            // Takes effect before the next file; the current one still finishes.
            m_bStop = true;
            b_Stop.IsEnabled = false;
        }

        private void b_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // While the worker runs, a close request becomes a stop and the window stays open.
            // b_Close is enabled once the run has finished.
            if (m_bRunning)
            {
                m_bStop = true;
                b_Stop.IsEnabled = false;
                e.Cancel = true;
            }
        }
    }
}
