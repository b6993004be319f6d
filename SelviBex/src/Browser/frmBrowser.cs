using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SpriteBroweser;
using WST;

namespace SelviBex.Browser
{
    public delegate void HttpBrowserSendTRequestEventHandler(Request tRequest);
    public delegate void HttpBrowserSendTResponseEventHandler(Response tResponse);

    /// <summary>
    /// A browser window: an address bar over the framework's WebBrowser control, which only shows
    /// the page (under Mono it has no engine and stays blank). Each navigation is fetched here with
    /// HttpWebRequest on a worker thread, one request per redirect hop; SendTRequest, SendTResponse
    /// and the end of the navigation are raised on the window's thread in that order.
    /// </summary>
    public class frmBrowser : Form
    {
        const string AcceptTypes = "text/html, application/xhtml+xml, */*";
        /// <summary>
        /// Cookies are shared by every browser, as IE's are.
        /// </summary>
        static CookieContainer mCookies = new CookieContainer();
        static string mUserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)";
        static int mBrowserCount;

        readonly int mBrowserId = Interlocked.Increment(ref mBrowserCount);
        readonly ToolStripTextBox txtAddress = new ToolStripTextBox();
        readonly ToolStripButton tsbRunNextPage = new ToolStripButton("Run Next Page");
        readonly WebBrowser webBrowser = new WebBrowser();
        int mNavigation;
        string mUrl;
        string mDocumentText = String.Empty;
        bool mIsUserAction;

        public event HttpBrowserSendTRequestEventHandler SendTRequest;
        public event HttpBrowserSendTResponseEventHandler SendTResponse;

