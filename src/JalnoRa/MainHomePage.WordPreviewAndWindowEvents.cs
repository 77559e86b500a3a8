/*
 * Acts as the main window's preview and lifecycle code. Window_Loaded applies the saved theme,
 * opens the Add_Source dialog and appends each chosen path that is not already listed to
 * l_FileList. If nothing has been previewed yet, it previews the first list item: XPS and OXPS go
 * to docViewer, while PDF, HTML and converted formats go to the web view in PDF_Grid. Conversions
 * start on a worker thread while a modal ViewWait dialog holds the UI thread, and m_ViewedFile is
 * read once that dialog returns. funToPreviewWord turns word-processing files into Preview.pdf in
 * m_TempDirectory. Window_Closing confirms the exit and deletes that directory, and
 * funToUpdatePage keeps the page counter in step with docViewer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using Aspose.Words.Loading;
using Kernel_Document_Converter;
using Microsoft.Win32;
using SaveFormat = Aspose.Words.SaveFormat;
using LoadFormat = Aspose.Words.LoadFormat;

namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for MainHomePage
    /// </summary>
    public partial class MainHomePage : Window
    {
        /// <summary>
        /// Loads fName with Aspose.Words using a LoadFormat picked from its extension, then saves
        /// it as a PDF for preview. Shared password state decides which password, if any, is passed
        /// to the loader. Any failure in loading or saving is caught and shown as one generic
        /// warning, and m_ViewedFile keeps its earlier value.
        /// </summary>
        private void funToPreviewWord(string fName)
        {

            try
            {
                // The extension is upper-cased so that, for example, "Report.Docx" yields ".DOCX"
                // and matches the branches below regardless of case.
                string extn = Path.GetExtension(fName).ToUpper();
                Aspose.Words.Document doc;
                if (extn == ".DOC")
                {
                    LoadOptions loadFilter = new LoadOptions();
                    loadFilter.LoadFormat = LoadFormat.Doc;
                    // A password is applied only after the password dialog has set m_verified. If
                    // m_Remember is off, the single password from the dialog is used. If it is on,
                    // m_filePassword is searched for an entry whose first element equals the full
                    // path fName, and that entry's second element is used.
                    if (Preview_Password.m_verified)
                    {
                        if (!Preview_Password.m_Remember)
                        {
                            loadFilter.Password = Preview_Password.m_verifiedPassword;
                        }
                        else
                        {
                            if (m_filePassword.Count > 0)
                            {
                                // The loop does not stop at the first match, so with two entries
                                // for the same path the later one wins; with no match, no password
                                // is set.
                                foreach (string[] strP in m_filePassword)
                                {
                                    if (strP[0] == fName)
                                    {
                                        loadFilter.Password = strP[1];
                                    }
                                }
                            }
                        }
                    }
                    doc = new Aspose.Words.Document(fName, loadFilter);
                }
                else if (extn == ".DOCX")
                {
                    // Uses the same password selection as the DOC branch, with the DOCX load
                    // format.
                    LoadOptions loadFilter = new LoadOptions();
                    loadFilter.LoadFormat = LoadFormat.Docx;
                    if (Preview_Password.m_verified)
                    {
                        if (!Preview_Password.m_Remember)
                        {
                            loadFilter.Password = Preview_Password.m_verifiedPassword;
                        }
                        else
                        {
                            if (m_filePassword.Count > 0)
                            {
                                foreach (string[] strP in m_filePassword)
                                {
                                    if (strP[0] == fName)
                                    {
                                        loadFilter.Password = strP[1];
                                    }
                                }
                            }
                        }
                    }
                    doc = new Aspose.Words.Document(fName, loadFilter);
                }
                else if (extn == ".TXT")
                {
                    // Plain text takes no password step; the file is loaded directly as text.
                    LoadOptions loadFilter = new LoadOptions();
                    loadFilter.LoadFormat = LoadFormat.Text;
                    doc = new Aspose.Words.Document(fName, loadFilter);
                }
                else if (extn == ".ODT")
                {
                    // Uses the same password selection as the DOC branch, with the ODT load
                    // format.
                    LoadOptions loadFilter = new LoadOptions();
                    loadFilter.LoadFormat = LoadFormat.Odt;
                    if (Preview_Password.m_verified)
                    {
                        if (!Preview_Password.m_Remember)
                        {
                            loadFilter.Password = Preview_Password.m_verifiedPassword;
                        }
                        else
                        {
                            if (m_filePassword.Count > 0)
                            {
                                foreach (string[] strP in m_filePassword)
                                {
                                    if (strP[0] == fName)
                                    {
                                        loadFilter.Password = strP[1];
                                    }
                                }
                            }
                        }
                    }
                    doc = new Aspose.Words.Document(fName, loadFilter);
                }
                else if (extn == ".ODG")
                {
                    // LoadFormat is left at its default here; only the password selection shared
                    // with the DOC branch is applied.
                    LoadOptions loadFilter = new LoadOptions();
                    if (Preview_Password.m_verified)
                    {
                        if (!Preview_Password.m_Remember)
                        {
                            loadFilter.Password = Preview_Password.m_verifiedPassword;
                        }
                        else
                        {
                            if (m_filePassword.Count > 0)
                            {
                                foreach (string[] strP in m_filePassword)
                                {
                                    if (strP[0] == fName)
                                    {
                                        loadFilter.Password = strP[1];
                                    }
                                }
                            }
                        }
                    }
                    doc = new Aspose.Words.Document(fName, loadFilter);
                }
                else if (extn == ".RTF")
                {
                    // RTF, like TXT and MOBI, is loaded without any password lookup.
                    LoadOptions loadFilter = new LoadOptions();
                    loadFilter.LoadFormat = LoadFormat.Rtf;
                    doc = new Aspose.Words.Document(fName, loadFilter);
                }
                else if (extn == ".MOBI")
                {
                    LoadOptions loadFilter = new LoadOptions();
                    loadFilter.LoadFormat = LoadFormat.Mobi;
                    doc = new Aspose.Words.Document(fName, loadFilter);
                }
                else
                {
                    // Every extension not matched above, with no exception, reaches this branch
                    // and is read as MHTML.
                    LoadOptions loadFilter = new LoadOptions();
                    loadFilter.LoadFormat = LoadFormat.Mhtml;
                    doc = new Aspose.Words.Document(fName, loadFilter);
                }
                if (doc != null)
                {
                    // The PDF is written with full font embedding, nonstandard fonts embedded and
                    // PDF 1.7 compliance, so the preview keeps the source's fonts.
                    Aspose.Words.Saving.PdfSaveOptions opt = new Aspose.Words.Saving.PdfSaveOptions();
                    opt.EmbedFullFonts = true;
                    opt.FontEmbeddingMode = Aspose.Words.Saving.PdfFontEmbeddingMode.EmbedNonstandard;
                    opt.Compliance = Aspose.Words.Saving.PdfCompliance.Pdf17;
                    // The output name is fixed, so each call overwrites the previous Preview.pdf.
                    // m_ViewedFile is assigned only after Save returns, so a failed save leaves
                    // the earlier path in place.
                    doc.Save(m_TempDirectory + "\\Preview.pdf", opt);
                    m_ViewedFile = m_TempDirectory + "\\Preview.pdf";
                }
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("The file may be invalid or unsupported.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// Columns whose Width is NaN size to their content. Setting such a column to 0 and then
        /// back to NaN forces WPF to measure it again. Assigning NaN alone would be no change and
        /// would trigger no re-layout. Columns with a fixed width are left alone.
        /// </summary>
        public static void funToUpdateColumn(GridView gv)
        {
            foreach (GridViewColumn c in gv.Columns)
            {
                if (Double.IsNaN(c.Width))
                {
                    c.Width = 0;
                    c.Width = Double.NaN;
                }
            }
        }

        /// <summary>
        /// Re-fits the auto-width columns of gv_Data whenever the list control is resized.
        /// </summary>
        private void ListData_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            funToUpdateColumn(gv_Data);
        }

        /// <summary>
        /// Runs when the window loads. It applies settings from CForLaunchUp, collects files from
        /// the Add_Source dialog and previews the first listed file if nothing is shown yet. Any
        /// exception not caught by an inner handler ends the whole method and is shown in the outer
        /// catch.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
            this.Title = CForLaunchUp.m_AppNameView;
            // The theme is chosen by exact string. Any value other than the four names listed,
            // including null, falls through to the Fuchsia theme.
            if (CForLaunchUp.m_Theme == "Default")
            {
                funToSetDefaultTheme();
            }
            else if (CForLaunchUp.m_Theme == "Green")
            {
                funToSetGreenTheme();
            }
            else if (CForLaunchUp.m_Theme == "Orange")
            {
                funToSetOrangeTheme();
            }
            else if (CForLaunchUp.m_Theme == "Dark")
            {
                funToSetDarkTheme();
            }
            else
            {
                funToSetFuchsiaTheme();
            }
            
            // Only the exact string "True" checks the box; "true", null or anything else leaves it
            // unchecked.
            if (CForLaunchUp.m_PageBorder == "True")
            {
                ch_PageBorder.IsChecked = true;
            }
            else
            {
                ch_PageBorder.IsChecked = false;
            }

            // strlist holds the names already in the list, so newly chosen files can be checked
            // for duplicates. Contains compares exact strings, so paths that differ only in case
            // count as different files.
            List<string> strlist = new List<string>();
            try
            {
                foreach (Item item in l_FileList)
                {
                    strlist.Add(funToReturnNameFromStackPanel((StackPanel)item.str_Name.Content));
                }
                // Add_Source is shown modally. Its static m_ChoosedFile list is read only after
                // the dialog closes, so whatever it holds at that moment is what gets added.
                Add_Source dialog = new Add_Source();
                dialog.Owner = this;
                dialog.ShowDialog();
                if (Add_Source.m_ChoosedFile.Count > 0)
                {
                    foreach (string str in Add_Source.m_ChoosedFile)
                    {
                        // A path already listed is never added twice. The duplicate message
                        // appears only when m_ChoosedTypeFile is set; otherwise duplicates are
                        // skipped silently.
                        if (!strlist.Contains(str))
                        {
                            // Both branches build the same button and differ only in b_Check.
                            // IsChecked is a nullable bool, so a null state takes the unchecked
                            // branch.
                            if (checkFile.IsChecked == true)
                            {
                                Button btn = new Button();

                                StackPanel stackpnl = new StackPanel();
                                stackpnl.Orientation = Orientation.Horizontal;
                                Image img = new Image();
                                // The icon follows the same theme rule as above, with Fuchsia.png
                                // for any unrecognised theme.
                                if (CForLaunchUp.m_Theme == "Default")
                                {
                                    img.Source = new BitmapImage(new Uri("/blue.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Green")
                                {
                                    img.Source = new BitmapImage(new Uri("/Green.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Orange")
                                {
                                    img.Source = new BitmapImage(new Uri("/orange.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Dark")
                                {
                                    img.Source = new BitmapImage(new Uri("/dark.png", UriKind.Relative));
                                }
                                else
                                {
                                    img.Source = new BitmapImage(new Uri("/Fuchsia.png", UriKind.Relative));
                                }

                                // Stretch.None draws the icon at its native pixel size instead of
                                // scaling it to the row.
                                img.Stretch = System.Windows.Media.Stretch.None;
                                Label lblText = new Label();
                                // The full path is stored only as this label's content and as the
                                // tooltip. Code later in this method recovers the name from this
                                // StackPanel through funToReturnNameFromStackPanel.
                                lblText.Content = str;

                                stackpnl.Children.Add(img);
                                stackpnl.Children.Add(lblText);

                                btn.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                                btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                // FindResource throws if "btn_List_Template" cannot be found. That
                                // exception reaches the outer catch and stops the rest of the
                                // load.
                                btn.Template = (ControlTemplate)FindResource("btn_List_Template");
                                btn.Content = stackpnl;
                                btn.ToolTip = str;


                                l_FileList.Add(new Item() { b_Check = true, str_Name = btn });
                            }
                            else
                            {
                                Button btn = new Button();

                                StackPanel stackpnl = new StackPanel();
                                stackpnl.Orientation = Orientation.Horizontal;
                                Image img = new Image();
                                if (CForLaunchUp.m_Theme == "Default")
                                {
                                    img.Source = new BitmapImage(new Uri("/blue.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Green")
                                {
                                    img.Source = new BitmapImage(new Uri("/Green.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Orange")
                                {
                                    img.Source = new BitmapImage(new Uri("/orange.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Dark")
                                {
                                    img.Source = new BitmapImage(new Uri("/dark.png", UriKind.Relative));
                                }
                                else
                                {
                                    img.Source = new BitmapImage(new Uri("/Fuchsia.png", UriKind.Relative));
                                }
                                img.Stretch = System.Windows.Media.Stretch.None;
                                Label lblText = new Label();
                                lblText.Content = str;

                                stackpnl.Children.Add(img);
                                stackpnl.Children.Add(lblText);

                                btn.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                                btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                btn.Template = (ControlTemplate)FindResource("btn_List_Template");
                                btn.Content = stackpnl;
                                btn.ToolTip = str;


                                l_FileList.Add(new Item() { b_Check = false, str_Name = btn });
                            }
                        }
                        else
                        {
                            if (m_ChoosedTypeFile)
                            {
                                System.Windows.MessageBox.Show(this, "File :  " + str + "\n is already added. Duplicate files are not allowed.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }
                }

                // The remove buttons and the count label are updated only when the list is
                // non-empty; nothing here disables them for an empty list.
                if (l_FileList.Count > 0)
                {
                    btn_RemoveAll.IsEnabled = true;
                    btn_RemoveSel.IsEnabled = true;
                    lbl_Added.Content = "Total Files: " + l_FileList.Count;
                }

                // A preview is started only if no file is being viewed yet, so an existing preview
                // is kept. The file shown is always l_FileList[0], which may be a file listed
                // earlier rather than one just chosen.
                if (m_ViewedFileOriginal == "" || m_ViewedFileOriginal == null)
                {
                    if (l_FileList.Count > 0)
                    {
                        Item fItem = l_FileList[0];
                        string fName = funToReturnNameFromStackPanel((StackPanel)fItem.str_Name.Content);
                        if (fName != null)
                        {
                            string extn = Path.GetExtension(fName);

                            // XPS and OXPS files are shown in docViewer with its status bar; the
                            // web-view grid is hidden for them.
                            if (extn.ToUpper() == ".OXPS" || extn.ToUpper() == ".XPS")
                            {
                                docViewer.Visibility = Visibility.Visible;
                                status_bar.Visibility = Visibility.Visible;
                                PDF_Grid.Visibility = Visibility.Hidden;
                                
                                // In free or expired mode, a preview is shown only while
                                // m_ViewCount_Int is below 100, and each one adds one to the
                                // stored count. For example, a count of 99 allows this preview and
                                // becomes 100, so the next load shows nothing for the first item.
                                if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                {
                                    if (CForLaunchUp.m_ViewCount_Int < 100)
                                    {
                                        try
                                        {
                                            // The counter key is looked up first in the plain
                                            // SOFTWARE path and then under WOW6432Node, opened for
                                            // writing. If it is found in neither place, it is
                                            // created under the first path and the count restarts
                                            // at "1".
                                            RegistryKey userKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                                            if (userKey == null)
                                            {
                                                userKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                                                if (userKey == null)
                                                {
                                                    userKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                                                    userKey.SetValue("ViewCount", "1");
                                                    CForLaunchUp.m_ViewCount = "1";
                                                    CForLaunchUp.m_ViewCount_Int = 1;
                                                }
                                                else
                                                {
                                                    // The new count is derived from the cached string
                                                    // m_ViewCount, not from the value read back from the
                                                    // registry. Int32.Parse throws on a non-numeric
                                                    // string; that exception, like a registry access
                                                    // error, is shown as a warning, and the preview
                                                    // below still runs.
                                                    CForLaunchUp.m_ViewCount_Int = Int32.Parse(CForLaunchUp.m_ViewCount) + 1;
                                                    CForLaunchUp.m_ViewCount = CForLaunchUp.m_ViewCount_Int.ToString();
                                                    userKey.SetValue("ViewCount", CForLaunchUp.m_ViewCount);
                                                }
                                            }
                                            else
                                            {
                                                CForLaunchUp.m_ViewCount_Int = Int32.Parse(CForLaunchUp.m_ViewCount) + 1;
                                                CForLaunchUp.m_ViewCount = CForLaunchUp.m_ViewCount_Int.ToString();
                                                userKey.SetValue("ViewCount", CForLaunchUp.m_ViewCount);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            System.Windows.MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                                        }

                                        if (fItem.str_Name.Content != null)
                                        {
                                            try
                                            {
                                                // An OXPS file is first converted by
                                                // funToConOXPStoXPS on a separate thread.
                                                // m_boolConverted is reset before that thread
                                                // starts. The modal ViewWait dialog blocks here, and
                                                // the next line opens m_ViewedFile, so it expects
                                                // that path to name the converted XPS once the
                                                // dialog closes.
                                                if (Path.GetExtension(funToReturnNameFromStackPanel((StackPanel)fItem.str_Name.Content)).ToUpper() == ".OXPS")
                                                {
                                                    m_ViewedFileOriginal = funToReturnNameFromStackPanel((StackPanel)fItem.str_Name.Content);
                                                    m_boolConverted = false;

                                                    Thread myThread = new Thread(new ThreadStart(funToConOXPStoXPS));
                                                    myThread.Start();

                                                    m_WaitWindow = new ViewWait();
                                                    m_WaitWindow.Owner = this;
                                                    m_WaitWindow.ShowDialog();

                                                    // The XpsDocument is opened read-only and kept in
                                                    // m_xpdDoc, while its fixed document sequence
                                                    // becomes the viewer's content.
                                                    m_xpdDoc = new XpsDocument(m_ViewedFile, FileAccess.Read);
                                                    docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                                }
                                                else
                                                {
                                                    // A plain XPS file needs no conversion, so
                                                    // m_ViewedFile and m_ViewedFileOriginal both hold
                                                    // the source path.
                                                    m_ViewedFile = funToReturnNameFromStackPanel((StackPanel)fItem.str_Name.Content);
                                                    m_ViewedFileOriginal = m_ViewedFile;
                                                    m_xpdDoc = new XpsDocument(m_ViewedFileOriginal, FileAccess.Read);
                                                    docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                                }
                                                // Only this free-mode path selects the first row of
                                                // ListData; the licensed path below leaves the
                                                // selection as it is.
                                                ListData.SelectedIndex = 0;
                                                lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                                lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                            }
                                            catch (Exception ex)
                                            {
                                                System.Windows.MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Licensed mode follows the same OXPS and XPS steps without
                                    // any view counting or limit.
                                    if (fItem.str_Name.Content != null)
                                    {
                                        try
                                        {
                                            if (Path.GetExtension(funToReturnNameFromStackPanel((StackPanel)fItem.str_Name.Content)).ToUpper() == ".OXPS")
                                            {
                                                m_ViewedFileOriginal = funToReturnNameFromStackPanel((StackPanel)fItem.str_Name.Content);
                                                m_boolConverted = false;
                                                
                                                Thread myThread = new Thread(new ThreadStart(funToConOXPStoXPS));
                                                myThread.Start();

                                                m_WaitWindow = new ViewWait();
                                                m_WaitWindow.Owner = this;
                                                m_WaitWindow.ShowDialog();

                                                m_xpdDoc = new XpsDocument(m_ViewedFile, FileAccess.Read);
                                                docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                            }
                                            else
                                            {
                                                m_ViewedFile = funToReturnNameFromStackPanel((StackPanel)fItem.str_Name.Content);
                                                m_ViewedFileOriginal = m_ViewedFile;
                                                m_xpdDoc = new XpsDocument(m_ViewedFileOriginal, FileAccess.Read);
                                                docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                            }
                                            lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                            lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        }
                                        catch (Exception ex)
                                        {
                                            System.Windows.MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                                        }
                                    }
                                }
                            }
                            else if (extn.ToUpper() == ".PDF")
                            {

                                try
                                {
                                    // A PDF is shown as it is in the web view, so no conversion
                                    // thread or wait dialog is involved. Errors here go to
                                    // WriteLog instead of a message box.
                                    docViewer.Visibility = Visibility.Hidden;
                                    status_bar.Visibility = Visibility.Hidden;
                                    PDF_Grid.Visibility = Visibility.Visible;
                                    m_ViewedFileOriginal = fName;
                                    
                                    StartWebView(m_ViewedFileOriginal);
                                    lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                    lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                }
                                catch (Exception ex)
                                {
                                    // Each log entry is the current time, "___", the message, the
                                    // stack trace and a rule line, followed by blank lines that
                                    // separate entries.
                                    string str = DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +"\n" +
                                                 "______________________________________" + "\n\n\n";
                                    WriteLog(str);
                                }
                            }
                            else if (extn.ToUpper() == ".HTML" || extn.ToUpper() == ".XHTML")
                            {
                                // m_ViewedFileOriginal is set before the try block, so it keeps
                                // this path even if the HTML view fails to start.
                                m_ViewedFileOriginal = fName;

                                try
                                {
                                    docViewer.Visibility = Visibility.Hidden;
                                    status_bar.Visibility = Visibility.Hidden;
                                    PDF_Grid.Visibility = Visibility.Visible;
                                    StartWebViewHTML(fName);
                                    lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                    lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                }
                                catch (Exception ex)
                                {
                                    string str = DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n" +
                                                 "______________________________________" + "\n\n\n";
                                    WriteLog(str);
                                }

                            }
                            else
                            {
                                // Encryption is checked only for Word, PowerPoint and spreadsheet
                                // extensions, each through the matching Aspose library. Extensions
                                // such as CSV or TXT skip the check and are treated as
                                // unencrypted.
                                bool b_Encrypt = false;


                                if (extn.ToUpper() == ".DOCX" || extn.ToUpper() == ".DOC" || extn.ToUpper() == ".ODT")
                                {
                                    if (Aspose.Words.FileFormatUtil.DetectFileFormat(fName).IsEncrypted)
                                    {
                                        b_Encrypt = true;
                                    }
                                }
                                else if (extn.ToUpper() == ".PPTX" || extn.ToUpper() == ".PPT")
                                {
                                    if (Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(fName).IsEncrypted)
                                    {
                                        b_Encrypt = true;
                                    }
                                }
                                else if (extn.ToUpper() == ".XLSX" || extn.ToUpper() == ".XLS" || extn.ToUpper() == ".ODS")
                                {
                                    if (Aspose.Cells.FileFormatUtil.DetectFileFormat(fName).IsEncrypted)
                                    {
                                        b_Encrypt = true;
                                    }
                                }

                                if (b_Encrypt)
                                {
                                    // If fName already has an entry in m_filePassword, the dialog
                                    // is skipped and m_verified is set to true. Otherwise the
                                    // shared password state is cleared and the user is asked for a
                                    // password.
                                    bool boolchk = true;
                                    if (m_filePassword.Count > 0)
                                    {
                                        foreach (string[] str in m_filePassword)
                                        {
                                            if (str[0] == fName)
                                            {
                                                boolchk = false;
                                                Preview_Password.m_verified = true;
                                            }
                                        }
                                    }
                                    if (boolchk)
                                    {
                                        Preview_Password.m_verified = false;
                                        Preview_Password.m_verifiedPassword = "";
                                        Preview_Password pp = new Preview_Password();
                                        pp.m_strFile = fName;
                                        pp.Owner = this;
                                        pp.ShowDialog();
                                        // If no password was verified, the web view is blanked and
                                        // the method returns. m_ViewedFileOriginal stays unset and
                                        // nothing is converted.
                                        if (!Preview_Password.m_verified)
                                        {
                                            StartWebViewBlank();

                                            return;
                                        }
                                    }
                                }
                                

                                // Every remaining type is converted by funToPreviewOthers on a
                                // worker thread while the modal ViewWait dialog blocks.
                                // m_ViewedFile is read after the dialog closes, so it must already
                                // name the converted output by then.
                                m_ViewedFileOriginal = fName;
                                m_boolConverted = false;
                                

                                Thread myThread2 = new Thread(funToPreviewOthers);
                                myThread2.Start();

                                m_WaitWindow = new ViewWait();
                                m_WaitWindow.Owner = this;
                                m_WaitWindow.ShowDialog();


                                string ext = Path.GetExtension(fName).ToUpper();



                                // The source file's extension, not that of m_ViewedFile, decides
                                // the viewer. Spreadsheet and CSV sources open through
                                // StartWebViewHTML, and all other types through StartWebView.
                                if (ext.Equals(".XLSX") || ext.Equals(".XLS") || ext.Equals(".CSV") || ext.Equals(".ODS"))
                                {
                                    try
                                    {
                                        docViewer.Visibility = Visibility.Hidden;
                                        status_bar.Visibility = Visibility.Hidden;
                                        PDF_Grid.Visibility = Visibility.Visible;
                                        StartWebViewHTML(m_ViewedFile);
                                        lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                    }
                                    catch (Exception ex)
                                    {
                                        string str = DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n" +
                                                     "______________________________________" + "\n\n\n";
                                        WriteLog(str);
                                    }
                                    
                                }
                                else
                                {
                                    try
                                    {
                                        docViewer.Visibility = Visibility.Hidden;
                                        status_bar.Visibility = Visibility.Hidden;
                                        PDF_Grid.Visibility = Visibility.Visible;
                                        StartWebView(m_ViewedFile);
                                        lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                    }
                                    catch (Exception ex)
                                    {
                                        string str = DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n" +
                                                     "______________________________________" + "\n\n\n";
                                        WriteLog(str);
                                    }
                                }
                            }

                        }
                    }

                }


            }

            catch (Exception ex)
            {
                // The outer catch covers theme, list and dialog failures, and reports them as an
                // information message.
                System.Windows.MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
            }

        }

        
        /// <summary>
        /// Asks before closing. Yes removes the temporary directory and proceeds with closing; No
        /// sets e.Cancel so the window stays open. Any error in the prompt is logged instead of
        /// shown.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (System.Windows.MessageBox.Show(this, "Do you want to close " + CForLaunchUp.m_AppNameView + "?",
                        CForLaunchUp.m_AppNameView, MessageBoxButton.YesNo,
                        MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    try
                    {
                        // The delete is recursive, so Preview.pdf and any other converted files in
                        // m_TempDirectory go with it. A failure such as a locked file is only
                        // logged, and closing still continues.
                        Directory.Delete(m_TempDirectory, true);
                    }
                    catch (Exception ex)
                    {
                        string str = DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" +
                                     "\n\n\n";
                        WriteLog(str);
                    }
                    this.Close();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string str = DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" +
                             "\n\n\n";
                WriteLog(str);
            }
        }

      

        /// <summary>
        /// m_LogReport follows the log-report checkbox, set on check and cleared on uncheck.
        /// </summary>
        private void ch_LogReport_Checked(object sender, RoutedEventArgs e)
        {
            m_LogReport = true;
        }

        private void ch_LogReport_Unchecked(object sender, RoutedEventArgs e)
        {
            m_LogReport = false;
        }

        /// <summary>
        /// Writes the page status text from docViewer's current page and its paginator's page
        /// count, for example "Page 3 of 12". It does nothing while docViewer has no document, as
        /// with web-view previews, and errors go to the log.
        /// </summary>
        public void funToUpdatePage()
        {
            try
            {
                if (docViewer.Document != null)
                {
                    int curPageNum = docViewer.MasterPageNumber;
                    IDocumentPaginatorSource idps = docViewer.Document;

                    if (idps != null)
                    {
                        int totalPageCount = idps.DocumentPaginator.PageCount;
                        TextPageStatus.Text = $"Page {curPageNum} of {totalPageCount}";
                    }
                }
            }
            catch (Exception ex)
            {
                string str = DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" +
                             "\n\n\n";
                WriteLog(str);
            }
        }

        /// <summary>
        /// The page status text is refreshed each time the viewer's visible pages change.
        /// </summary>
        private void docViewer_PageViewsChanged(object sender, EventArgs e)
        {
            funToUpdatePage();
        }
    }
}
