// Stand-in for Aspose.Slides (see StubFile.cs): the members the program calls, under their real names.
// It renders nothing: a presentation keeps the bytes it loaded and writes them when saved.
using System;
using System.IO;
using Aspose.Slides.Export;

namespace Aspose.Slides
{
    public enum LoadFormat
    {
        Pptx,
        Ppt
    }

    public class LoadOptions
    {
        public LoadOptions(LoadFormat loadFormat)
        {
            LoadFormat = loadFormat;
        }

        public LoadFormat LoadFormat { get; set; }
        public string Password { get; set; }
    }

    public interface IPresentationInfo
    {
        bool IsEncrypted { get; }

        bool CheckPassword(string password);
    }

    public class PresentationFactory
    {
        public static PresentationFactory Instance { get; } = new PresentationFactory();

        public IPresentationInfo GetPresentationInfo(string file)
        {
            return new PresentationInfo(StubFile.IsEncrypted(file));
        }

        private class PresentationInfo : IPresentationInfo
        {
            public PresentationInfo(bool isEncrypted)
            {
                IsEncrypted = isEncrypted;
            }

            public bool IsEncrypted { get; }

            // The stand-in cannot decrypt: any given password opens an encrypted presentation.
            public bool CheckPassword(string password)
            {
                return !string.IsNullOrEmpty(password);
            }
        }
    }

    public class Presentation : IDisposable
    {
        private readonly byte[] m_Data;

        public Presentation(string file, LoadOptions loadOptions)
        {
            m_Data = StubFile.Load(file, loadOptions.Password);
        }

        /// <summary>
        /// This stub reads an encrypted stream without any password, unlike Aspose.Slides, which
        /// refuses one opened without its password.
        /// </summary>
        public Presentation(Stream stream)
        {
            m_Data = StubFile.Read(stream);
        }

        public void Save(string fname, SaveFormat format)
        {
            StubFile.Write(m_Data, fname);
        }

        public void Save(Stream stream, SaveFormat format)
        {
            StubFile.Write(m_Data, stream);
        }

        // The stand-in keeps no file open: there is nothing to release.
        public void Dispose()
        {
        }
    }
}

namespace Aspose.Slides.Export
{
    public enum SaveFormat
    {
        Pdf,
        Ppt
    }
}
