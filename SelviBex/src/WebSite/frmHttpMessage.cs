/*
 * Records HTTP requests and responses handed in by browser code and lists them for inspection.
 * AddRequest and AddResponse put both kinds into one queue, and a single low-priority worker
 * thread drains it. The worker posts every list change through WebSiteData.async. Each response is
 * attached to the first unanswered row with the same browser id and URL. Selecting a row fills the
 * Request, Response and Return Content tabs, and the ContentType setter decides whether the
 * content appears as text or as a picture and which context menu applies. While the Start button
 * is enabled, incoming data is dropped; otherwise it is recorded.
 */
using SelviBex.Analyzer;
using SelviBex.Browser;
using SelviBex.Download.WebSite;
using SelviBex.HTMLparserDotNet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SpriteBroweser;
using WST;

namespace SelviBex.WebSite
{
    public partial class frmHttpMessage : ISelviBexDockContent
    {
        #region Ctor and Init
        public frmHttpMessage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Aborts the worker before disposing, so that no queued item is posted to controls that
        /// are already gone.
        /// </summary>
        protected override void OnPanelDisposing()
        {
            if (mRequestThread != null)
            {
                mRequestThread.Abort();
                mRequestThread = null;
            }

            this.Dispose();
        }
        /// <summary>
        /// Pairs a recorded request with its response and is stored in each list row's Tag.
        /// Response stays null until a matching response arrives.
        /// </summary>
        public class RequestResponse
        {
            public SpriteBroweser.Request Request { get; set; }
            public Response Response { get; set; }
        }
        /// <summary>
        /// The picture box stays hidden until a row with an image response is selected.
        /// </summary>
        private void frmHttpMessage_Load(object sender, EventArgs e)
        {
            //设置内容显示的控件
            this.imgResponse.Visible = false;
        }
        #endregion

        #region 变量初始化
        /// <summary>
        /// Holds Request and Response objects mixed together, in arrival order. It is also the lock
        /// object that StartThread and StartRequest share.
        /// </summary>
        private Queue<object> mRequestQueue = new Queue<object>();
        private static frmHttpMessage mInstances;
        /// <summary>
        /// Record ID counter. It is raised once per request and is not reset by Clear Records, so
        /// after three requests and a clear, the next row is numbered 4.
        /// </summary>
        private int mIndex;
        /// <summary>
        /// 请求处理线程
        /// </summary>
        private Thread mRequestThread;
        /// <summary>
        /// URL of the content now shown. tsmLinks_Click resolves relative links against it.
        /// </summary>
        private string mCurrentUrl = String.Empty;
        /// <summary>
        /// Row whose details are currently shown. lstRequest_SelectedIndexChanged uses it to skip
        /// reloading the same row.
        /// </summary>
        private ListViewItem mSelItem;
        #endregion

        #region 启动请求处理线程的方法
        private void tsmClear_Click(object sender, EventArgs e)
        {
            this.txtRequest.Text = String.Empty;
            this.txtRequest.Refresh();
        }

