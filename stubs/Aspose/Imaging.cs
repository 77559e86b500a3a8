// Stand-in for Aspose.Imaging (see StubFile.cs): the members the program calls, under their real names.
// It renders nothing: an image keeps the bytes it loaded and writes them when saved.
using System;
using System.IO;
using Aspose.Imaging.ImageOptions;

namespace Aspose.Imaging
{
    public abstract class ImageOptionsBase
    {
    }

    public class Image : IDisposable
    {
        private readonly byte[] m_Data;

        private Image(byte[] data)
        {
            m_Data = data;
        }

        public static Image Load(string filePath)
        {
            return new Image(StubFile.Load(filePath, null));
        }

        public void Save(string filePath, ImageOptionsBase options)
        {
            StubFile.Write(m_Data, filePath);
        }

        public void Save(Stream stream, ImageOptionsBase optionsBase)
        {
            StubFile.Write(m_Data, stream);
        }

        // The stand-in keeps no file open: there is nothing to release.
        public void Dispose()
        {
        }
    }
}

namespace Aspose.Imaging.ImageOptions
{
    public class PdfOptions : ImageOptionsBase
    {
    }
}
