// Stand-in for Aspose.Pdf (see StubFile.cs): the members the program calls, under their real names.
// It renders nothing: a document keeps the bytes it loaded and writes them when saved; its page
// count is the number of /Type /Page objects of a PDF, one for any other document, less the pages deleted.
// It reads no text from a PDF's pages; a document that is not a PDF (its source's bytes, passed through
// unconverted) has its text on its one page when those bytes are text.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Pdf.Text;

namespace Aspose.Pdf
{
    public enum SaveFormat
    {
        Pdf,
        Doc,
        Xps,
        Html,
        DocX,
        Epub,
        Pptx
    }

    public abstract class LoadOptions
    {
    }

    public class EpubLoadOptions : LoadOptions
    {
    }

    public class XpsLoadOptions : LoadOptions
    {
    }

    public class HtmlLoadOptions : LoadOptions
    {
    }

    public abstract class SaveOptions
    {
    }

    public class ExcelSaveOptions : SaveOptions
    {
        public enum ExcelFormat
        {
            XLSX,
            CSV,
            ODS
        }

        public ExcelFormat Format { get; set; }
    }

    public class Page
    {
        private readonly string m_Text;

        internal Page(string text)
        {
            m_Text = text;
        }

        public void Accept(TextAbsorber visitor)
        {
            visitor.Text = m_Text;
        }
    }

    public class PageCollection
    {
        private readonly byte[] m_Data;

        internal PageCollection(byte[] data)
        {
            m_Data = data;
            Count = StubFile.PageCount(data);
        }

        public int Count { get; private set; }

        // Pages are numbered from 1.
        public Page this[int index]
        {
            // Every index, in range or not, gives the same page here; Aspose.Pdf gives each
            // numbered page its own content.
            get
            {
                bool bText = !StubFile.Latin1(m_Data).StartsWith("%PDF") && !m_Data.Contains((byte)0);
                return new Page(bText ? Encoding.UTF8.GetString(m_Data) : "");
            }
        }

        // Deletes the pages whose numbers (from 1) are given.
        public void Delete(int[] pages)
        {
            Count -= pages.Distinct().Count(page => page >= 1 && page <= Count);
        }
    }

    public class Document : IDisposable
    {
        private readonly byte[] m_Data;

        public Document(string filename, string password)
        {
            m_Data = StubFile.Load(filename, password);
            Pages = new PageCollection(m_Data);
        }

        public Document(string filename, LoadOptions options) : this(filename, (string)null)
        {
        }

        public Document(Stream input)
        {
            m_Data = StubFile.Read(input);
            Pages = new PageCollection(m_Data);
        }

        public PageCollection Pages { get; }

        public void Save(string outputFileName, SaveFormat format)
        {
            StubFile.Write(m_Data, outputFileName);
        }

        public void Save(Stream outputStream, SaveFormat format)
        {
            StubFile.Write(m_Data, outputStream);
        }

        public void Save(string outputFileName, SaveOptions options)
        {
            StubFile.Write(m_Data, outputFileName);
        }

        public void Save(Stream outputStream, SaveOptions options)
        {
            StubFile.Write(m_Data, outputStream);
        }

        // The stand-in keeps no file open: there is nothing to release.
        public void Dispose()
        {
        }
    }
}

namespace Aspose.Pdf.Text
{
    public class TextAbsorber
    {
        public string Text { get; internal set; } = "";
    }
}

namespace Aspose.Pdf.Facades
{
    public class PdfFileInfo : IDisposable
    {
        public PdfFileInfo(string inputFile)
        {
            IsEncrypted = StubFile.IsEncrypted(inputFile);
        }

        public bool IsEncrypted { get; }

        // The stand-in keeps no file open: there is nothing to release.
        public void Dispose()
        {
        }
    }
}
