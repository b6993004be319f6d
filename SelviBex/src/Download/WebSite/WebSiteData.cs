namespace SelviBex.Download.WebSite
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using Csla;
	using Csla.Security;
	using SelviBex.Browser;
	using SelviBex.Download.Editor;
	using SelviBex.Library;
	using Settings;
	using Services;
	
	/// <summary>
	/// Web Site node contains all links of current site.
	/// </summary>
	public class WebSiteData : WebSiteBase
	{
		#region Privates

		Thread mThread = null;
		WebSiteStatusChangedEventHandler  WebSiteNodeStatusChanged; 
		RunningStatus mRunStatus = RunningStatus.Created;

		public static AsyncOperation async;

		private List<WebSiteLink> linksField = new List<WebSiteLink>();
		private string mType = "Site";
		private global::Site mSite = new global::Site();
		#endregion

		#region Events
		/// <summary>
		/// Async Event to Run trace status.
		/// </summary>
		[XmlIgnore()]
		[Browsable(false)]
		public Thread DataThread {
			get { return mThread; }
			set { mThread = value; }
		}

		/// <summary>
		/// Handle this event to get Trace execute status.
		/// </summary>
		public event WebSiteStatusChangedEventHandler WebSiteStatusChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				WebSiteNodeStatusChanged = (WebSiteStatusChangedEventHandler)Delegate.Combine(WebSiteNodeStatusChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				WebSiteNodeStatusChanged = (WebSiteStatusChangedEventHandler)Delegate.Remove(WebSiteNodeStatusChanged, value);
			}
		}
		#endregion

		#region Public Members
		/// <summary>
		/// Run status.
		/// </summary> 
		[Description("Run Status")]
		[XmlIgnore()]
		[Category("Status")]
		[Browsable(false)]
		public RunningStatus RunStatus {
			get {
				return mRunStatus;
			}
			set {
				if (mRunStatus != value) {
					mRunStatus = value;
					OnStatusChange(this.Node, this.Name, value);
				}
			}
		}

		/// <summary>
		/// Raised whenever RunStatus actually changes, which is usually on the worker thread, so
		/// the handler is posted through the shared async operation to reach the context that
		/// created it. This throws if InitlizeAsyncObject has not been called first.
		/// </summary>
		private void OnStatusChange(TreeNode node, string Name, RunningStatus Status)
		{
			if (WebSiteNodeStatusChanged != null)
				async.Post(delegate(object obj) {
					WebSiteNodeStatusChanged(node, Name, Status);
				}, null);
		}

		/// <summary>
		/// Initlize async object. This object is uesed to delay raise event.
		/// </summary>
		public static void InitlizeAsyncObject()
		{
			// Only the first call creates the operation, so it captures the synchronization
			// context of whichever thread calls first; call it from the UI thread before any site
			// starts.
			if (async == null)
				async = AsyncOperationManager.CreateOperation("Global");
		}
		#endregion


		public WebSiteData(TreeNode node)
		{
			this.Node = node;
			this.Name = "New Site";			
			this.Description = "New Site";
		}
		private WebSiteData()
		{
		}

		/// <summary>
		/// Stopped, Error and Finished end a run; every other status, including Stopping and
		/// Waiting, lets the walk go on.
		/// </summary>
		private bool CheckIfContinue()
		{
			return  (RunStatus != RunningStatus.Stopped && RunStatus != RunningStatus.Error &&
					 RunStatus != RunningStatus.Finished);
		}
		/// <summary>
		/// Start Load.
		/// </summary>
		public void StartThread()
		{
			// Only one worker per site: a live earlier run is aborted before the new thread
			// replaces it.
			if (DataThread != null && DataThread.IsAlive) {
				DataThread.Abort();
				DataThread = null;
			}
			DataThread = new Thread(Run);
			//Set Data Node's Run Priority to lowest
			DataThread.Priority = ThreadPriority.Lowest;
			// Reset before Start so the first status the new run reports is a real change to
			// Running.
			RunStatus = RunningStatus.Created;
			DataThread.Start();
		}

		/// <summary>
		/// Run this site and its links.
		/// </summary>
		private void Run()
		{
			// Each repeat walks the tree again in this loop, so the stack does not grow.
			do {
				//Check if checked.
				if (!Node.Checked)
					return;

				//Set Trace Node's Running status Running
				if (RunStatus != RunningStatus.Running) {
					// Set only when it differs, since the setter posts an event for every change.
					RunStatus = RunningStatus.Running;
				}

				RunNode(Node);
				
				// A repeat starts only after the whole tree has been walked once.
				if (!IfRepeat) {
					RunStatus = RunningStatus.Finished;
					return;
				}
			} while (RunAgain());
		}

		/// <summary>
		/// If repeat, allows app to run it again: true when Run walks the tree once more.
		/// </summary>
		private bool RunAgain()
		{
			// Trial users never repeat: the flag is cleared, so the run stops without being set to
			// Finished.
			if (Csla.ApplicationContext.User.IsInRole(SystemRole.Trial.ToString())) {
				//Reset repeatation.
				IfRepeat = false;
				return false;
			}

			// The repeat runs on the same thread until IfRepeat turns false or Stop aborts it.
			Thread.Sleep(500);
			return true;
		}

		private bool mIfRepeat = false;
		/// <summary>
		/// If repeat, allows app to run it again.
		/// </summary>
		[XmlElement]
		[PropertyOrder(0)]
		[Category("Behavior")]
		[Description("If this property is true, this site will start run again after it finished.(It is NOT recyclable for trial user.)")]
		[ReadOnly(false)]
		public bool IfRepeat {
			get { return mIfRepeat; }
			set { mIfRepeat = value; }
		}
		/// <summary>
		/// Run node recurrsively.
		/// </summary>
		/// <param name="node">Node to be runned.</param>
		private void RunNode(TreeNode node)
		{
			//Test if need execute stop code again.
			if (!CheckIfContinue()) {
				return;
			}

			// Site nodes walk the children of this site's own Node, whatever node was passed in;
			// link nodes walk their own children.
			if (node.Tag is WebSiteData) {
				foreach (TreeNode childNode in Node.Nodes) {

					//Test if need execute stop code again.
					if (!CheckIfContinue()) {
						break;
					}

					RunNode(childNode);
				}
            }
            else if (node.Tag is WebSiteLink)
            {
                // An unchecked link is skipped, but its child nodes are still walked.
                if (node.Checked)
                {
                    WebSiteLink link = (WebSiteLink)node.Tag;
                    RunLink(link);
                }

                //Run Child nodes again.
                foreach (TreeNode childNode in node.Nodes)
                {
                    // Child links are walked without checking the stop status first, so a stop
                    // only takes effect at the next site-level child or the next call.
                    RunNode(childNode);
                }
            }

		}

		/// <summary>
		/// Run a web site's link
		/// </summary>
		/// <param name="link"></param>
		private void RunLink(WebSiteLink link)
		{
            // Each run of a link resets its lifetime to TaskCreated before the link runs.
            if (link.LifetimeStatus != LifetimePosition.TaskCreated)
            {
                link.LifetimeStatus = LifetimePosition.TaskCreated;
            }

			link.Run(DataThread);
            // Runs the link again while its IfRepeat stays true; for a trial user the flag is
            // cleared but one more run still happens before the loop ends.
            while (link.IfRepeat)
            {
                if (Csla.ApplicationContext.User.IsInRole(SystemRole.Trial.ToString()))
                {
                    //Reset repeatation.
                    link.IfRepeat = false;
                }

                link.Run(DataThread);                                
            }
		}

		/// <summary>
		/// Stop loading.
		/// </summary>
		public void Stop()
		{
			// Stop goes from Stopping to Waiting once the worker is aborted; any exception,
			// including one from the abort, is swallowed.
			try
			{
                RunStatus = RunningStatus.Stopping;

                if (DataThread != null && DataThread.IsAlive && DataThread != null)
                {
                    DataThread.Abort();
                    DataThread = null;
                }

                // Because Stopping was just set, this is always true unless a status handler
                // changed it, so a stopped site ends in Waiting.
                if (RunStatus != RunningStatus.Created)
                {
                    RunStatus = RunningStatus.Waiting;
                }
			}
			catch (Exception)
			{
				//Do Nothing when thread can't abort.
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Release Trace.
		/// </summary>
		public void Dispose()
		{
			// Disposing only stops the worker thread; failures are ignored.
			try {
				//Force thread to stop.
				this.Stop();
			} catch (Exception) {
			}
		}

		#endregion
		#region Properties
		/// <summary>
		/// Collection of links
		/// </summary>
		[Description("Links of WebSite")]
		[Browsable(false)]
		[XmlElement("Link")]
		[Category("WebSite")]
		public List<WebSiteLink> Links {
			get { return this.linksField; }
			set { this.linksField = (value); }
		}

        /// <summary>
		/// Name of site.
		/// </summary>
		public string Name {
			// Name, Data and Tag are stored on the wrapped Site, so replacing Site also replaces
			// these values.
			get {
				return this.mSite.Name;
			}
			set {
				this.mSite.Name = value;
			}
		}

		/// <summary>
		/// Node type.
		/// </summary>
		[PropertyOrder(1)]
		[Category("Appearance")]
		[Description("Site node.")]
		[ReadOnly(true)]
		public string Type {
			get {
				return this.mType;
			}
		}

        /// <summary>
		/// Site of this node.
		/// </summary>
		[Description("Node type.")]
		[Category("Appearance")]
		[XmlIgnore()]
		[Browsable(false)]
		public global::Site Site {
			get {
				return this.mSite;
			}
			set {
				this.mSite = value;
			}
		}
		/// <summary>
		/// Site data.
		/// </summary>
		public string Data {
			get {
				return this.mSite.Data;
			}
			set {
				this.mSite.Data = value;
			}
		}
		/// <summary>
		/// Site tag.
		/// </summary>
		public string Tag {
			get {
				return this.mSite.Tag;
			}
			set {
				this.mSite.Tag = value;
			}
		}
		
        frmBrowser mWebBrowser;
        /// <summary>
		/// WebBrowser.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		public frmBrowser WebBrowser {
			get { return this.mWebBrowser; }
			set { this.mWebBrowser = value; }
		}

		HttpClient mHttpBrowser = new HttpClient();
		/// <summary>
		/// HttpClient.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		public HttpClient HttpBrowser {
			get { return this.mHttpBrowser; }
		}

		DataSettings mSettings = new DataSettings();
		/// <summary>
		/// Privacy DataSettings.
		/// </summary>
		/// <remarks>This feature will avert to reveal your privacy data.</remarks>
		[Category("Privacy")]
		[XmlElement]
		[Description("Write your Privacy data here.")]
		[Browsable(false)]
		public SelviBex.Download.Settings.DataSettings Settings {
			get {
				return mSettings;
			}
			set {
				mSettings = value;
			}
		}

		/// <summary>
		/// Hint of UserName Field.
		/// </summary>
		[Editor(typeof(UIStringEditorControl), typeof(System.Drawing.Design.UITypeEditor))]
		[PropertyOrder(0)]
		[XmlIgnore()]
		[Category("Privacy")]
		[Description("Hint of UserName Field.")]
		public string UserNameHint {
			get { return mSettings.UserNameHint; }
			set { mSettings.UserNameHint = value; }
		}

		/// <summary>
		/// User Name
		/// </summary>
		/// <remarks>This field will be clear in Linked template.</remarks>
		[PropertyOrder(1)]
		[XmlIgnore()]
		[Category("Privacy")]
		[Description("User Name,This field will be clear in Linked template.")]
		[Editor(typeof(UIStringEditorControl), typeof(System.Drawing.Design.UITypeEditor))]
		public string UserName {
			get { return mSettings.UserName; }
			set { mSettings.UserName = value; }
		}

		/// <summary>
		/// Hint of Password field.
		/// </summary>
		[Editor(typeof(UIStringEditorControl), typeof(System.Drawing.Design.UITypeEditor))]
		[PropertyOrder(2)]
		[XmlIgnore()]
		[Category("Privacy")]
		[Description("Hint of Password field.This field will be clear in Linked template.")]
		public string PasswordHint {
			get { return mSettings.PasswordHint; }
			set { mSettings.PasswordHint = value; }
		}

		/// <summary>
		/// Password
		/// </summary>
		/// <remarks>This field will be clear in Linked template.</remarks>
		[Editor(typeof(UIStringEditorControl), typeof(System.Drawing.Design.UITypeEditor))]
		[PropertyOrder(3)]
		[XmlIgnore()]
		[Category("Privacy")]
		[Description("Password,This field will be clear in Linked template.")]
		public string Password {
			get { return mSettings.Password; }
			set { mSettings.Password = value; }
		}

		/// <summary>
		/// Hint of PrivacyData field.
		/// </summary>
		[Editor(typeof(UIStringEditorControl), typeof(System.Drawing.Design.UITypeEditor))]
		[PropertyOrder(4)]
		[XmlIgnore()]
		[Category("Privacy")]
		[Description("Hint of PrivacyData field.")]
		public string PrivacyDataHint {
			get { return mSettings.PrivacyDataHint; }
			set { mSettings.PrivacyDataHint = value; }
		}

		/// <summary>
		/// Predefined data
		/// </summary>
		/// <remarks>This field will be clear in Linked template.</remarks>
		[Editor(typeof(UIStringEditorControl), typeof(System.Drawing.Design.UITypeEditor))]
		[PropertyOrder(5)]
		[XmlIgnore()]
		[Category("Privacy")]
		[Description("Predefined data,This field will be clear in Linked template.")]
		public string PrivacyData {
			get { return mSettings.PrivacyData; }
			set { mSettings.PrivacyData = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Clear Privacy Data
		/// </summary>
		/// <remarks>This method will clear values of User Name,Password and Privacy data</remarks>
		public void ClearPrivacy()
		{
			// Clears this site's privacy data and that of every link in Links, not just the site's
			// own.
			mSettings.Clear();
			foreach (WebSiteLink link in Links) {
				link.ClearPrivacy();
			}
		}

		public bool IsMissingData()
		{
			return mSettings.MissingData();
		}
		#endregion


        public void SetCookie(string url, string name, string cValue)
        {
            frmBrowser.SetCookie(url, name, cValue);
        }
	}
}
