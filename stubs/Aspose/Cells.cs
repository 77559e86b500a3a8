// Stand-in for Aspose.Cells (see StubFile.cs): the members the program calls, under their real names.
// It renders nothing: a workbook keeps the bytes it loaded and writes them when saved.
using System.Collections.Generic;
using System.IO;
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
        public static FileFormatInfo DetectFileFormat(string fileName)
        {
            return new FileFormatInfo { IsEncrypted = StubFile.IsEncrypted(fileName) };
        }
    }

    public class Worksheet
    {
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

        public void Save(string fileName, SaveOptions saveOptions)
        {
            StubFile.Write(m_Data, fileName);
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            StubFile.Write(m_Data, fileName);
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            StubFile.Write(m_Data, stream);
        }
    }
}
