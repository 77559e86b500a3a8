using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalnoRa
{
    /// <summary>
    /// Extracts the text of each file of MainHomePage.m_List, page by page, in Convert_Process's window:
    /// the same worker thread, counts, Stop, output naming and credits (and its static m_SkipAdditional).
    /// </summary>
    public class Extract_Process : Convert_Process
    {
        public string m_DestinationTypeUni = "UN";

        public Extract_Process()
        {
            m_strWorking = "Extracting: ";
            m_strDone = "Extracted";
        }

        /// <summary>
        /// TEXT: a .txt in Unicode or ASCII; CSV, XLS or XLSX: a workbook whose rows are the text's lines.
        /// </summary>
        protected override bool funToWorkFile(string file)
        {
            using Aspose.Pdf.Document pdf = funToLoadPages(file, m_PageFilterType, m_PageFilter, m_HtmlToPdf2nd);
            // A null document ends this file with false before any output file is created.
            if (pdf == null)
            {
                return false;
            }

            List<string> l_Lines = new List<string>();
            for (int i = 1; i <= pdf.Pages.Count; i++)
            {
                Aspose.Pdf.Text.TextAbsorber absorber = new Aspose.Pdf.Text.TextAbsorber();
                pdf.Pages[i].Accept(absorber);
                // "\r\n" is listed before "\n" so Windows line ends leave no stray "\r". Empty
                // lines are kept, and the pages follow one another with no separator.
                l_Lines.AddRange(absorber.Text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None));
            }

            // Any value other than "UN" writes ASCII, in which non-ASCII characters become '?'.
            Encoding encoding = m_DestinationTypeUni == "UN" ? Encoding.Unicode : Encoding.ASCII;
            string strFolder = funToOutputFolder(file, m_DestinationPath, m_FollowHierarchy);
            string strName = Path.GetFileNameWithoutExtension(file);
            if (m_DestinationType == "TEXT")
            {
                File.WriteAllLines(funToFreePath(strFolder, strName, ".txt"), l_Lines, encoding);
                return true;
            }

            Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook();
            for (int i = 0; i < l_Lines.Count; i++)
            {
                // Line i goes to row i of column A on the first sheet, one cell per line.
                workbook.Worksheets[0].Cells[i, 0].PutValue(l_Lines[i]);
            }
            string strPath = funToFreePath(strFolder, strName, "." + m_DestinationType.ToLower());
            if (m_DestinationType == "CSV")
            {
                workbook.Save(strPath, new Aspose.Cells.TxtSaveOptions(Aspose.Cells.SaveFormat.Csv) { Encoding = encoding });
            }
            else
            {
                // Every type other than TEXT, CSV and XLS ends up here as XLSX. The encoding
                // choice does not apply to XLS or XLSX.
                workbook.Save(strPath, m_DestinationType == "XLS" ? Aspose.Cells.SaveFormat.Excel97To2003 : Aspose.Cells.SaveFormat.Xlsx);
            }
            return true;
        }
    }
}
