// Stand-in for Aspose.Cells (see StubFile.cs): the members the program calls, under their real names.
// It renders nothing: a workbook keeps the bytes it loaded and writes them when saved; a workbook made
// in code is written, in any format, as its first sheet's rows of comma-separated values.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Aspose.Cells
{
    public enum LoadFormat
    {
        Auto,
        CSV,
        Xlsx,
        Excel97To2003,
        MHtml,
        Ods
    }

    public enum SaveFormat
    {
        Csv,
        Xlsx,
        Pdf,
        Excel97To2003
    }

    public class LoadOptions
    {
        public LoadOptions() : this(LoadFormat.Auto)
        {
        }

        public LoadOptions(LoadFormat loadFormat)
        {
            LoadFormat = loadFormat;
        }

        public LoadFormat LoadFormat { get; }
        public string Password { get; set; }
    }

    public class TxtLoadOptions : LoadOptions
    {
        public TxtLoadOptions(LoadFormat loadFormat) : base(loadFormat)
        {
        }

        public Encoding Encoding { get; set; }
        public bool IsMultiEncoded { get; set; }
    }

    public abstract class SaveOptions
    {
    }

    public class TxtSaveOptions : SaveOptions
    {
        /// <summary>
        /// The save format is ignored in this stub, whereas Aspose.Cells uses it to choose the text
        /// format that is written.
        /// </summary>
        public TxtSaveOptions(SaveFormat saveFormat)
        {
        }

        public Encoding Encoding { get; set; }
    }

    public class HtmlSaveOptions : SaveOptions
    {
        public bool WidthScalable { get; set; }
        public bool ExportGridLines { get; set; }
        public bool ExportCellCoordinate { get; set; }
        public bool ExportDocumentProperties { get; set; }
        public bool ExportExtraHeadings { get; set; }
        public bool ExportHeadings { get; set; }
        public bool ExportImagesAsBase64 { get; set; }
        public bool ExportSimilarBorderStyle { get; set; }
        public Encoding Encoding { get; set; }
    }

    public class FileFormatInfo
    {
        public bool IsEncrypted { get; internal set; }
    }

    public static class FileFormatUtil
    {
        /// <summary>
        /// Only IsEncrypted is filled in this stub, whereas Aspose.Cells also reports the detected
        /// file format.
        /// </summary>
        public static FileFormatInfo DetectFileFormat(string fileName)
        {
            return new FileFormatInfo { IsEncrypted = StubFile.IsEncrypted(fileName) };
        }
    }

    public class Cell
    {
        internal string m_Value = "";

        public void PutValue(string stringValue)
        {
            m_Value = stringValue;
        }
    }

    public class Cells
    {
        private readonly Dictionary<int, Dictionary<int, Cell>> m_Rows = new Dictionary<int, Dictionary<int, Cell>>();

        public Cell this[int row, int column]
        {
            get
            {
                if (!m_Rows.TryGetValue(row, out Dictionary<int, Cell> cells))
                {
                    m_Rows[row] = cells = new Dictionary<int, Cell>();
                }
                if (!cells.TryGetValue(column, out Cell cell))
                {
                    cells[column] = cell = new Cell();
                }
                return cell;
            }
        }

        internal IEnumerable<string> CsvRows()
        {
            int nRows = m_Rows.Count == 0 ? 0 : m_Rows.Keys.Max() + 1;
            for (int row = 0; row < nRows; row++)
            {
                m_Rows.TryGetValue(row, out Dictionary<int, Cell> cells);
                int nColumns = cells == null ? 0 : cells.Keys.Max() + 1;
                yield return string.Join(",", Enumerable.Range(0, nColumns).Select(column => Quote(cells.TryGetValue(column, out Cell cell) ? cell.m_Value : "")));
            }
        }

        private static string Quote(string value)
        {
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }

    public class Worksheet
    {
        public Cells Cells { get; } = new Cells();

        // Nothing is laid out by the stand-in: there are no columns to fit.
        public void AutoFitColumns()
        {
        }
    }

    public class WorksheetCollection : List<Worksheet>
    {
    }

    public class Workbook
    {
        private readonly byte[] m_Data;

        public Workbook()
        {
            Worksheets.Add(new Worksheet());
        }

        public Workbook(string file, LoadOptions loadOptions)
        {
            m_Data = StubFile.Load(file, loadOptions.Password);
            Worksheets.Add(new Worksheet());
        }

        public Workbook(Stream stream)
        {
            m_Data = StubFile.Read(stream);
            Worksheets.Add(new Worksheet());
        }

        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();

        /// <summary>
        /// A loaded workbook is written back as its original bytes in this stub, whatever the
        /// options. Aspose.Cells instead converts the workbook to the requested format.
        /// </summary>
        public void Save(string fileName, SaveOptions saveOptions)
        {
            Write(fileName, (saveOptions as TxtSaveOptions)?.Encoding);
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            Write(fileName, null);
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            StubFile.Write(m_Data, stream);
        }

        private void Write(string fileName, Encoding encoding)
        {
            if (m_Data != null)
            {
                StubFile.Write(m_Data, fileName);
            }
            else
            {
                File.WriteAllLines(fileName, Worksheets[0].Cells.CsvRows(), encoding ?? Encoding.UTF8);
            }
        }
    }
}