        public frmBrowser()
        {
            NResetEvent = new ManualResetEvent(false);
            Text = "Web Browser";
            Size = new Size(900, 650);
            ToolStrip toolStrip = new ToolStrip();
            ToolStripButton tsbGo = new ToolStripButton("Go");
            txtAddress.AutoSize = false;
            txtAddress.Width = 700;
            // Mono lays a ToolStripTextBox out at its text's width, ignoring Width (1 px while empty,
            // where editing loops in TextBoxBase.CaretMoved); the box's own size limits hold it at 700.
            txtAddress.TextBox.MinimumSize = txtAddress.TextBox.MaximumSize = new Size(txtAddress.Width, 0);
            txtAddress.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Go(); };
            tsbGo.Click += (s, e) => Go();
            // Lets a run go on to its next page without waiting for this one any longer.
            tsbRunNextPage.Visible = false;
            tsbRunNextPage.Click += (s, e) => NResetEvent.Set();
            toolStrip.Items.AddRange(new ToolStripItem[] { txtAddress, tsbGo, tsbRunNextPage });
            webBrowser.Dock = DockStyle.Fill;
            Controls.Add(webBrowser);
            Controls.Add(toolStrip);
        }

        /// <summary>
        /// True for a browser the user drives; a browser the program drives shows no script errors.
        /// </summary>
        public bool IsUserAction
        {
            get { return mIsUserAction; }
            set { mIsUserAction = value; webBrowser.ScriptErrorsSuppressed = !value; }
        }

        /// <summary>
        /// Set when a navigation has finished, its page in DocumentText, or by Run Next Page.
        /// </summary>
        public ManualResetEvent NResetEvent { get; private set; }

        /// <summary>
        /// The text of the last page, or the error that ended its navigation.
        /// </summary>
        public string DocumentText
        {
            get { return mDocumentText; }
        }

        public void SetRunNextPageVisible(bool visible)
        {
            tsbRunNextPage.Visible = visible;
        }

        /// <summary>
        /// GETs url, sending the current page as Referer, as a followed link does.
        /// </summary>
        public void Navigate2(string url)
        {
            Navigate(url, null, mUrl);
        }

        /// <summary>
        /// POSTs postData, already url-encoded, as a form does.
        /// </summary>
        public void Navigate2(string url, string postData)
        {
            Navigate(url, postData ?? String.Empty, mUrl);
        }

        public void ClearCookie()
        {
            mCookies = new CookieContainer();
        }

        public static void SetCookie(string url, string name, string cValue)
        {
            mCookies.Add(new Uri(url), new Cookie(name, cValue));
        }

        /// <summary>
        /// The browsers' options: the User-Agent they send, and deleting their cookies.
        /// </summary>
        public static void IEOptions()
        {
            using (Form frm = new Form())
            {
                TextBox txtUserAgent = new TextBox { Text = mUserAgent, Dock = DockStyle.Top };
                Button btnCookies = new Button { Text = "Delete Cookies", Dock = DockStyle.Top };
                btnCookies.Click += (s, e) => mCookies = new CookieContainer();
                Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                frm.Controls.AddRange(new Control[] { btnCookies, txtUserAgent, new Label { Text = "User Agent:", Dock = DockStyle.Top }, btnOK });
                frm.Text = "IE Options";
                frm.ClientSize = new Size(400, 110);
                frm.AcceptButton = btnOK;
                if (frm.ShowDialog() == DialogResult.OK)
                    mUserAgent = txtUserAgent.Text;
            }
        }

        /// <summary>
        /// An address typed by the user is fetched with no Referer, as browsers do.
        /// </summary>
        private void Go()
        {
            string url = txtAddress.Text.Trim();
            if (url.Length > 0)
                Navigate(url.Contains("://") ? url : "http://" + url, null, null);
        }

        /// <summary>
        /// Only the latest navigation shows its page and sets NResetEvent.
        /// </summary>
        private void Navigate(string url, string postData, string referer)
        {
            int navigation = ++mNavigation;
            if (!IsHandleCreated)
                CreateHandle();
            txtAddress.Text = url;
            ThreadPool.QueueUserWorkItem(o =>
            {
                string text;
                try
                {
                    text = Fetch(ref url, postData, referer ?? String.Empty);
                }
                catch (Exception exc)
                {
                    text = exc.Message;
                }
                Post(() =>
                {
                    if (navigation != mNavigation) return;
                    mUrl = url;
                    txtAddress.Text = url;
                    mDocumentText = text;
                    webBrowser.DocumentText = text;
                    NResetEvent.Set();
                });
            });
        }

        /// <summary>
        /// Fetches url, following up to 10 redirects (a 307 or 308 keeps the POST); url ends as the
        /// address of the page returned, whose text is the result.
        /// </summary>
        private string Fetch(ref string url, string postData, string referer)
        {
            for (int hop = 0; ; hop++)
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.CookieContainer = mCookies;
                req.AllowAutoRedirect = false;
                req.UserAgent = mUserAgent;
                req.Accept = AcceptTypes;
                req.ServicePoint.Expect100Continue = false;
                if (referer.Length > 0)
                    req.Referer = referer;
                Services.HttpClient.WritePost(req, postData);
                HttpWebResponse resp;
                try
                {
                    resp = (HttpWebResponse)req.GetResponse();
                }
                catch (WebException exc) when (exc.Response != null)
                {
                    resp = (HttpWebResponse)exc.Response;
                }
                using (resp)
                using (MemoryStream ms = new MemoryStream())
                {
                    Request tRequest = new Request { BrowserId = mBrowserId, Url = url, Method = postData == null ? HttpVerb.GET : HttpVerb.POST, Referer = referer,
                        PostData = postData ?? String.Empty, Accept = AcceptTypes, Headers = req.Headers.ToString(), RequestType = Response.GetFileType(resp.ContentType) };
                    Post(() =>
                    {
                        if (SendTRequest != null && frmRecordOptions.IsRecorded(tRequest.RequestType))
                            SendTRequest(tRequest);
                    });
                    resp.GetResponseStream().CopyTo(ms);
                    byte[] data = ms.ToArray();
                    IEClass.Keep(url, resp.ContentType, data);
                    Response tResponse = new Response { BrowserId = mBrowserId, Url = url, Status = (int)resp.StatusCode + " " + resp.StatusDescription,
                        ContentType = resp.ContentType, ContentLength = data.Length.ToString(), Headers = resp.Headers.ToString() };
                    Post(() => { if (SendTResponse != null) SendTResponse(tResponse); });
                    int code = (int)resp.StatusCode;
                    string location = resp.Headers["Location"];
                    if (code < 300 || code > 399 || location == null || hop == 10)
                        return IEClass.Decode(resp.ContentType, data);
                    url = new Uri(new Uri(url), location).AbsoluteUri;
                    if (code != 307 && code != 308)
                        postData = null;
                }
            }
        }

        /// <summary>
        /// Runs action on the window's thread; dropped once the window is gone.
        /// </summary>
        private void Post(MethodInvoker action)
        {
            try
            {
                BeginInvoke(action);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
