// Stand-in for Aspose.Words (see StubFile.cs): the members the program calls, under their real names.
// It renders nothing: a document keeps the bytes it loaded and writes them when saved.
using System.IO;
using Aspose.Words.Loading;
using Aspose.Words.Saving;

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
        Mhtml,
        Html,
        Pdf
    }

    public enum SaveFormat
    {
        Pdf,
        Odt,
        Rtf,
        Text,
        Mhtml,
        OpenXps,
        Jpeg,
        Bmp,
        Emf,
        Tiff,
        Png,
        Gif,
        Svg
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

        public Document(Stream stream, LoadOptions loadOptions)
        {
            // This stub ignores loadOptions and does no encryption check, unlike Aspose.Words,
            // which applies the options' password and refuses an encrypted stream without one.
            m_Data = StubFile.Read(stream);
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            StubFile.Write(m_Data, fileName);
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            StubFile.Write(m_Data, stream);
        }

        public void Save(string fileName, SaveOptions saveOptions)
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

    public abstract class SaveOptions
    {
    }

    public class PageSet
    {
        /// <summary>
        /// The page numbers are dropped here, while Aspose.Words keeps them to choose the pages an
        /// image save covers.
        /// </summary>
        public PageSet(params int[] pages)
        {
        }
    }

    public class ImageSaveOptions : SaveOptions
    {
        public ImageSaveOptions(SaveFormat saveFormat)
        {
        }

        public PageSet PageSet { get; set; }
    }

    public class PdfSaveOptions : SaveOptions
    {
        public bool EmbedFullFonts { get; set; }
        public PdfFontEmbeddingMode FontEmbeddingMode { get; set; }
        public PdfCompliance Compliance { get; set; }
    }
}