        /// <summary>
        /// Runs on the worker thread and drains the queue until it is empty, then the thread ends;
        /// StartThread starts a new one for later items. Only the dequeue and the thread's end hold
        /// the lock (the end with StartThread's check, so no item is left in the queue), and every
        /// list change is posted through WebSiteData.async so it runs where the list lives.
        /// </summary>
        private void StartRequest()
        {
            //从Queue中读取请求数据
            while (true)
            {
                Monitor.Enter(mRequestQueue);
                if (mRequestQueue.Count == 0) { mRequestThread = null; Monitor.Exit(mRequestQueue); return; }
                object tData = mRequestQueue.Dequeue();
                Monitor.Exit(mRequestQueue);
                //判断数据类型
                if (tData is SpriteBroweser.Request)
                {
                    // The counter is raised on the worker thread only, so the IDs follow queue
                    // order.
                    mIndex++;
                    //增加请求到窗体的请求列表中
                    SpriteBroweser.Request tRequest = tData as SpriteBroweser.Request;
                    // The row is built here with the six request columns: ID, type, URL, method,
                    // referer and post data. Status, content type and length are added later, when
                    // the response is matched.
                    ListViewItem item = new ListViewItem(mIndex.ToString());
                    item.ToolTipText = "Drag this item to template as a Page!";
                    item.SubItems.Add(tRequest.RequestType.ToString());
                    item.SubItems.Add(tRequest.Url);
                    item.SubItems.Add(tRequest.Method.ToString());
                    item.SubItems.Add(tRequest.Referer);
                    item.SubItems.Add(tRequest.PostData);
                    RequestResponse tRR = new RequestResponse();
                    tRR.Request = tRequest;
                    item.Tag = tRR;
                    WebSiteData.async.Post(new SendOrPostCallback((obj) =>
                    {
                        this.lstRequest.SuspendLayout();
                        // The Markup checkbox unchecks itself after use, so only the one request
                        // that arrives next is highlighted in green.
                        if (this.chkMarkupFR.CheckBoxStrip.Checked)
                        {
                            item.BackColor = Color.LightGreen;
                            this.chkMarkupFR.CheckBoxStrip.Checked = false;
                        }
                        this.lstRequest.Items.Add(item);
                        this.lstRequest.ResumeLayout(true);

                        if (this.chkAutoscroll.CheckBoxStrip.Checked)
                        {
                            item.EnsureVisible();
                        }
                    }),
                        null);
                }
                else if (tData is Response)
                {
                    // A response that matches no waiting row is dropped without a trace.
                    Response tResponse = tData as Response;
                    WebSiteData.async.Post(new SendOrPostCallback((obj) =>
                    {
                        this.lstRequest.SuspendLayout();
                        foreach (ListViewItem item in this.lstRequest.Items)
                        {
                            RequestResponse tRequestRsp = item.Tag as RequestResponse;
                            // The Response == null test lets repeated requests for the same URL
                            // each take their own response in list order. For example, two rows
                            // for one URL are filled first then second, never the first twice.
                            if (tRequestRsp.Response == null && tRequestRsp.Request.BrowserId == tResponse.BrowserId && tRequestRsp.Request.Url == tResponse.Url)
                            {
                                tRequestRsp.Response = tResponse;
                                // These three additions fill the Status, Content Type and Content
                                // Length columns, in that order.
                                item.SubItems.Add(tResponse.Status);
                                item.SubItems.Add(tResponse.ContentType);
                                item.SubItems.Add(tResponse.ContentLength);
                                break;
                            }
                        }
                        this.lstRequest.ResumeLayout(true);
                    }),
                        null);
                }
            }
        }
        #endregion

        #region 增加请求到队列中
        /// <summary>
        /// 增加请求到队列中
        /// </summary>
        /// <param name="tRequest"></param>
        public void AddRequest(SpriteBroweser.Request tRequest)
        {
            // While Start is enabled (recording stopped), the request is discarded rather than
            // queued. Start is disabled in the designer, so recording is on from the first
            // request.
            if (this.tsbStart.Enabled == true)
            {
                return;
            }
            Monitor.Enter(mRequestQueue);
            mRequestQueue.Enqueue(tRequest);
            Monitor.Exit(mRequestQueue);
            StartThread();
        }

        /// <summary>
        /// 增加响应到队列中
        /// </summary>
        /// <param name="tResponse"></param>
        public void AddResponse(Response tResponse)
        {
            // Uses the same stopped-recording check as AddRequest, so responses are also dropped
            // while stopped.
            if (this.tsbStart.Enabled == true)
            {
                return;
            }
            Monitor.Enter(mRequestQueue);
            mRequestQueue.Enqueue(tResponse);
            Monitor.Exit(mRequestQueue);
            StartThread();
        }
        #endregion

        #region 开启请求处理线程
        /// <summary>
        /// 开启请求处理线程
        /// </summary>
        private void StartThread()
        {
            //单线程启动，如果线程为空或已经结束，则重新启动一个新线程
            lock (mRequestQueue)
            if (mRequestThread == null || mRequestThread.IsAlive == false)
            {
                // A new thread is created only when none is running. A worker that has just found
                // the queue empty has already cleared the field under the same lock.
                mRequestThread = new System.Threading.Thread(new ThreadStart(StartRequest));
                //低优先级处理线程
                mRequestThread.Priority = System.Threading.ThreadPriority.Lowest;
                mRequestThread.Start();
            }
        }
        #endregion

