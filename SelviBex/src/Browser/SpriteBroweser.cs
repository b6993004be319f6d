using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using SelviBex.Services;
using WST;

namespace SpriteBroweser
{
    /// <summary>
    /// One request as the browser sent it. RequestType is the type of the content it returned,
    /// so the request is raised once the response headers are in.
    /// </summary>
    public class Request
    {
        public int BrowserId { get; set; }
        public string Url { get; set; }
        public HttpVerb Method { get; set; }
        public string Referer { get; set; }
        public string PostData { get; set; }
        public string Accept { get; set; }
        /// <summary>
        /// The request headers as sent, one "Name: value" a line.
        /// </summary>
        public string Headers { get; set; }
        public HttpContentType RequestType { get; set; }

        public override string ToString()
        {
            return Method + " " + Url + "\r\n" + Headers + "\r\n" + PostData;
        }
    }

    /// <summary>
    /// One response; Url is the address of the request it answers.
    /// </summary>
    public class Response
    {
        public int BrowserId { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Code and reason, e.g. "200 OK".
        /// </summary>
        public string Status { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// The length of the body received.
        /// </summary>
        public string ContentLength { get; set; }
        public string Headers { get; set; }

        public override string ToString()
        {
            return "HTTP " + Status + "\r\n" + Headers;
        }

        /// <summary>
        /// text/*, xml, json, javascript and html are Text; image/* is Image; any other type is a
        /// File, and no type is UnKnown.
        /// </summary>
        public static HttpContentType GetFileType(string contentType)
        {
            string ct = (contentType ?? String.Empty).Trim().ToLower();
            if (ct.Length == 0)
                return HttpContentType.UnKnown;
            if (ct.StartsWith("text/") || ct.Contains("xml") || ct.Contains("json") || ct.Contains("javascript") || ct.Contains("html"))
                return HttpContentType.Text;
            return ct.StartsWith("image/") ? HttpContentType.Image : HttpContentType.File;
        }
    }

    /// <summary>
    /// The copies of responses the browser keeps, one file per URL under the temp folder, named
    /// as the URL names it so that Open and Save As know its type.
    /// </summary>
    public static class IEClass
    {
        static readonly string mCacheDir = Path.Combine(Path.GetTempPath(), "SelviBexCache");
        static readonly Dictionary<string, string> mContentTypes = new Dictionary<string, string>();

        /// <summary>
        /// Where the copy of url's response is kept, or String.Empty when url is no http address.
        /// </summary>
        public static string GetFilePath(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.Scheme.StartsWith("http"))
                return String.Empty;
            string name = Path.GetFileName(uri.LocalPath);
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            string hash = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(uri.AbsoluteUri))).Replace("-", "");
            return Path.Combine(Path.Combine(mCacheDir, hash), name.Length == 0 ? "index.htm" : name);
        }

        /// <summary>
        /// Keeps a copy of a response body; a copy that can't be written (another browser writing
        /// the same URL) is skipped.
        /// </summary>
        public static void Keep(string url, string contentType, byte[] data)
        {
            string path = GetFilePath(url);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, data);
                lock (mContentTypes)
                    mContentTypes[path] = contentType;
            }
            catch (IOException) { }
        }

        /// <summary>
        /// The kept copy as text, decoded with the charset of its Content-Type, else of its meta
        /// tag, else as UTF-8; String.Empty when there is no copy.
        /// </summary>
        public static string GetText(string url)
        {
            string path = GetFilePath(url);
            if (!File.Exists(path))
                return String.Empty;
            string contentType;
            lock (mContentTypes)
                mContentTypes.TryGetValue(path, out contentType);
            return Decode(contentType, File.ReadAllBytes(path));
        }

        /// <summary>
        /// The kept copy as an image, or null when there is none or it is no image.
        /// </summary>
        public static Image GetImage(string url)
        {
            string path = GetFilePath(url);
            try
            {
                return File.Exists(path) ? Image.FromStream(new MemoryStream(File.ReadAllBytes(path))) : null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        internal static string Decode(string contentType, byte[] data)
        {
            HttpClient client = new HttpClient();
            client.ResponseHeaders["Content-Type"] = contentType;
            return client.GetString(data);
        }
    }
}
