// Stand-in for Aspose, the paid document engine that no registry serves here.
// It renders and converts nothing: loading reads the source file (FileNotFoundException when it
// is missing) and saving writes the loaded bytes to the output. It cannot decrypt: an encrypted
// file loads when a password is given and throws "Invalid password." when none is.
// This file holds the helpers that the stand-in's classes share.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose
{
    internal static class StubFile
    {
        private static readonly byte[] s_OleSignature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        internal static byte[] Read(Stream stream)
        {
            MemoryStream memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }

        internal static void Write(byte[] data, string fileName)
        {
            File.WriteAllBytes(fileName, data);
        }

        internal static void Write(byte[] data, Stream stream)
        {
            stream.Write(data, 0, data.Length);
        }

        // Reads a file that may be encrypted: without a password an encrypted file is refused.
        internal static byte[] Load(string fileName, string password)
        {
            byte[] data = File.ReadAllBytes(fileName);
            if (IsEncrypted(fileName, data) && string.IsNullOrEmpty(password))
            {
                throw new UnauthorizedAccessException("Invalid password.");
            }
            return data;
        }

        internal static bool IsEncrypted(string fileName)
        {
            return IsEncrypted(fileName, File.ReadAllBytes(fileName));
        }

        // The format's encryption mark: an OLE compound file where an OOXML package is expected,
        // an encryption-data entry in an ODF manifest, /Encrypt in a PDF.
        private static bool IsEncrypted(string fileName, byte[] data)
        {
            // Encrypted .DOC, .XLS and .PPT files are not recognised here and load without a
            // password; Aspose detects them and asks for one.
            switch (Path.GetExtension(fileName).ToUpperInvariant())
            {
                case ".DOCX":
                case ".XLSX":
                case ".PPTX":
                    return data.Take(s_OleSignature.Length).SequenceEqual(s_OleSignature);
                case ".ODT":
                case ".ODS":
                case ".ODG":
                    return IsOdfEncrypted(data);
                case ".PDF":
                    return Latin1(data).Contains("/Encrypt");
            }
            return false;
        }

        private static bool IsOdfEncrypted(byte[] data)
        {
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    ZipArchiveEntry manifest = zip.GetEntry("META-INF/manifest.xml");
                    if (manifest == null)
                    {
                        return false;
                    }
                    using (StreamReader reader = new StreamReader(manifest.Open()))
                    {
                        return reader.ReadToEnd().Contains("encryption-data");
                    }
                }
            }
            catch (InvalidDataException)
            {
                return false;
            }
        }

        // A PDF's page count is its number of /Type /Page objects; any other document has one page.
        internal static int PageCount(byte[] data)
        {
            string text = Latin1(data);
            if (!text.StartsWith("%PDF"))
            {
                return 1;
            }
            return Regex.Matches(text, @"/Type\s*/Page(?![A-Za-z])").Count;
        }

        internal static string Latin1(byte[] data)
        {
            return Encoding.Latin1.GetString(data);
        }
    }
}
