// Stand-in for Aspose.Pdf (see StubFile.cs): the members the program calls, under their real names.
// It renders nothing: a document keeps the bytes it loaded and writes them when saved; its page
// count is the number of /Type /Page objects of a PDF, one for any other document.

namespace Aspose.Pdf
{
    public enum SaveFormat
    {
        Pdf
    }

    public abstract class LoadOptions
    {
    }

    public class EpubLoadOptions : LoadOptions
    {
    }

    public class PageCollection
    {
        internal PageCollection(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    public class Document
    {
        private readonly byte[] m_Data;

        public Document(string filename, string password)
        {
            m_Data = StubFile.Load(filename, password);
            Pages = new PageCollection(StubFile.PageCount(m_Data));
        }

        public Document(string filename, LoadOptions options) : this(filename, (string)null)
        {
        }

        public PageCollection Pages { get; }

        public void Save(string outputFileName, SaveFormat format)
        {
            StubFile.Write(m_Data, outputFileName);
        }
    }
}

namespace Aspose.Pdf.Facades
{
    public class PdfFileInfo
    {
        public PdfFileInfo(string inputFile)
        {
            IsEncrypted = StubFile.IsEncrypted(inputFile);
        }

        public bool IsEncrypted { get; }
    }
}
