using System;
using System.Drawing;
using System.IO;

namespace SelviBex.Services
{
    public static class FileUtility
    {
        /// <summary>
        /// The image in data; throws ArgumentException when data is not an image.
        /// </summary>
        public static Image ByteArrayToImage(byte[] data)
        {
            // Image.FromStream needs its stream for the image's whole life, so the stream is left
            // open.
            return Image.FromStream(new MemoryStream(data));
        }

        /// <summary>
        /// path with its file name made safe: the query string of a url's last segment is cut,
        /// characters a file name can't hold become '_', and an empty name becomes "download".
        /// </summary>
        public static string GetFileName(string path)
        {
            string dir = Path.GetDirectoryName(path);
            string name = Path.GetFileName(path);
            int q = name.IndexOfAny(new char[] { '?', '#' });
            if (q >= 0)
                name = name.Substring(0, q);
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            if (name.Trim('.', ' ') == string.Empty)
                name = "download";
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// The folder downloaded files are saved in, made when missing.
        /// </summary>
        public static string DownloadPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelviBex", "Download");
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