        #region 列表内容改变时修改树视图内容
        /// <summary>
        /// When more than one row is selected, each is shown in turn and the last one stays on
        /// screen. If the first selected row is the one already shown, the whole update returns
        /// without reloading.
        /// </summary>
        private void lstRequest_SelectedIndexChanged(object sender, EventArgs e)
        {
            WebSiteData.async.Post(new SendOrPostCallback((obj) =>
                {
                    //处理请求信息
                    try
                    {
                        foreach (ListViewItem item in this.lstRequest.SelectedItems)
                        {
                            //判断是否再选择
                            if (mSelItem == item)
                            {
                                return;
                            }
                            else
                            {
                                mSelItem = item;
                            }
                            RequestResponse tRequestRsp = item.Tag as RequestResponse;
                            if (tRequestRsp.Request != null)
                            {
                                AddRequestMessage(tRequestRsp.Request.ToString());

                            }
                            else
                            {
                                AddRequestMessage(String.Empty);
                            }

                            if (tRequestRsp.Response != null)
                            {
                                AddResponseMessage(tRequestRsp.Response.ToString());
                                // ContentType is set before the switch, so the right control is
                                // visible and the right menu is attached before the content is
                                // loaded.
                                ContentType = Response.GetFileType(tRequestRsp.Response.ContentType);
                                switch (ContentType)
                                {
                                    case HttpContentType.Text:
                                        // For text responses the body is fetched again through
                                        // IEClass by URL, not taken from the recorded response.
                                        AddSourceMessage(tRequestRsp.Request.Url, IEClass.GetText(tRequestRsp.Request.Url));
                                        break;
                                    case HttpContentType.Image:
                                        AddImageInfo(IEClass.GetImage(tRequestRsp.Request.Url));
                                        // For images and files the source box holds the URL
                                        // itself. The file menu later turns that URL into a local
                                        // path.
                                        AddSourceMessage(tRequestRsp.Request.Url, tRequestRsp.Request.Url);
                                        break;
                                    case HttpContentType.File:
                                        AddSourceMessage(tRequestRsp.Request.Url, tRequestRsp.Request.Url);
                                        break;
                                    case HttpContentType.UnKnown:
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // A request without a response clears both boxes and falls back to
                                // text display.
                                AddResponseMessage(String.Empty);
                                AddSourceMessage(tRequestRsp.Request.Url, String.Empty);
                                ContentType = HttpContentType.UnKnown;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while loading one row is reported in a message box instead
                        // of breaking the list.
                        MessageBox.Show("Can not show this record: " + ex.Message);
                    }
                }),
                null);

        }
        private void AddRequestMessage(string msg)
        {
            this.txtRequest.Text = msg;
            this.txtRequest.Refresh();
        }

        private void AddResponseMessage(string msg)
        {
            this.txtResponse.Text = msg;
            this.txtResponse.Refresh();
        }

        private void AddSourceMessage(string url, string msg)
        {
            this.txtSource.Text = msg;
            this.txtSource.Refresh();
            mCurrentUrl = url;
        }
        private void AddImageInfo(Image img)
        {
            this.imgResponse.Image = img;
        }

        #endregion

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// Opens the shared record-options dialog modally.
        /// </summary>
        private void tsbRecordOptions_Click(object sender, EventArgs e)
        {
            frmRecordOptions.Instances.ShowDialog();
        }

        private void tsbClear_Click(object sender, EventArgs e)
        {
            this.lstRequest.Items.Clear();
        }

        private void tsbIEOptions_Click(object sender, EventArgs e)
        {
            frmBrowser.IEOptions();
        }

        /// <summary>
        /// The Delete menu does not open when no row is selected.
        /// </summary>
        private void cmsRecord_Opening(object sender, CancelEventArgs e)
        {
            if (this.lstRequest.SelectedItems.Count == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Start and Stop toggle each other's enabled state. AddRequest and AddResponse read
        /// Start's state as the recording switch.
        /// </summary>
        private void tsbStart_Click(object sender, EventArgs e)
        {
            this.tsbStart.Enabled = false;
            this.tsbStop.Enabled = true;
        }

        private void tsbStop_Click(object sender, EventArgs e)
        {
            this.tsbStart.Enabled = true;
            this.tsbStop.Enabled = false;
        }

        private void cmsFile_Opening(object sender, CancelEventArgs e)
        {
            // Only non-empty text under 512 characters is treated as an address. The menu opens
            // only if IEClass maps it to an existing local file, so an empty box or 600 characters
            // of page text cancels it.
            if (this.txtSource.Text.Trim() != String.Empty && this.txtSource.Text.Trim().Length < 512)
            {
                e.Cancel = !File.Exists(IEClass.GetFilePath(this.txtSource.Text.Trim()));
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void tsmOpen_Click(object sender, EventArgs e)
        {
            // The local copy is opened by the shell with whatever program is associated with its
            // type.
            Process.Start(IEClass.GetFilePath(this.txtSource.Text.Trim()));
        }

        private void tsmSaveAs_Click(object sender, EventArgs e)
        {
            // The kept local copy's name is offered as the default, and the copy overwrites any
            // existing file the user picks.
            string fromFile = IEClass.GetFilePath(this.txtSource.Text.Trim());
            if (File.Exists(fromFile))
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.FileName = Path.GetFileName(fromFile);
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    string selFile = sfd.FileName;
                    File.Copy(fromFile, selFile, true);
                }
            }
            else
            {
                MessageBox.Show("Can not save this file.");
            }

        }

        private HttpContentType mContentType;

        /// <summary>
        /// Every value except Image shows the text box and hides the picture box.
        /// </summary>
        public HttpContentType ContentType
        {
            get
            {
                return mContentType;
            }
            set
            {
                switch (value)
                {
                    case HttpContentType.Text:
                        this.txtSource.Visible = true;
                        this.imgResponse.Visible = false;
                        break;
                    case HttpContentType.Image:
                        this.txtSource.Visible = false;
                        this.imgResponse.Visible = true;
                        break;
                    case HttpContentType.File:
                        this.txtSource.Visible = true;
                        this.imgResponse.Visible = false;
                        break;
                    case HttpContentType.UnKnown:
                        this.txtSource.Visible = true;
                        this.imgResponse.Visible = false;
                        break;
                    default:
                        this.txtSource.Visible = true;
                        this.imgResponse.Visible = false;
                        break;
                }
                // A file is shown by its address, whose kept copy the file menu saves or opens.
                this.txtSource.ContextMenuStrip = value == HttpContentType.File ? this.cmsFile : this.cmsHtmlText;
                mContentType = value;
            }
        }

        private void tsmViewInBrowser_Click(object sender, EventArgs e)
        {
            //显示
            frmBrowserView frm = new frmBrowserView();
            // Passes the source box's current text, not the recorded response, to the browser
            // view.
            frm.DocumentSource = this.txtSource.Text;
            frm.ShowDialog();
        }

        private void tsmLinks_Click(object sender, EventArgs e)
        {
            frmLinks frm = new frmLinks();

            List<string> tLinks = new List<string>();
            //过滤HTML中的绝对及相对路径
            UrlSpider spider = new UrlSpider(new string[0]);

            foreach (Uri curUrlPiece in spider.Parse(new Uri(mCurrentUrl), this.txtSource.Text))
            {
                tLinks.Add(curUrlPiece.AbsoluteUri);
            }
            frm.Links = tLinks;

            frm.ShowDialog();
        }

        private void tsmPlainText_Click(object sender, EventArgs e)
        {
            frmPlainText frm = new frmPlainText();
            // Converts the source box's HTML into plain text before showing it.
            frm.PlainText = UserUtil.ParseHtml2Str(this.txtSource.Text);
            frm.ShowDialog();
        }

        private void tsmDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Selected rows are copied to a separate list first, because removing items while
                // enumerating SelectedItems would change that collection mid-loop. Any exception
                // is swallowed.
                List<ListViewItem> items = new List<ListViewItem>();
                //删除数据
                foreach (ListViewItem item in this.lstRequest.SelectedItems)
                {
                    items.Add(item);
                }
                foreach (ListViewItem item in items)
                {
                    this.lstRequest.Items.Remove(item);
                }
            }
            catch
            {
            }
        }

        private void lstRequest_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Dragging with the right button starts no drag.
            if (e.Button == MouseButtons.Right)
            {
                return;
            }

            //将待拖动项目加入List中
            List<ListViewItem> dragItems = new List<ListViewItem>();
            foreach (ListViewItem item in this.lstRequest.SelectedItems)
            {
                dragItems.Add(item);
            }

            // Passes the selected rows as a List<ListViewItem>, so a drop target can read each
            // row's Tag to reach the request and response.
            this.lstRequest.DoDragDrop(dragItems, DragDropEffects.Copy | DragDropEffects.Move);
        }


        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container, which owns the three context menus,
            // before the base form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Static slot for one shared form instance.
        /// </summary>
        public static frmHttpMessage Instances { get => mInstances; set => mInstances = value; }
    }

}
