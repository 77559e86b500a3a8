// Stand-in for Aspose.Words (see StubFile.cs): the members the program calls, under their real names.
// It renders nothing: a document keeps the bytes it loaded and writes them when saved.
using Aspose.Words.Loading;

namespace Aspose.Words
{
    public enum LoadFormat
    {
        Doc,
        Docx,
        Text,
        Odt,
        Rtf,
        Mobi,
        Mhtml
    }

    public enum SaveFormat
    {
        Pdf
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

    public class Document
    {
        private readonly byte[] m_Data;

        public Document(string fileName, LoadOptions loadOptions)
        {
            m_Data = StubFile.Load(fileName, loadOptions.Password);
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            StubFile.Write(m_Data, fileName);
        }
    }
}

namespace Aspose.Words.Loading
{
    public class LoadOptions
    {
        public LoadFormat LoadFormat { get; set; }
        public string Password { get; set; }
    }
}

namespace Aspose.Words.Saving
{
    public enum PdfFontEmbeddingMode
    {
        EmbedNonstandard
    }

    public enum PdfCompliance
    {
        Pdf17
    }

    public class PdfSaveOptions
    {
        public bool EmbedFullFonts { get; set; }
        public PdfFontEmbeddingMode FontEmbeddingMode { get; set; }
        public PdfCompliance Compliance { get; set; }
    }
}
