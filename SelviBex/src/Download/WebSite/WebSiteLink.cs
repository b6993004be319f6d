/*
 * Runs one configured web page request as a node in a WinForms tree, and saves its settings as
 * XML. Run takes a worker through these steps: the before-send event code, the download, the
 * after-receive event code, and an optional wait while the user types a verification code shown
 * from an image. The download goes either through the site's shared HTTP helper or through a
 * visible browser form. Before the request, PrepareData swaps placeholder tags in Url, PostData
 * and Referer for values from the site, the previous sibling page and this page. RecoverData later
 * restores the templates, and a counter lets nested pairs restore only once. Status changes and
 * every dialog are posted onto the WebSiteData.async context, while the worker blocks on wait
 * handles.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using System.Diagnostics;
using System.Web;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using SelviBex.Download.CodeDom;
using SelviBex.Download.Editor;
using SelviBex.Download.Factory;
using SelviBex.Download.DynamicCtl;
using SelviBex.Analyzer;
using SelviBex.Browser;
using SelviBex.HTMLparserDotNet;
using SelviBex.Services;
using WST;
using SpriteBroweser;
namespace SelviBex.Download.WebSite
{
    /*
     * This class was the main data container,it can be serialized and save to a xml string.
     * It has some define actions,flags and can be launch by browser directly.
     * This class is respond to provide the business data,action and logic.
    */
    [DefaultPropertyAttribute("Name")]
    public class WebSiteLink : WebSiteBase
    {
        #region Instance Member
        /// <summary>
        /// Holds both the request templates and the returned content; most public properties below
        /// read and write through it, so assigning Page swaps all of them at once.
        /// </summary>
        private Page mPage = new Page();
        #endregion

        #region private member
        /// <summary>
        /// Starts unsignaled and is shared by Run and the verification dialogs: Run hands it to
        /// frmValidate as Done or to the panel through AddVCode, then blocks on it.
        /// </summary>
        AutoResetEvent autoevent = new AutoResetEvent(false);
        /// <summary>
        /// Backing field for LifetimeStatus; write through the property so listeners hear the
        /// change.
        /// </summary>
        private LifetimePosition mLifetimeStatus;
        /// <summary>
        /// Cache filled lazily by the WebSite getter; once non-null it is never looked up again,
        /// even if the node moves.
        /// </summary>
        private WebSiteData mWebSite;

        /// <summary>
        /// Wraps mThread, the same field Run(Thread) assigns.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        private Thread DataThread
        {
            get
            {
                return mThread;
            }
            set
            {
                mThread = value;
            }
        }

        /// <summary>
        /// Url template saved by the outermost PrepareData and written back by the matching
        /// RecoverData.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        private string UrlBK { get; set; }

        /// <summary>
        /// PostData template, saved and restored together with UrlBK.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        private string PostDataBK { get; set; }

        /// <summary>
        /// Referer template, saved and restored together with UrlBK.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        private string RefererBK { get; set; }

        // PrepareData calls still waiting for their RecoverData.
        private int prepared;

        /// <summary>
        /// Copied onto the shared HTTP helper only when non-empty.
        /// </summary>
        private string mAccept = null;

        private string mUserAgent = null;
        private string mReturnType = null;
        string mPageMessage = null;

        /// <summary>
        /// Child links; the XmlElement on LinkList writes each one as a repeated Links element
        /// without a wrapper element.
        /// </summary>
        List<WebSiteLink> linksField = new List<WebSiteLink>();
        /// <summary>
        /// Event code objects that Run executes through DataFactoryInstance.ExecProcessCode, before
        /// the request and after the response.
        /// </summary>
        Event beforeSendField = new Event();
        Event afterSendField = new Event();

        /// <summary>
        /// Decides which download path GetWebPage takes: GetPageByHttpRequest or GetPageByBrowser.
        /// </summary>
        public enum BrowserObjectType
        {
            HttpRequest,
            WebBrowser
        }
        /// <summary>
        /// Public field behind BrowserType; defaults to the HTTP request path.
        /// </summary>
        public BrowserObjectType mObjType = BrowserObjectType.HttpRequest;

        /// <summary>
        /// With None, Run skips any wait for a code.
        /// </summary>
        VerificationType mVerificationType = VerificationType.None;
        #endregion

        #region Public Member
        /// <summary>
        /// Raised through WebSiteData.async.Post, so handlers run later on that context's thread
        /// rather than on the worker.
        /// </summary>
        public event LinkStatusChangedEventHandler LinkStatusChanged;
        /// <summary>
        /// Both constructors subscribe WebSiteLink_GetCode, so invoking this stores the typed code
        /// in VerificationCode; the delegate is handed to the dialogs for that purpose.
        /// </summary>
        public event GetCodeEventHandler GetCode;
        #endregion

        /// <summary>
        /// Link current state.
        /// </summary>
        [Description("Life Time Status")]
        [XmlIgnore]
        [Browsable(false)]
        [Category("Status")]
        public LifetimePosition LifetimeStatus
        {
            get
            {
                return mLifetimeStatus;
            }
            set
            {
                // Assigning the current value again raises no event.
                if (mLifetimeStatus != value)
                {
                    mLifetimeStatus = value;
                    OnStatusChanged(this);
                }
            }
        }

        /// <summary>
        /// The handler receives the link, not the status value; because the call is posted, the
        /// status may have moved on before the handler reads it.
        /// </summary>
        private void OnStatusChanged(WebSiteLink link)
        {
            if (LinkStatusChanged != null)
                WebSiteData.async.Post(new SendOrPostCallback(o => LinkStatusChanged(link)), null);
        }

        /// <summary>
        /// Web page which captured form a url.
        /// It contains This Web page binary data,text,accept text,refret text and download file path.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Page Page
        {
            get
            {
                return mPage;
            }
            set
            {
                mPage = value;
            }
        }

        /// <summary>
        /// Picks the parent's page object: the site's Site when the parent node holds a
        /// WebSiteData, the parent link's Page when it holds a link, otherwise null. It passes
        /// that, this site's Site and the previous sibling's Page to InitPage. It needs Node set
        /// and WebSite resolvable, since Parent, PrevLink and WebSite.Site are read.
        /// </summary>
        public void RefreshPage()
        {
            object parentPage = null;
            if (Parent is WebSiteData)
            {
                parentPage = (Parent as WebSiteData).Site;
            }
            else if (Parent is WebSiteLink)
            {
                parentPage = (Parent as WebSiteLink).Page;
            }

            WebSiteLink prevLink = null;
            if (PrevLink != null)
            {
                prevLink = PrevLink;
            }

            this.Page.InitPage(WebSite.Site, parentPage, prevLink == null ? null : prevLink.Page);
        }

        /// <summary>
        /// Public parameterless constructor, which XmlSerializer needs in order to create
        /// instances; it only wires the verification code handler.
        /// </summary>
        public WebSiteLink()
        {
            GetCode += new GetCodeEventHandler(WebSiteLink_GetCode);
        }

        /// <summary>
        /// Target of GetCode; whatever the dialog passes becomes this page's VerificationCode.
        /// </summary>
        private void WebSiteLink_GetCode(string sCode)
        {
            VerificationCode = sCode;
        }


        /// <summary>
        /// Takes its name from the node text, or "New Page" when that is empty, and starts with a
        /// placeholder Url.
        /// </summary>
        public WebSiteLink(TreeNode node)
        {
            Name = !String.IsNullOrEmpty(node.Text) ? node.Text : "New Page";
            Node = node;
            Url = "http://www.sample-site.example";
            GetCode += new GetCodeEventHandler(WebSiteLink_GetCode);
        }

        [XmlIgnore]
        [Browsable(false)]
        public WebSiteData WebSite
        {
            // Resolved once through GetWebSite and cached; returns null while the node is not
            // under a site node.
            get
            {
                if (mWebSite != null)
                    return mWebSite;

                return (mWebSite = GetWebSite(this));
            }
        }

        /// <summary>
        /// Climbs the tree recursively. For a chain site node &gt; link A &gt; link B,
        /// GetWebSite(B) sees A as the parent tag and recurses; A's parent tag is the WebSiteData,
        /// which is returned. It yields null when the node, its parent or the parent's tag is
        /// missing, or when the tag is neither type.
        /// </summary>
        public WebSiteData GetWebSite(WebSiteLink link)
        {
            if (link.Node != null && link.Node.Parent != null && link.Node.Parent.Tag != null)
            {
                if (link.Node.Parent.Tag is WebSiteLink)
                    return GetWebSite(link.Node.Parent.Tag as WebSiteLink);
                else
                    return link.Node.Parent.Tag as WebSiteData;
            }
            return null;
        }

        /// <summary>
        /// Notice:
        /// This property can be visit after this treenode has been added to the Parent collection.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public WebSiteLink PrevLink
        {
            // Previous sibling's tag when it is a WebSiteLink, else null; throws if Node is null.
            get
            {
                if (Node.PrevNode == null)
                    return null;
                else if (Node.PrevNode.Tag is WebSiteLink)
                    return Node.PrevNode.Tag as WebSiteLink;
                else
                    return null;
            }
        }

        /// <summary>
        /// Notice:
        /// This property can be visit after this treenode has been added to the Parent collection.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public WebSiteLink NextLink
        {
            // Next sibling's tag when it is a WebSiteLink, else null; throws if Node is null.
            get
            {
                if (Node.NextNode == null)
                    return null;
                else if (Node.NextNode.Tag is WebSiteLink)
                    return Node.NextNode.Tag as WebSiteLink;
                else
                    return null;
            }
        }

        /// <summary>
        /// Notice:
        /// This property can be visit after this treenode has been added to the Parent collection.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public object Parent
        {
            // Tag of the parent tree node, which is a WebSiteData or a WebSiteLink when built by
            // the code above; null at the root.
            get
            {
                if (Node.Parent == null)
                    return null;
                else
                    return Node.Parent.Tag;
            }
        }


        /// <summary>
        /// Puts the link back to TaskWaiting, raising the status event only when it was elsewhere.
        /// </summary>
        public void Reset()
        {
            if (LifetimeStatus != LifetimePosition.TaskWaiting)
                LifetimeStatus = LifetimePosition.TaskWaiting;
        }

        /// <summary>
        /// Run Site by a new thread.
        /// </summary>
        public void RunLinkNewThread()
        {
            // Run catches every Exception itself, so a failing page ends with an Error message and
            // TaskFinished rather than an unhandled exception on this thread.
            DataThread = new Thread(new ThreadStart(Run));
            DataThread.Priority = ThreadPriority.Lowest;
            DataThread.Start();
        }

        private Thread mThread;

        /// <summary>
        /// Its name is written into each message line as the tag in square brackets.
        /// </summary>
        public enum MessageType { Info, Error };
        public void SetMessage(string msg)
        {
            SetMessage(msg, MessageType.Info);

        }
        public void SetMessage(string msg, MessageType mt)
        {
            // Appends one line per call, shaped as "[Info][time] text" plus CRLF, with the time
            // from ToLongTimeString; a null PageMessage concatenates as empty.
            PageMessage = PageMessage + "[" + mt.ToString() + "][" + DateTime.Now.ToLongTimeString() + "] " + msg + "\r\n";
        }

        /// <summary>
        /// Records a thread the caller supplies, then runs synchronously on the calling thread.
        /// </summary>
        public void Run(Thread t)
        {
            mThread = t;
            Run();
        }

        /// <summary>
        /// Run run page
        /// </summary>
        private void Run()
        {
            try
            {
                // The message log is cleared at the start of every run, so PageMessage holds only
                // the latest run.
                PageMessage = string.Empty;
                SetMessage("Begin to run Page:" + Name);

                // Puts the link at TaskCreated first, so the transitions that follow each differ
                // from the previous status and raise an event.
                if (LifetimeStatus != LifetimePosition.TaskCreated)
                {
                    LifetimeStatus = LifetimePosition.TaskCreated;
                }

                SetMessage("Before Send Request Event Start...");
                LifetimeStatus = LifetimePosition.BeforeSendRequestEvent;
                // Executes before GetWebPage calls PrepareData, so anything the event code changes
                // on this link is in place when placeholders are replaced; its result text is
                // logged.
                SetMessage("Before Send Request Event:" + DataFactoryInstance.ExecProcessCode(BeforeSendRequestEvent, false, this));
                SetMessage("Before Send Request Event Finished!");
                // On a failed download the after-event and verification steps are skipped; the
                // finally block still sets TaskFinished.
                if (GetWebPage())
                {
                    Thread.Sleep(60);
                    SetMessage("After Send Request Event Start...");
                    LifetimeStatus = LifetimePosition.AfterReceiveResponseEvent;
                    SetMessage("After Send Request Event:" + DataFactoryInstance.ExecProcessCode(AfterReceiveResponseEvent, false, this));
                    SetMessage("After Send Request Event Finished!");
                }
                else
                {
                    return;
                }
                // Every branch ends at GetVerificationCode; the image branches additionally wait
                // for the user.
                switch (VerificationType)
                {
                    //Don't need any verification,just to finish task.
                    case VerificationType.None:
                        // No code is needed, so the status jumps straight to GetVerificationCode.
                        LifetimeStatus = LifetimePosition.GetVerificationCode;
                        break;
                    case VerificationType.InPopWindow:
                        SetMessage("Get Verification Code:" + Name);
                        // A dialog is shown only when the response was classified as an image by
                        // ImageType.
                        if (ContentType == HttpContentType.Image)
                        {
                            // The form is created on the async context's thread, because WinForms
                            // controls must be used from the thread that owns them; Post returns
                            // at once and the worker goes on to wait.
                            WebSiteData.async.Post(new SendOrPostCallback(o =>
                            {
                                frmValidate dlg = new frmValidate();
                                dlg.Done = autoevent;
                                dlg.Img = Image;
                                dlg.GetCode = GetCode;
                                dlg.Title = Name;
                                dlg.Show();
                            }), null);

                            // The worker then blocks for at most 3 * 60 * 1000 = 180,000 ms (three
                            // minutes); on timeout the run still continues with whatever
                            // VerificationCode held.
                            LifetimeStatus = LifetimePosition.GetVerificationCode;


                            // Wait for work method to signal.
                            if (autoevent.WaitOne(3 * 60 * 1000, false))
                            {
                                SetMessage("Work method signaled.");
                            }
                            else
                            {
                                SetMessage("Timed out waiting for Verification Code.");
                            }
                        }
                        else
                        {
                            // This text becomes the code, and a following page substitutes it for
                            // its Page.PrePage.VerificationCode tag.
                            VerificationCode = "The return type is not image!";
                            LifetimeStatus = LifetimePosition.GetVerificationCode;
                        }
                        //Make sure validation window has been closed and verification code has been return out.
                        Thread.Sleep(500);

                        break;
                    // Queues the image on the shared frmValidatePanel instance and shows the panel
                    // if hidden; the wait here is 30 * 60 * 1000 = 1,800,000 ms, thirty minutes.
                    case VerificationType.InListView:
                        SetMessage("Get Verification Code:" + Name);
                        if (ContentType == HttpContentType.Image)
                        {
                            WebSiteData.async.Post(new SendOrPostCallback(o =>
                            {
                                frmValidatePanel.Instances.AddVCode(Image, autoevent, GetCode, Name);
                                if (!frmValidatePanel.Instances.Visible)
                                    frmValidatePanel.Instances.Show();

                            }), null);

                            LifetimeStatus = LifetimePosition.GetVerificationCode;

                            // Wait for work method to signal.
                            if (autoevent.WaitOne(30 * 60 * 1000, false))
                            {
                                SetMessage("Work method signaled.");
                            }
                            else
                            {
                                SetMessage("Timed out waiting for Verification Code.");
                            }
                            //Make sure validation window has been closed and verification code has been return out.
                            Thread.Sleep(500);
                        }
                        else
                        {
                            VerificationCode = "The return type is not image!";
                            LifetimeStatus = LifetimePosition.GetVerificationCode;
                        }
                        break;
                    // Any other verification type finishes the same way as None.
                    default:
                        LifetimeStatus = LifetimePosition.GetVerificationCode;
                        break;
                }

                SetMessage("End run Page:" + Name);
            }
            catch (Exception exc)
            {
                // The exception is logged as an Error line and not rethrown; the caller sees only
                // the message and the final status.
                SetMessage("Run Page error:" + exc.ToString(), MessageType.Error);
            }
            finally
            {
                // Reached on success, on failure and on the early return after a failed download.
                LifetimeStatus = LifetimePosition.TaskFinished;
                Thread.Sleep(20);
            }
        }


        /// <summary>
        /// Returns true only when the download path completes. PrepareData and RecoverData bracket
        /// the request so substituted values exist only while it is sent. The catch also calls
        /// RecoverData; the counter check there makes the call do nothing when no PrepareData is
        /// still pending.
        /// </summary>
        private bool GetWebPage()
        {
            bool bFinish = false;

            try
            {
                // The status is raised before PrepareData clears the previous content.
                LifetimeStatus = LifetimePosition.PageDownloading;
                SetMessage("Replace Script Tag.");

                //Prepare data.
                PrepareData();
                //Go main process.
                if (BrowserType == BrowserObjectType.HttpRequest)
                {
                    GetPageByHttpRequest();
                }
                else
                {
                    GetPageByBrowser();
                }

                SetMessage("Get Response Finished!");
                //Recover data.
                RecoverData();

                SetMessage("Recover Script Tag.");
                bFinish = true;
            }
            catch (Exception exc)
            {
                RecoverData();
                SetMessage(exc.Message, MessageType.Error);
                SetMessage("Send Request Error: Please check your network and the Request data(Url,PostData).", MessageType.Error);
                bFinish = false;
            }
            return bFinish;
        }

        /// <summary>
        /// Navigation and DocumentText are reached only through posted callbacks on the UI context,
        /// and the worker waits on events between them. GetEncodeUrl runs inside GetWebPage's
        /// PrepareData, which nests a second PrepareData/RecoverData pair. The counter keeps that
        /// inner pair from restoring the templates early.
        /// </summary>
        private void GetPageByBrowser()
        {
            // Local handshake between the worker and the posted callbacks, created unsignaled.
            System.Threading.AutoResetEvent LResetEvent = new System.Threading.AutoResetEvent(false);
            LResetEvent.Reset();
            WebSiteData.async.Post(new SendOrPostCallback(o =>
            {
                // Reuses the site's browser form and creates a new one only if none exists or it
                // was disposed.
                if (WebSite.WebBrowser == null || WebSite.WebBrowser.IsDisposed)
                {
                    WebSite.WebBrowser = new frmBrowser();
                    WebSite.WebBrowser.IsUserAction = false;
                }
                WebSite.WebBrowser.SetRunNextPageVisible(true);
                WebSite.WebBrowser.Show();

                // Only GET navigates with the URL alone; any other verb also sends the encoded
                // post data.
                if (Method == HttpVerb.GET)
                {
                    WebSite.WebBrowser.Navigate2(GetEncodeUrl());
                }
                else
                {
                    WebSite.WebBrowser.Navigate2(GetEncodeUrl(), GetEncodePostData());
                }

                // The navigation event is cleared before the worker is released, so a signal left
                // from an earlier page cannot end the next wait at once.
                WebSite.WebBrowser.NResetEvent.Reset();
                LResetEvent.Set();

            }), null);


            // Waits up to 1500 ms for the UI callback; a timeout is not treated as an error.
            LResetEvent.WaitOne(1500);

            // Example: PauseSeconds 5 waits up to 5000 ms for navigation; 0, 1 and 2 all fall back
            // to 2000 ms.
            if (PauseSeconds > 2)
            {
                WebSite.WebBrowser.NResetEvent.WaitOne((int)PauseSeconds * 1000);
            }
            else
            {
                WebSite.WebBrowser.NResetEvent.WaitOne(2000);
            }

            //Get HTML source text
            SetMessage("Get Text File.");
            LResetEvent.Reset();
            WebSiteData.async.Post(new SendOrPostCallback(o =>
            {
                // DocumentText is read on the UI thread, and the worker waits up to another 1500
                // ms for it.
                Page.Text = WebSite.WebBrowser.DocumentText;
                LResetEvent.Set();
            }), null);

            LResetEvent.WaitOne(1500);

            //Get Plain Text
            SetMessage("Get Plain Text.");
            // Plain text is derived from the HTML read just above; if that read timed out,
            // Page.Text is still the empty string PrepareData left.
            Page.PlainText = UserUtil.ParseHtml2Str(Page.Text);
            SetMessage("Get Urls.");
            //Get Url Links
            UrlSpider urlSpider = new UrlSpider();
            Page.Links = new List<string>();
            // Links are resolved against Page.Url, which GetEncodeUrl gave a scheme; an exception
            // here reaches GetWebPage's catch and is reported as a send error.
            foreach (Uri u in urlSpider.Parse(new Uri(Page.Url), Page.Text))
            {
                Page.Links.Add(u.AbsoluteUri);
            }
            
            // The browser path always records the response as text.
            ContentType = HttpContentType.Text;
        }

        /// <summary>
        /// Sends the already substituted request through the site's shared HTTP helper, classifies
        /// the reply by its Content-Type header, then pauses.
        /// </summary>
        private void GetPageByHttpRequest()
        {
            string sUrl = Url;
            if (!sUrl.ToLower().StartsWith("http://") && !sUrl.ToLower().StartsWith("https://"))
            {
                sUrl = "http://" + sUrl;
                // The page keeps it until RecoverData, so the links of the answer resolve against it.
                Url = sUrl;
            }

            SetMessage("Set Url");
            //set referer.
            if (!String.IsNullOrEmpty(Referer))
            {
                SetMessage("Set Referer");
                // Referer and Accept are assigned only when non-empty, so the shared helper
                // otherwise keeps values set by an earlier page.
                WebSite.HttpBrowser.Referer = Referer;
            }
            //set Accept
            if (!String.IsNullOrEmpty(Accept))
            {
                SetMessage("Set Accept");
                WebSite.HttpBrowser.Accept = Accept;
            }
            //Record request headers.
            RunRequestHeaders = "Url:" + Url + "\r\nMethod:" + Method + "\r\nAccept:" + Accept + "\r\nReferer:" + Referer + "\r\n\r\n" + PostData;

            // RunRequestHeaders above records values after placeholder replacement, since
            // PrepareData has already run; only POST sends PostData, and every other verb goes
            // through GetData.
            SetMessage("Get Response Start...");
            if (Method == HttpVerb.POST)
            {
                Page.BinaryData = WebSite.HttpBrowser.PostData(sUrl, PostData);
            }
            else
            {
                Page.BinaryData = WebSite.HttpBrowser.GetData(sUrl);
            }

            // The header collection's text form is kept for display.
            RunResponseHeaders = WebSite.HttpBrowser.ResponseHeaders.ToString();
            // Without a Content-Type header no handler runs: Page.Text stays empty from
            // PrepareData and ContentType keeps its value from the previous run.
            if (!String.IsNullOrEmpty(WebSite.HttpBrowser.ResponseHeaders["Content-Type"]))
            {
                switch (Response.GetFileType(WebSite.HttpBrowser.ResponseHeaders["Content-Type"]))
                {
                    case HttpContentType.Text:
                        TextType();
                        break;
                    case HttpContentType.Image:
                        ImageType();
                        break;
                    case HttpContentType.File:
                        FileType();
                        break;
                    default:
                        break;
                }
            }
            //Pause.
            if (PauseSeconds > 2)
            {
                Thread.Sleep((int)PauseSeconds * 1000);
            }
            else
            {
                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Get a encode url.
        /// </summary>
        /// <returns></returns>
        public string GetEncodeUrl()
        {
            try
            {
                PrepareData();

                string sUrl = Url;
                if (!sUrl.ToLower().StartsWith("http://") && !sUrl.ToLower().StartsWith("https://"))
                {
                    sUrl = "http://" + sUrl;
                    // Within a run in browser mode the page keeps it until the run's RecoverData,
                    // so the links of the answer resolve against it.
                    Url = sUrl;
                }

                RecoverData();

                return sUrl;
            }
            catch (Exception)
            {
                RecoverData();
                return Url;
            }
        }

        /// <summary>
        /// Get a encode PostData.
        /// </summary>
        /// <returns></returns>
        public string GetEncodePostData()
        {
            try
            {
                if (Method == HttpVerb.POST)
                {
                    PrepareData();

                    string sPostData = PostData;

                    RecoverData();
                    return sPostData;
                }
                return String.Empty;
            }
            catch (Exception)
            {
                RecoverData();
                return String.Empty;
            }
        }

        /// <summary>
        /// Set by TextType, ImageType, FileType and the browser path; Run checks it for Image
        /// before showing a dialog.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public HttpContentType ContentType { get; set; }

        /// <summary>
        /// Process text type of return data.
        /// </summary>
        private void TextType()
        {
            //Get Text.
            SetMessage("Get Text File.");
            Page.Text = WebSite.HttpBrowser.GetString(Page.BinaryData);

            //Get Plaint text
            SetMessage("Get Plain Text.");
            Page.PlainText = UserUtil.ParseHtml2Str(Page.Text);

            //Get Url Links
            SetMessage("Get Urls.");
            var urlSpider = new UrlSpider();
            Page.Links = new List<string>();
            // Relative links resolve against Page.Url, which during the request is the substituted
            // URL with a scheme.
            foreach (var u in urlSpider.Parse(new Uri(Page.Url), Page.Text))
                Page.Links.Add(u.AbsoluteUri);

            ContentType = HttpContentType.Text;
        }

        /// <summary>
        /// Process image type of return data.
        /// </summary>
        private void ImageType()
        {
            //Get Image
            SetMessage("Get Image File.");
            Page.Text = Url;
            ContentType = HttpContentType.Image;
            Page.Image = FileUtility.ByteArrayToImage(Page.BinaryData);

        }

        /// <summary>
        /// Process file type of return data.
        /// </summary>
        private void FileType()
        {
            ContentType = HttpContentType.File;
            Page.Text = Url;
            SetMessage("Get Binary File.");
            Page.FilePath = FileUtility.GetFileName(Path.Combine(FileUtility.DownloadPath(), Path.GetFileName(Url)));
            WebSite.HttpBrowser.SaveAsFile(Page.FilePath, FileExistsAction.OverWrite, Page.BinaryData);
            SetMessage("Get Binary File. Save to:" + Page.FilePath);
        }

        /// <summary>
        /// Recover data.
        /// </summary>
        protected void RecoverData()
        {
            // Only the RecoverData of the outermost PrepareData puts the templates back; one
            // without a PrepareData before it does nothing.
            if (prepared == 0 || --prepared > 0)
                return;
            // Reached only when the count drops from 1 to 0. In browser mode the trace is:
            // GetWebPage's PrepareData 0→1 and saves; GetEncodeUrl's PrepareData 1→2; its
            // RecoverData 2→1 and returns; GetWebPage's RecoverData 1→0 and restores.
            Page.Url = UrlBK;
            Page.PostData = PostDataBK;
            Page.Referer = RefererBK;
        }

        /// <summary>
        /// Prepare data before send request.
        /// 1.Store url,postdata and referer data.
        /// 2.Clear return content.
        /// </summary>
        protected void PrepareData()
        {
            //Clear data.
            Page.Image = null;
            Page.FilePath = string.Empty;
            Page.BinaryData = null;
            Page.Text = string.Empty;

            //Save data. A PrepareData inside another (GetEncodeUrl while a page runs in browser
            //mode) keeps the templates the outer one saved.
            if (prepared++ == 0)
            {
                UrlBK = Page.Url;
                PostDataBK = Page.PostData;
                RefererBK = Page.Referer;
            }

            //Modify Data
            Page.Url = ReplaceASPTag(Page.Url);
            Page.PostData = ReplaceASPTag(Page.PostData);
            Page.Referer = ReplaceASPTag(Page.Referer);

            //Clear return content.
            Page.BinaryData = null;
            Page.Text = string.Empty;
        }

        /// <summary>
        /// Substitutes values in a fixed order: site settings, site Data and Tag, the previous
        /// sibling page when there is one, then this page. A value inserted by an earlier step that
        /// itself contains a later tag is replaced again. Needs WebSite to resolve and Node to be
        /// set.
        /// </summary>
        private string ReplaceASPTag(string oriStr)
        {
            oriStr = ReplaceASPTag(oriStr, WebSite.Settings.UserName, "Page.Site.UserName");
            oriStr = ReplaceASPTag(oriStr, WebSite.Settings.Password, "Page.Site.Password");
            oriStr = ReplaceASPTag(oriStr, WebSite.Settings.PrivacyData, "Page.Site.PrivacyData");
            oriStr = ReplaceASPTag(oriStr, WebSite.Data, "Page.Site.Data");
            oriStr = ReplaceASPTag(oriStr, WebSite.Tag, "Page.Site.Tag");
            if (PrevLink != null)
            {
                oriStr = ReplaceASPTag(oriStr, PrevLink.Data, "Page.PrePage.Data");
                oriStr = ReplaceASPTag(oriStr, PrevLink.Tag, "Page.PrePage.Tag");
                oriStr = ReplaceASPTag(oriStr, PrevLink.VerificationCode, "Page.PrePage.VerificationCode");
            }
            oriStr = ReplaceASPTag(oriStr, Data, "Page.Data");
            oriStr = ReplaceASPTag(oriStr, Tag, "Page.Tag");
            oriStr = ReplaceASPTag(oriStr, VerificationCode, "Page.VerificationCode");
            return oriStr;
        }

        /// <summary>
        /// A null value is substituted as an empty string. The delimiters passed are the
        /// URL-encoded forms of "&lt;%" and "%&gt;", which HttpUtility gives as "%3c%25" and
        /// "%25%3e".
        /// </summary>
        private string ReplaceASPTag(string oriStr, string replaceStr, string replaceTag)
        {
            if (replaceStr == null)
                replaceStr = String.Empty;
            return ScriptParser.ReplaceASPTag(oriStr, HttpUtility.UrlEncode("<%"), HttpUtility.UrlEncode("%>"), replaceTag, replaceStr, false);
        }

        /// <summary>
        /// Serializes to xml string.
        /// </summary>
        /// <param name="link">The link.</param>
        /// <returns></returns>
        public static string Serializer(WebSiteLink link)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(WebSiteLink));

            StringWriter writer = new StringWriter();
            xmlSerializer.Serialize(writer, link);
            writer.Close();
            return writer.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Deserializes from xml string.
        /// </summary>
        /// <param name="xml">The xml.</param>
        /// <returns></returns>
        public static WebSiteLink DeSerializer(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(WebSiteLink));
            StringReader reader = new StringReader(xml);
            WebSiteLink link = xmlSerializer.Deserialize(reader) as WebSiteLink;
            reader.Close();
            return link;
        }


        [XmlElement("Links")]
        [Browsable(false)]
        public List<WebSiteLink> LinkList
        {
            get
            {
                return linksField;
            }
            set
            {
                linksField = value;
            }
        }

        /// <summary>
        /// Page Name
        /// </summary>
        public string Name { get { return Page.Name; } set { Page.Name = value; } }

        /// <summary>
        /// The type of this node.
        /// </summary>
        [PropertyOrder(1)]
        [Description("The type of this node")]
        [ReadOnly(true)]
        [Category("Appearance")]
        public string Type { get { return "Page"; } }

        /// <summary>
        /// This event will be launch before send request.
        /// </summary>
        [Editor(typeof(UIDataFactoryEditor), typeof(UITypeEditor))]
        [XmlElement]
        [ReadOnly(true)]
        [PropertyOrder(0)]
        [Category("Event")]
        [Description("Before Send Request Event,this event will be launch before send request.")]
        public Event BeforeSendRequestEvent
        {
            get { return beforeSendField; }
            set { beforeSendField = value; }
        }

        /// <summary>
        /// This event will be launch after received response.
        /// </summary>
        [Editor(typeof(UIDataFactoryEditor), typeof(UITypeEditor))]
        [XmlElement]
        [ReadOnly(true)]
        [PropertyOrder(1)]
        [Category("Event")]
        [Description("After Receive Response Event,this event will be launch after received response.")]
        public Event AfterReceiveResponseEvent
        {
            get { return afterSendField; }
            set { afterSendField = value; }
        }

        /// <summary>
        /// Data of this page.Such as:Verification code.
        /// </summary>
        public string Data { get { return Page.Data; } set { Page.Data = value; } }

        /// <summary>
        /// Tag of this page.
        /// </summary>
        public string Tag { get { return Page.Tag; } set { Page.Tag = value; } }

        /// <summary>
        /// Url,
        /// Example
        /// 1) http://www.live.com
        /// 2) http://www.live.com?id=1
        /// 3) http://www.live.com?id=<%Site.Data%>
        /// </summary>
        [XmlElement]
        [Editor(typeof(UIPostDataEditor), typeof(UITypeEditor))]
        [PropertyOrder(1)]
        [Category("Request")]
        [Description(@"Url, Example 1) http://www.live.com 2) http://www.live.com?id=1 3) http://www.live.com?id=<%Site.Data%>")]
        public string Url { get { return Page.Url; } set { Page.Url = value; } }

        /// <summary>
        /// Method,Get,Post
        /// </summary>
        [Description("Method,Get,Post")]
        [Category("Request")]
        [XmlElement]
        [PropertyOrder(2)]
        public HttpVerb Method { get { return Page.Method; } set { Page.Method = value; } }

        /// <summary>
        /// Referer
        /// </summary>
        [XmlElement]
        [PropertyOrder(3)]
        [Category("Request")]
        [Description("Referer")]
        [Editor(typeof(UIPostDataEditor), typeof(UITypeEditor))]
        public string Referer
        {
            get
            {
                if (String.IsNullOrEmpty(Page.Referer))
                {
                    if (WebSite == null)
                        return string.Empty;
                    else
                        return WebSite.HttpBrowser.Referer;
                }
                else
                {
                    return Page.Referer;
                }
            }
            set { Page.Referer = value; }
        }


        /// <summary>
        /// Accept
        /// </summary>
        [XmlElement]
        [Category("Request")]
        [Description("Accept")]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [ReadOnly(false)]
        [PropertyOrder(4)]
        public string Accept
        {
            get
            {
                return mAccept;
            }
            set { mAccept = value; }
        }


        /// <summary>
        /// User Agent
        /// </summary>
        [Description("User Agent")]
        [Category("Request")]
        [XmlElement]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [ReadOnly(false)]
        [PropertyOrder(5)]
        public string UserAgent
        {
            get
            {
                return mUserAgent;
            }
            set { mUserAgent = value; }
        }

        /// <summary>
        /// Post Data.
        /// </summary>
        [XmlElement]
        [PropertyOrder(7)]
        [Category("Request")]
        [Description("Post Data.")]
        [Editor(typeof(UIPostDataEditor), typeof(UITypeEditor))]
        public string PostData { get { return Page.PostData; } set { Page.PostData = value; } }

        /// <summary>
        /// Record Request Headers.
        /// </summary>
        [Browsable(false)]
        [XmlElement]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [Category("Request")]
        [Description("Record Request Headers.")]
        [ReadOnly(true)]
        [PropertyOrder(8)]
        public string RecordRequestHeaders { get; set; }

        /// <summary>
        /// Record Post Data
        /// </summary>
        [Browsable(false)]
        [XmlElement]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [Category("Request")]
        [Description("Record Post Data.")]
        [ReadOnly(true)]
        [PropertyOrder(9)]
        public string RecordPostData { get; set; }

        /// <summary>
        /// Run Request Headers.
        /// </summary>
        [PropertyOrder(10)]
        [XmlIgnore]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [Category("Request")]
        [Description("Run Request Headers.")]
        [ReadOnly(true)]
        [Browsable(false)]
        public string RunRequestHeaders { get; set; }
        /// <summary>
        /// Record Response Headers.
        /// </summary>
        [Browsable(false)]
        [XmlElement]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [Category("Response")]
        [Description("Record Response Headers.")]
        [ReadOnly(true)]
        [PropertyOrder(0)]
        public string RecordResponseHeaders { get; set; }
        /// <summary>
        /// Run Response Headers.
        /// </summary>
        [Description("Run Response Headers.")]
        [XmlIgnore]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [Category("Response")]
        [ReadOnly(true)]
        [PropertyOrder(1)]
        [Browsable(false)]
        public string RunResponseHeaders { get; set; }

        /// <summary>
        /// Type of this Return Content.
        /// </summary>
        [Category("Return Content")]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        [Description("Type of this Return Content.")]
        [ReadOnly(true)]
        [PropertyOrder(0)]
        public string ReturnType { get { return mReturnType; } set { mReturnType = value; } }

        /// <summary>
        /// Binary Data of this Return Content.
        /// </summary>
        [XmlIgnore]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [Category("Return Content")]
        [Description("Binary Data of this Return Content.")]
        [ReadOnly(true)]
        [PropertyOrder(1)]
        public byte[] BinaryData { get { return Page.BinaryData; } }

        /// <summary>
        /// Text of this Return Content.
        /// </summary>
        [Description("Text of this Return Content.")]
        [XmlIgnore]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [Category("Return Content")]
        [ReadOnly(true)]
        [PropertyOrder(2)]
        public string Text { get { return Page.Text; } }

        /// <summary>
        /// Image of this Return Content.
        /// </summary>
        [XmlIgnore]
        [Category("Return Content")]
        [Description("Image of this Return Content.")]
        [ReadOnly(true)]
        [PropertyOrder(3)]
        public Image Image { get { return Page.Image; } }

        /// <summary>
        /// Save File Path of this Return Content.
        /// </summary>
        [Description("Save File Path of this Return Content.")]
        [XmlIgnore]
        [Category("Return Content")]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [ReadOnly(true)]
        [PropertyOrder(4)]
        public string FilePath { get { return Page.FilePath; } }

        /// <summary>
        /// Plain Text of this Return Content.
        /// </summary>
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        [PropertyOrder(5)]
        [Category("Return Content")]
        [Description("Plain Text of this Return Content.")]
        [ReadOnly(true)]
        public string PlainText { get { return Page.PlainText; } }

        /// <summary>
        /// Links of this Return Content.
        /// </summary>
        [PropertyOrder(6)]
        [XmlIgnore]
        [Category("Return Content")]
        [Description("Links of this Return Content.")]
        [ReadOnly(true)]
        public List<string> Links { get { return Page.Links; } }

        /// <summary>
        /// Message.
        /// </summary>
        [Description("Message.")]
        [Browsable(false)]
        [XmlIgnore]
        [Editor(typeof(UIStringEditor), typeof(UITypeEditor))]
        [Category("Message")]
        [ReadOnly(true)]
        [PropertyOrder(0)]
        public string PageMessage
        {
            get
            {
                return mPageMessage;
            }
            set
            {
                mPageMessage = value;
            }
        }

        /// <summary>
        /// Browser Object Type.Http Request or Web Browser.
        /// </summary>
        [Category("Behavior")]
        [PropertyOrder(0)]
        [Description("Browser Object Type.")]
        [ReadOnly(false)]
        public BrowserObjectType BrowserType
        {
            get { return mObjType; }
            set { mObjType = value; }
        }

        /// <summary>
        /// Indeicate if run this page again after it is finished.(It is NOT recyclable for trial user.)
        /// </summary>
        [XmlElement]
        [PropertyOrder(1)]
        [Category("Behavior")]
        [Description("Indicate if run this page again after it is finished.(It is NOT recyclable for trial user.)")]
        [ReadOnly(false)]
        public bool IfRepeat { get { return Page.IfRepeat; } set { Page.IfRepeat = value; } }

        /// <summary>
        /// Indicate how many seconds will pause after this page finished.
        /// </summary>
        [Description("Indicate how many seconds will pause after this page finished.")]
        [PropertyOrder(2)]
        [XmlElement]
        [Category("Behavior")]
        public uint PauseSeconds { get { return Page.PauseSeconds; } set { Page.PauseSeconds = value; } }

        /// <summary>
        /// Verification Type.
        /// </summary>
        [XmlElement]
        [PropertyOrder(0)]
        [Category("Verification Code")]
        [Description("Verification Type.")]
        [ReadOnly(false)]
        public VerificationType VerificationType
        {
            get { return mVerificationType; }
            set { mVerificationType = value; }
        }

        /// <summary>
        /// The return Verification Code.
        /// </summary>
        [Category("Verification Code")]
        [ReadOnly(true)]
        [XmlElement]
        [PropertyOrder(0)]
        [Description("The return Verification Code.")]
        public string VerificationCode { get { return Page.VerificationCode; } set { Page.VerificationCode = value; } }

        /// <summary>
        /// Clear Privacy Data 
        /// </summary>
        public void ClearPrivacy()
        {
            RecordRequestHeaders = String.Empty;
            RecordPostData = String.Empty;
            RecordResponseHeaders = String.Empty;
        }
    }
}
