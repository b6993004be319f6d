using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SelviBex.Services
{
    /// <summary>
    /// What SaveAsFile does with a file that is already there.
    /// </summary>
    public enum FileExistsAction
    {
        OverWrite
    }

    /// <summary>
    /// A small browser over HttpWebRequest. Each site has its own, so cookies are kept per site;
    /// requests go through WebRequest.DefaultWebProxy, the proxy NetworkManager sets from
    /// GlobalSettings once Program.Main has called it.
    /// </summary>
    public class HttpClient
    {
        /// <summary>
        /// Sent as the Referer header when set; after each response it is the address of the page
        /// just fetched, as a browser would send it next.
        /// </summary>
        public string Referer { get; set; }

        /// <summary>
        /// Sent as the Accept header when set.
        /// </summary>
        public string Accept { get; set; }

        /// <summary>
        /// The site's cookies; null clears them, and the next request starts a new jar.
        /// </summary>
        public CookieContainer Cookie { get; set; }

        WebHeaderCollection mResponseHeaders = new WebHeaderCollection();
        /// <summary>
        /// Headers of the last response.
        /// </summary>
        public WebHeaderCollection ResponseHeaders
        {
            get { return mResponseHeaders; }
        }

        public byte[] GetData(string url)
        {
            return Send(url, null);
        }

        /// <summary>
        /// POSTs postData, already url-encoded, as a form.
        /// </summary>
        public byte[] PostData(string url, string postData)
        {
            return Send(url, postData ?? string.Empty);
        }

        /// <summary>Sends postData, when there is some, as a form POST (the browser's too).</summary>
        internal static void WritePost(HttpWebRequest request, string postData)
        {
            if (postData == null)
                return;
            byte[] body = Encoding.UTF8.GetBytes(postData);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = body.Length;
            using (Stream s = request.GetRequestStream())
                s.Write(body, 0, body.Length);
        }

        private byte[] Send(string url, string postData)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            if (Cookie == null)
                Cookie = new CookieContainer();
            request.CookieContainer = Cookie;
            if (!String.IsNullOrEmpty(Referer))
                request.Referer = Referer;
            if (!String.IsNullOrEmpty(Accept))
                request.Accept = Accept;
            WritePost(request, postData);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream s = response.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                s.CopyTo(ms);
                mResponseHeaders = response.Headers;
                Referer = response.ResponseUri.AbsoluteUri;
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes a response with the charset of its Content-Type header, else of a meta tag near
        /// its start, else as UTF-8.
        /// </summary>
        public string GetString(byte[] data)
        {
            if (data == null)
                return string.Empty;
            Match m = Regex.Match(ResponseHeaders["Content-Type"] + " " + Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 2048)),
                @"charset\s*=\s*[""']?([\w.:-]+)", RegexOptions.IgnoreCase);
            Encoding encoding = Encoding.UTF8;
            if (m.Success)
            {
                try { encoding = Encoding.GetEncoding(m.Groups[1].Value); }
                catch (ArgumentException) { }
            }
            return encoding.GetString(data);
        }

        public void SaveAsFile(string path, FileExistsAction action, byte[] data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllBytes(path, data ?? new byte[0]);
        }
    }
}
