/*
 * Main application window: a docking MDI container that hosts template panels, template editors,
 * web browsers and a single recorder window, and whose menus and toolbar follow the sign-in state.
 * The constructor builds the controls, registers the form in the static Instance and in the shared
 * Core.CoreData store, prepares an identity handle from configuration and clears the application
 * principal. OnLoad starts a background TestWork and then calls Authenticate(true), which signs in
 * through the identity handle and then logs into SelviBexPrincipal with the user name, the
 * processor id and the host name. After a sign-in or sign-out attempt, IdentityChanged enables or
 * disables menu items, opens any pending start file and schedules the reminder dialog. Logging
 * out, from the menu or on close, closes docked content, calls Authenticate(false) and drops
 * cached templates and user settings before the application exits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Csla;
using Microsoft.WindowsLive.Id.Client;
using SelviBex.Browser;
using SelviBex.Download.WebSite;
using SelviBex.Library;
using SelviBex.Library.Security;
using SelviBex.Status;
using SelviBex.User;
using SelviBex.WebSite;
using WeifenLuo.WinFormsUI.Docking;
using System.Threading;
using System.Collections.Generic;
using SelviBex.Download.DynamicCtl;
using System.Configuration;
using SpriteBroweser;
using SelviBex.Services;
using SelviBex.Services.Core;
using System.Management;
using WST;
using ApplicationContext = Csla.ApplicationContext;

namespace SelviBex
{
    /// <summary>
    /// The form keeps its sign-in state in the static currentUserName and defaultUserName, in the
    /// oIDMgr and oID fields, and in Csla's ApplicationContext.User, which every enable and
    /// visibility decision reads back.
    /// </summary>
    public class MDIParent : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmMTemplate;
        private System.Windows.Forms.ToolStripMenuItem tsmView;
        private System.Windows.Forms.ToolStripMenuItem toolBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmHelp;
        private System.Windows.Forms.ToolTip toolTip;
        private DockPanel dockPanel;
        private SelviBexStatusStrip statusMain;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tsmTemplateEditor;
        private ToolStripMenuItem tsmLogIn;
        private ToolStripMenuItem tsmLogOut;
        private ToolStripMenuItem tsmTools;
        private ToolStripMenuItem tsmRewards;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem tsmBrowser;
        private ToolStripMenuItem tsmScheduleTemplate;
        private ToolStripMenuItem tsmSharedTemplate;
        private ToolStripButton tsbTemplate;
        private ToolStripButton tsbTemplateEditor;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbWebBrowser;
        private ToolStrip toolStrip;
        private ToolStripButton tsbContactTemplate;
        private ToolStripButton tsbBuy;
        private ToolStripMenuItem tsmSettings;
        private ToolStripButton tsbRewards;
        private ToolStripMenuItem tsmBuy;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton tsbSettings;
        private ToolStripButton tsmViewHttp;
        private ToolStripMenuItem tsmRecord;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsmValidation;
        /// <summary>
        /// Written only by Panel_VisibleChanged: it is set when an editor becomes visible and set
        /// to null when an editor hides.
        /// </summary>
        private WebSiteEditor mActiveEditor;
        /// <summary>
        /// Set on the first OnClosing call so that the second closing pass raised by
        /// Application.Exit returns at once.
        /// </summary>
        private bool mExiting;
        /// <summary>
        /// Assigned in the constructor, so Instance returns the most recently constructed main
        /// form, or null before one is built.
        /// </summary>
        static MDIParent _main = null;

        /// <summary>
        /// Created in InitLiveIDMgr and used there and in TrySilentSignIn to create oID. It stays
        /// null if CreateInstance threw.
        /// </summary>
        IdentityManager oIDMgr;

        #region For System.Configuration
        /// <summary>
        /// Opened by the field initializer before the constructor body runs. TrySilentSignIn uses
        /// it to remove an invalid defaultUserName from the exe config file.
        /// </summary>
        System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        #endregion

        /// <summary>
        /// The instance of MDIParent.
        /// </summary>
        internal static MDIParent Instance
        {
            get { return _main; }
        }


        /// <summary>
        /// The username to be used when trying silent authentication.
        /// </summary>
        public static string currentUserName = "";
        /// <summary>
        /// Filled from appSettings["defaultUserName"] in InitLiveIDMgr. A non-empty value selects
        /// the silent sign-in path.
        /// </summary>
        public static string defaultUserName = "";
        public static string tempDefaultUserName = "";
        /// <summary>
        /// The identity handle used by Authenticate and ForceLogOut. It is assigned in
        /// InitLiveIDMgr or TrySilentSignIn, and it is not replaced by logout, which only closes
        /// its handle.
        /// </summary>
        Identity oID;

        /// <summary>
        /// Builds the menu strip, toolbar, dock panel and status strip. Several menu items and
        /// toolbar buttons share one handler, for example Recorder in both places runs
        /// tsmViewHttp_Click. Both Buy Now entries start hidden until SetToolStripStatus sets their
        /// visibility on login.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIParent));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.tsmMTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLogIn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLogOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmScheduleTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSharedTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTemplateEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBuy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRewards = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmBrowser = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmValidation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbTemplate = new System.Windows.Forms.ToolStripButton();
            this.tsbContactTemplate = new System.Windows.Forms.ToolStripButton();
            this.tsbTemplateEditor = new System.Windows.Forms.ToolStripButton();
            this.tsbWebBrowser = new System.Windows.Forms.ToolStripButton();
            this.tsmViewHttp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSettings = new System.Windows.Forms.ToolStripButton();
            this.tsbBuy = new System.Windows.Forms.ToolStripButton();
            this.tsbRewards = new System.Windows.Forms.ToolStripButton();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.statusMain = new SelviBexStatusStrip(this.components);
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Font = new System.Drawing.Font("Tahoma", 8F);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmMTemplate,
            this.tsmView,
            this.tsmTools,
            this.tsmHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(657, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "MenuStrip";
            // 
            // tsmMTemplate
            // 
            this.tsmMTemplate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmLogIn,
            this.tsmLogOut,
            this.toolStripSeparator4,
            this.tsmScheduleTemplate,
            this.tsmSharedTemplate,
            this.tsmTemplateEditor});
            this.tsmMTemplate.Image = global::SelviBex.Properties.Resources.user1_monitor;
            this.tsmMTemplate.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.tsmMTemplate.Name = "tsmMTemplate";
            this.tsmMTemplate.Size = new System.Drawing.Size(57, 20);
            this.tsmMTemplate.Text = "Main";
            // 
            // tsmLogIn
            // 
            this.tsmLogIn.Image = global::SelviBex.Properties.Resources.user1_back;
            this.tsmLogIn.Name = "tsmLogIn";
            this.tsmLogIn.Size = new System.Drawing.Size(149, 22);
            this.tsmLogIn.Text = "Log In";
            this.tsmLogIn.Click += new System.EventHandler(this.tsmLogIn_Click);
            // 
            // tsmLogOut
            // 
            this.tsmLogOut.Image = global::SelviBex.Properties.Resources.user1_into;
            this.tsmLogOut.Name = "tsmLogOut";
            this.tsmLogOut.Size = new System.Drawing.Size(149, 22);
            this.tsmLogOut.Text = "Log Out";
            this.tsmLogOut.Click += new System.EventHandler(this.tsmLogOut_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(146, 6);
            // 
            // tsmScheduleTemplate
            // 
            this.tsmScheduleTemplate.Image = global::SelviBex.Properties.Resources.form_green;
            this.tsmScheduleTemplate.Name = "tsmScheduleTemplate";
            this.tsmScheduleTemplate.Size = new System.Drawing.Size(149, 22);
            this.tsmScheduleTemplate.Text = "My Template";
            this.tsmScheduleTemplate.Click += new System.EventHandler(this.tsmScheduleTemplate_Click);
            // 
            // tsmSharedTemplate
            // 
            this.tsmSharedTemplate.Image = global::SelviBex.Properties.Resources.form_yellow;
            this.tsmSharedTemplate.Name = "tsmSharedTemplate";
            this.tsmSharedTemplate.ShowShortcutKeys = false;
            this.tsmSharedTemplate.Size = new System.Drawing.Size(149, 22);
            this.tsmSharedTemplate.Text = "Others\' Template";
            this.tsmSharedTemplate.Click += new System.EventHandler(this.tsmSharedTemplate_Click);
            // 
            // tsmTemplateEditor
            // 
            this.tsmTemplateEditor.Image = global::SelviBex.Properties.Resources.row_edit;
            this.tsmTemplateEditor.Name = "tsmTemplateEditor";
            this.tsmTemplateEditor.Size = new System.Drawing.Size(149, 22);
            this.tsmTemplateEditor.Text = "Template Editor";
            this.tsmTemplateEditor.Click += new System.EventHandler(this.tsmTemplateEditor_Click);
            // 
            // tsmView
            // 
            this.tsmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarToolStripMenuItem,
            this.statusBarToolStripMenuItem});
            this.tsmView.Image = global::SelviBex.Properties.Resources.star_yellow_view;
            this.tsmView.Name = "tsmView";
            this.tsmView.Size = new System.Drawing.Size(57, 20);
            this.tsmView.Text = "&View";
            // 
            // toolBarToolStripMenuItem
            // 
            this.toolBarToolStripMenuItem.Checked = true;
            this.toolBarToolStripMenuItem.CheckOnClick = true;
            this.toolBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolBarToolStripMenuItem.Name = "toolBarToolStripMenuItem";
            this.toolBarToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.toolBarToolStripMenuItem.Text = "&Toolbar";
            this.toolBarToolStripMenuItem.Click += new System.EventHandler(this.ToolBarToolStripMenuItem_Click);
            // 
            // statusBarToolStripMenuItem
            // 
            this.statusBarToolStripMenuItem.Checked = true;
            this.statusBarToolStripMenuItem.CheckOnClick = true;
            this.statusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            this.statusBarToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.statusBarToolStripMenuItem.Text = "&Status Bar";
            this.statusBarToolStripMenuItem.Click += new System.EventHandler(this.StatusBarToolStripMenuItem_Click);
            // 
            // tsmTools
            // 
            this.tsmTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmBuy,
            this.tsmRewards,
            this.tsmSettings,
            this.toolStripSeparator6,
            this.tsmBrowser,
            this.tsmRecord,
            this.toolStripSeparator3,
            this.tsmValidation});
            this.tsmTools.Image = global::SelviBex.Properties.Resources.signpost_edit;
            this.tsmTools.Name = "tsmTools";
            this.tsmTools.Size = new System.Drawing.Size(60, 20);
            this.tsmTools.Text = "Tools";
            // 
            // tsmBuy
            // 
            this.tsmBuy.Image = global::SelviBex.Properties.Resources.magic_wand;
            this.tsmBuy.Name = "tsmBuy";
            this.tsmBuy.Size = new System.Drawing.Size(152, 22);
            this.tsmBuy.Text = "Buy Now";
            this.tsmBuy.ToolTipText = "Buy Now";
            this.tsmBuy.Visible = false;
            this.tsmBuy.Click += new System.EventHandler(this.tsmBuy_Click);
            // 
            // tsmRewards
            // 
            this.tsmRewards.Image = global::SelviBex.Properties.Resources.currency_dollar;
            this.tsmRewards.Name = "tsmRewards";
            this.tsmRewards.Size = new System.Drawing.Size(152, 22);
            this.tsmRewards.Text = "Rewards";
            this.tsmRewards.Click += new System.EventHandler(this.tsmRewards_Click);
            // 
            // tsmSettings
            // 
            this.tsmSettings.Image = global::SelviBex.Properties.Resources.application_enterprise_edit;
            this.tsmSettings.Name = "tsmSettings";
            this.tsmSettings.Size = new System.Drawing.Size(152, 22);
            this.tsmSettings.Text = "Settings";
            this.tsmSettings.Click += new System.EventHandler(this.tsmSettings_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(149, 6);
            // 
            // tsmBrowser
            // 
            this.tsmBrowser.Image = global::SelviBex.Properties.Resources.The_Internet;
            this.tsmBrowser.Name = "tsmBrowser";
            this.tsmBrowser.Size = new System.Drawing.Size(152, 22);
            this.tsmBrowser.Text = "Web Browser";
            this.tsmBrowser.Click += new System.EventHandler(this.tsmBrowser_Click);
            // 
            // tsmRecord
            // 
            this.tsmRecord.Image = global::SelviBex.Properties.Resources.cd_run;
            this.tsmRecord.Name = "tsmRecord";
            this.tsmRecord.Size = new System.Drawing.Size(152, 22);
            this.tsmRecord.Text = "Recorder";
            this.tsmRecord.Click += new System.EventHandler(this.tsmViewHttp_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            // 
            // tsmValidation
            // 
            this.tsmValidation.Image = global::SelviBex.Properties.Resources.ticket_green;
            this.tsmValidation.Name = "tsmValidation";
            this.tsmValidation.Size = new System.Drawing.Size(152, 22);
            this.tsmValidation.Text = "Validate Code";
            this.tsmValidation.Click += new System.EventHandler(this.tsbValidateCode_Click);
            // 
            // tsmHelp
            // 
            this.tsmHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAbout});
            this.tsmHelp.Image = global::SelviBex.Properties.Resources.Help;
            this.tsmHelp.Name = "tsmHelp";
            this.tsmHelp.Size = new System.Drawing.Size(56, 20);
            this.tsmHelp.Text = "&Help";
            // 
            // tsmAbout
            // 
            this.tsmAbout.Image = global::SelviBex.Properties.Resources.history_edit;
            this.tsmAbout.Name = "tsmAbout";
            this.tsmAbout.Size = new System.Drawing.Size(118, 22);
            this.tsmAbout.Text = "&About ...";
            this.tsmAbout.Click += new System.EventHandler(this.tsmAbout_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStrip
            // 
            this.toolStrip.Font = new System.Drawing.Font("Tahoma", 8F);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTemplate,
            this.tsbContactTemplate,
            this.tsbTemplateEditor,
            this.toolStripSeparator1,
            this.tsbWebBrowser,
            this.tsmViewHttp,
            this.toolStripSeparator5,
            this.tsbSettings,
            this.tsbBuy,
            this.tsbRewards});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(657, 25);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "ToolStrip";
            // 
            // tsbTemplate
            // 
            this.tsbTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTemplate.Image = global::SelviBex.Properties.Resources.form_green;
            this.tsbTemplate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTemplate.Name = "tsbTemplate";
            this.tsbTemplate.Size = new System.Drawing.Size(23, 22);
            this.tsbTemplate.Text = "My Template";
            this.tsbTemplate.Click += new System.EventHandler(this.tsmScheduleTemplate_Click);
            // 
            // tsbContactTemplate
            // 
            this.tsbContactTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbContactTemplate.Image = global::SelviBex.Properties.Resources.form_yellow;
            this.tsbContactTemplate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbContactTemplate.Name = "tsbContactTemplate";
            this.tsbContactTemplate.Size = new System.Drawing.Size(23, 22);
            this.tsbContactTemplate.Text = "Others\' Template";
            this.tsbContactTemplate.Click += new System.EventHandler(this.tsmSharedTemplate_Click);
            // 
            // tsbTemplateEditor
            // 
            this.tsbTemplateEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTemplateEditor.Image = global::SelviBex.Properties.Resources.row_edit;
            this.tsbTemplateEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTemplateEditor.Name = "tsbTemplateEditor";
            this.tsbTemplateEditor.Size = new System.Drawing.Size(23, 22);
            this.tsbTemplateEditor.Text = "Template Editor";
            this.tsbTemplateEditor.Click += new System.EventHandler(this.tsmTemplateEditor_Click);
            // 
            // tsbWebBrowser
            // 
            this.tsbWebBrowser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbWebBrowser.Image = global::SelviBex.Properties.Resources.The_Internet;
            this.tsbWebBrowser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbWebBrowser.Name = "tsbWebBrowser";
            this.tsbWebBrowser.Size = new System.Drawing.Size(23, 22);
            this.tsbWebBrowser.Text = "Web Browser";
            this.tsbWebBrowser.Click += new System.EventHandler(this.tsmBrowser_Click);
            // 
            // tsmViewHttp
            // 
            this.tsmViewHttp.Image = global::SelviBex.Properties.Resources.cd_run;
            this.tsmViewHttp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmViewHttp.Name = "tsmViewHttp";
            this.tsmViewHttp.Size = new System.Drawing.Size(71, 22);
            this.tsmViewHttp.Text = "Recorder";
            this.tsmViewHttp.Click += new System.EventHandler(this.tsmViewHttp_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbSettings
            // 
            this.tsbSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSettings.Image = global::SelviBex.Properties.Resources.application_enterprise_edit;
            this.tsbSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSettings.Name = "tsbSettings";
            this.tsbSettings.Size = new System.Drawing.Size(23, 22);
            this.tsbSettings.Text = "Settings";
            this.tsbSettings.Click += new System.EventHandler(this.tsmSettings_Click);
            // 
            // tsbBuy
            // 
            this.tsbBuy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbBuy.Image = global::SelviBex.Properties.Resources.magic_wand;
            this.tsbBuy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBuy.Name = "tsbBuy";
            this.tsbBuy.Size = new System.Drawing.Size(23, 22);
            this.tsbBuy.Text = "Buy Now";
            this.tsbBuy.Click += new System.EventHandler(this.tsmBuy_Click);
            // 
            // tsbRewards
            // 
            this.tsbRewards.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRewards.Image = global::SelviBex.Properties.Resources.currency_dollar;
            this.tsbRewards.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRewards.Name = "tsbRewards";
            this.tsbRewards.Size = new System.Drawing.Size(23, 22);
            this.tsbRewards.Text = "Rewards";
            this.tsbRewards.Click += new System.EventHandler(this.tsmRewards_Click);
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBottomPortion = 0.45D;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dockPanel.Location = new System.Drawing.Point(0, 49);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.ShowDocumentIcon = true;
            this.dockPanel.Size = new System.Drawing.Size(657, 315);
            this.dockPanel.TabIndex = 7;
            // 
            // statusMain
            // 
            this.statusMain.Font = new System.Drawing.Font("Tahoma", 8F);
            this.statusMain.IsBusy = false;
            this.statusMain.Location = new System.Drawing.Point(0, 364);
            this.statusMain.Name = "statusMain";
            this.statusMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusMain.Size = new System.Drawing.Size(657, 22);
            this.statusMain.TabIndex = 10;
            this.statusMain.Text = "Status";
            // 
            // MDIParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(657, 386);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.statusMain);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MDIParent";
            this.Text = "SelviBex";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The order matters. The form registers itself in _main and in Core.CoreData before the
        /// identity manager starts. The principal is cleared so that the app always starts signed
        /// out until OnLoad calls Authenticate(true).
        /// </summary>
        public MDIParent()
        {
            InitializeComponent();

            WebSiteData.InitlizeAsyncObject();
            _main = this;

            // Registering under MainUI lets other code reach this form through Core.CoreData as
            // well as through Instance.
            Core.CoreData[CoreDataType.MainUI] = this;

            // Any WLLogOnException from the identity manager is shown as a message box here,
            // during construction and before the form is visible.
            InitLiveIDMgr();

            SelviBexPrincipal.Logout();
        }

        /// <summary>
        /// Each call creates a separate editor. Hooking VisibleChanged is what later merges the
        /// editor's tsTemplate into the main toolbar.
        /// </summary>
        private WebSiteEditor NewWebSiteEditor()
        {
            WebSiteEditor editor = new WebSiteEditor();
            editor.Parent = this;
            editor.VisibleChanged += new EventHandler(this.Panel_VisibleChanged);
            return editor;
        }

        /// <summary>
        /// Opens a local template file passed at startup only for authenticated users with the
        /// local-template role. The pending path is cleared in every case, so it is tried at most
        /// once.
        /// </summary>
        private void OpenStartFile()
        {
            // The dock panel is stored again on every identity change, so it is in Core.CoreData
            // from the first call of IdentityChanged onward.
            Core.CoreData[CoreDataType.DockPanel] = dockPanel;
            if (ApplicationContext.User.Identity.IsAuthenticated 
                && ApplicationContext.User.IsInRole(SystemRole.Local.ToString())
                && !string.IsNullOrEmpty(Core.CoreData[CoreDataType.LocalFileToOpen] as string))
            {
                OpenTemplate(Template.CreateLocalTemplate(Core.CoreData[CoreDataType.LocalFileToOpen] as string));
            }
            Core.CoreData[CoreDataType.LocalFileToOpen] = string.Empty;
        }

        public void OpenTemplate(Template tp)
        {
            // The panel receives the template, this form as owner, and whether WebSiteUtility
            // allows the template to run inside it.
            WebSitePanel panel = new WebSitePanel(tp, this, WebSiteUtility.CanRunInPanel(tp));
            // The handler is attached before Show, so the first visibility change already merges
            // the panel's toolbar.
            panel.VisibleChanged += new EventHandler(this.Panel_VisibleChanged);
            panel.Show();
        }

        /// <summary>
        /// Merges the toolbar of the visible editor or panel into the main toolStrip and reverts
        /// the merge when it hides. Only editors update mActiveEditor.
        /// </summary>
        private void Panel_VisibleChanged(object sender, EventArgs e)
        {
            if (sender is WebSiteEditor)
            {
                WebSiteEditor editor = sender as WebSiteEditor;
                if (editor.Visible)
                {
                    // Merge adds the editor's tsTemplate items into the main toolStrip.
                    // RevertMerge on hide takes them out again, so the two calls must stay paired
                    // on the same strips.
                    ToolStripManager.Merge(editor.tsTemplate, toolStrip);
                    mActiveEditor = editor;
                }
                else
                {
                    ToolStripManager.RevertMerge(toolStrip, editor.tsTemplate);
                    mActiveEditor = null;
                }
            }
            else if (sender is WebSitePanel)
            {
                WebSitePanel panel = sender as WebSitePanel;
                if (panel.Visible)
                {
                    // Panels merge and revert the same way editors do, but they leave
                    // mActiveEditor untouched.
                    ToolStripManager.Merge(panel.tsTemplate, toolStrip);
                }
                else
                {
                    ToolStripManager.RevertMerge(toolStrip, panel.tsTemplate);
                }
            }
        }

        void Application_Idle(object sender, EventArgs e)
        {
            // The handler unsubscribes before showing anything, because the modal dialog in
            // LoadReminder runs its own message loop, which raises Idle again and would otherwise
            // re-enter this handler.
            Application.Idle -= Application_Idle;
            LoadReminder();
        }

        void LoadReminder()
        {
            // The message form opens modally only when the current user's settings carry a
            // non-empty SysMsg.
            if (!string.IsNullOrEmpty(frmSettings.User.SysMsg))
            {
                frmMessage form = new frmMessage();
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Logs out before the application exits. The short sleep gives the logout a moment to
        /// finish before Application.Exit, and every error is swallowed so that closing cannot be
        /// blocked. Application.Exit raises the closing events of every open form again, this one
        /// included (Mono's does not guard against that), so the second call returns at once.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // e.Cancel is never set in this override, so a close request always goes ahead.
            if (mExiting)
                return;
            mExiting = true;
            try
            {
                LogOut();
            }
            catch
            {
            }
            finally
            {
                try
                {
                    System.Threading.Thread.Sleep(200);
                    Application.Exit();
                }
                catch
                {
                }
            }
        }

 
        private void ExitToolsStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ToolBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick toggles Checked before Click is raised, so Visible follows the new
            // check state. For example, unticking Toolbar hides toolStrip.
            this.toolStrip.Visible = toolBarToolStripMenuItem.Checked;
        }

        private void StatusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The status strip follows the same pattern as the toolbar toggle above.
            this.statusMain.Visible = statusBarToolStripMenuItem.Checked;
        }

        private void CascadeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        private void TileVerticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void TileHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void ArrangeIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.ArrangeIcons);
        }

        private IDockContent GetContentFromPersistString(string persistString)
        {
            return null;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The start-up tasks run in the background while the user signs in.
            tsmTestWork_Click(this, e);
            // Authenticate runs before base.OnLoad raises the Load event, so sign-in dialogs and
            // menu enable states are settled before any Load handler runs.
            Authenticate(true);

          
            base.OnLoad(e);
        }

        /// <summary>
        /// The reminder hook is attached on login and detached on logout. The handler removes
        /// itself after its first run, so the reminder shows once per login.
        /// </summary>
        private void IdentityChanged()
        {
            if (ApplicationContext.User.Identity.IsAuthenticated)
            {
                // The Idle handler fires once after the current message queue drains, which shows
                // the reminder after the login dialogs have closed.
                Application.Idle += new EventHandler(Application_Idle);
            }
            else
            {
                Application.Idle -= Application_Idle;
            }
            try
            {
                // On a logout this call opens nothing, because the user is not authenticated, but
                // it still clears any pending start file path.
                OpenStartFile();
                SetToolStripStatus(ApplicationContext.User.Identity.IsAuthenticated);
            }
            catch (Exception ex)
            {
                // Errors from opening the start file or updating the toolbar are shown with their
                // full text and are not rethrown, so the identity change still completes.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // Runs in finally, so trial users get the welcome dialog even if refreshing the
                // toolbar throws.
                if (ApplicationContext.User.Identity.IsAuthenticated && ApplicationContext.User.IsInRole(SystemRole.Trial.ToString()))
                {
                    frmInformation frmInfo = new frmInformation()
                    {
                        Information = "Welcome to SelviBex!" + Environment.NewLine
                        + "You are trial user now!" + Environment.NewLine
                        + "Become formal user by clicking Menu:Tool->Buy Now. Thanks!"
                    };
                    frmInfo.ShowDialog();
                }
            }
        }

        private void tsmAbout_Click(object sender, EventArgs e)
        {
            frmAbout frmAbout = new frmAbout();
            frmAbout.ShowDialog();
        }

        private void tsmTemplateEditor_Click(object sender, EventArgs e)
		{
            // A null template with newIfNull true is the only call here that lets the editor start
            // without an existing template.
            ShowTemplateEditor(null, true);
        }

        #region Show Template Editor
        public void ShowWebSiteEditor(Template t)
        {
            // Any edit type other than None, whatever its level, opens the editor. Passing
            // newIfNull false keeps the editor from starting a new template for an existing one.
            if (WebSiteUtility.CanEditContent(t) != WebSiteUtility.EditType.None)
            {
                ShowTemplateEditor(t, false);
            }
            else
            {
                MessageBox.Show("You can NOT Edit this template!");
            }
        }

        private void ShowTemplateEditor(Template t, bool newIfNull)
        {
            // Editors are not reused, so each edit request opens another WebSiteEditor window.
            WebSiteEditor webEditor = NewWebSiteEditor();

            webEditor.Show(t,newIfNull);
        }
        #endregion

        /// <summary>
        /// Log In is enabled only when signed out, and every other item only when signed in. The
        /// Web Browser items stay enabled at all times.
        /// </summary>
        private void SetToolStripStatus(bool bStatus)
        {
            // Example for a signed-out call with bStatus false: Log In is enabled; Log Out, My
            // Template, Others' Template and Template Editor are disabled; all View and Tools
            // items except Web Browser are disabled; and every toolbar button except the browser
            // button is disabled.
            foreach (ToolStripItem tsi in this.tsmMTemplate.DropDownItems)
            {
                if (tsi.Equals(this.tsmLogIn))
                    tsi.Enabled = !bStatus;
                else
                    tsi.Enabled = bStatus;
            }
            foreach(ToolStripItem tsi in this.tsmView.DropDownItems)
            {
                // The Toolbar and Status Bar toggles are disabled while signed out, so their check
                // state cannot change until the next login.
                tsi.Enabled = bStatus;
            }
            foreach(ToolStripItem tsi in this.tsmTools.DropDownItems)
            {
                // This loop also reaches separators and hidden items such as Buy Now, and sets
                // their Enabled flags too.
                if (!tsi.Equals(this.tsmBrowser))
                {
                    tsi.Enabled = bStatus;
                }
            }
            foreach (ToolStripItem tsi in this.toolStrip.Items)
            {
                if (!tsi.Equals(this.tsbWebBrowser))
                    tsi.Enabled = bStatus;
            }
            // Visibility is updated only on login. Trial users see Buy and hide Rewards and
            // Settings, and shared templates show only for the Server role. After logout,
            // visibility stays as the last login left it.
            if (bStatus)
            {
                // Example: a user in the Trial role but not the Server role sees Buy Now, and does
                // not see Rewards, Settings or either shared-template entry.
                this.tsmBuy.Visible = ApplicationContext.User.IsInRole(SystemRole.Trial.ToString());
                this.tsbBuy.Visible = ApplicationContext.User.IsInRole(SystemRole.Trial.ToString());
                this.tsmRewards.Visible = !ApplicationContext.User.IsInRole(SystemRole.Trial.ToString());
                this.tsbRewards.Visible = !ApplicationContext.User.IsInRole(SystemRole.Trial.ToString());
                this.tsbSettings.Visible = !ApplicationContext.User.IsInRole(SystemRole.Trial.ToString());
                this.tsmSettings.Visible = !ApplicationContext.User.IsInRole(SystemRole.Trial.ToString());
                this.tsmSharedTemplate.Visible = ApplicationContext.User.IsInRole(SystemRole.Server.ToString());
                this.tsbContactTemplate.Visible = ApplicationContext.User.IsInRole(SystemRole.Server.ToString());

            }
        }

        /// <summary>
        /// Exceptions during disposal are swallowed so that shutdown carries on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }
 
        #region frmX
        private void frmX_ViewSharedTemplate()
        {
            frmOthersTemplate.Instance.Show();
        }
        #endregion

        /// <summary>
        /// Each click opens a new user browser whose traffic is forwarded to the recorder. The
        /// returned browser is not kept.
        /// </summary>
        private void tsmBrowser_Click(object sender, EventArgs e)
        {
            NewBrowser();
        }

        /// <summary>
        /// Requests are forwarded only while the recorder window exists and is visible.
        /// </summary>
        void browser_SendTRequest(Request tRequest)
        {
            if (frmHttpMessage.Instances != null && frmHttpMessage.Instances.Visible)
            {
                frmHttpMessage.Instances.AddRequest(tRequest);
            }
        }

        void browser_SendTResponse(Response tResponse)
        {
            // Responses follow the same rule as requests: they are dropped while the recorder is
            // closed or hidden.
            if (frmHttpMessage.Instances != null && frmHttpMessage.Instances.Visible)
            {
                frmHttpMessage.Instances.AddResponse(tResponse);
            }
        }

        private void tsmLogIn_Click(object sender, EventArgs e)
        {
            LogIn();
        }

        /// <summary>
        /// Returns the ProcessorId of the first Win32_Processor instance, or an empty string if WMI
        /// returns none.
        /// </summary>
        private string GetCupId()
        {
            string strId = "";
            using (ManagementClass mc = new ManagementClass("Win32_Processor"))
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                foreach (ManagementObject mo in moc)
                {
                    // Only the first processor object is read and disposed; the break stops the
                    // loop, so any further processors are never read.
                    using (mo)
                    {
                        strId = mo.Properties["ProcessorId"].Value.ToString();
                    }
                    break;
                }
            }
            return strId;
        }

        /// <summary>
        /// Signs in only when bLogIn is true and the application principal is not yet authenticated; any other
        /// call, including bLogIn false, runs ForceLogOut(false). IdentityChanged always runs
        /// afterwards so menus and reminders follow the final principal.
        /// </summary>
        public void Authenticate(bool bLogIn)
        {
            if (bLogIn && !ApplicationContext.User.Identity.IsAuthenticated)
            {
                try
                {
                    // If the identity handle does not authenticate, the else branch below only
                    // clears the principal, and currentUserName keeps its earlier value.
                    if (oID.Authenticate())
                    {
                        // Recording the name before the application login lets a later LogOut pass
                        // it to the server-side logout in ForceLogOut(false).
                        currentUserName = oID.UserName;
                        // Clears any earlier principal before the new login, so a failed Login
                        // below leaves the user unauthenticated rather than holding the previous
                        // account.
                        SelviBexPrincipal.Logout();
                        Exception loginError = null;
                        try
                        {
                            // A login that throws is kept to be told below; the outcome is read
                            // back from ApplicationContext.User on the next lines.
                            SelviBexPrincipal.Login(oID.UserName, "{00000000-0000-0000-0000-000000000000}", GetCupId(), Dns.GetHostName());
                        }
                        catch (Exception ex)
                        {
                            loginError = ex;
                        }
                        // id is only dereferenced when authentication failed; this relies on the
                        // principal still carrying a SelviBexIdentity with Locked and
                        // ComputerName set after a refused login.
                        SelviBexIdentity id = ApplicationContext.User.Identity as SelviBexIdentity;
                        // Example: if Login threw and the principal stayed unauthenticated, and
                        // id.Locked is false, the dialog shows the exception message. If nothing
                        // threw and the account is not locked, the outdated-client text is shown
                        // instead.
                        if (!ApplicationContext.User.Identity.IsAuthenticated)
                        {
                            frmInformation frmInfo = new frmInformation();
                            // A refused login that is not a lock and did not throw is reported
                            // as an outdated client.
                            if (id.Locked)
                            {
                                frmInfo.Information = "Your account has been locked on another computer(" + id.ComputerName + ")" + Environment.NewLine
              + "The reason perhaps: " + Environment.NewLine
              + "1)Someone is using your account on " + id.ComputerName + ";" + Environment.NewLine
              + "2) You did NOT exit normally on computer:" + id.ComputerName + ";" + Environment.NewLine
              + "For reason 1) I am sorry,the account can only used by yourself." + Environment.NewLine
              + "For reason 2) After 1.5 hours your account will be automatically unlock.";
                            }
                            else if (loginError != null)
                            {
                                frmInfo.Information = "Log in failed: " + loginError.Message;
                            }
                            else
                            {
                                frmInfo.Information = "Your local client version is out of date," + Environment.NewLine
                                     + " please go to " + " http://downloads.example/Download.aspx" + " to download and install the newest version!";
                                                        
                            }
                            frmInfo.ShowDialog();
                            // Forced logout closes the identity handle and clears the principal
                            // without passing a user name.
                            ForceLogOut(true);
                        }
                    }
                    else
                    {
                        // The identity handle is kept open here, so a later Log In calls
                        // Authenticate on the same oID again.
                        SelviBexPrincipal.Logout();
                    }
                }
                catch (WLLogOnException e)
                {
                    // When the exception carries a FlowUrl the user is sent there and the identity
                    // handle is kept; without one the session is torn down.
                    if (e.FlowUrl != null)
                    {
                        MessageBox.Show(e.ErrorString + "Please go to " + e.FlowUrl.AbsoluteUri + "to correct the condition that caused the error");

                    }
                    else
                    {
                        MessageBox.Show(e.ErrorString);
                        ForceLogOut(true);
                    }
                }
            }
            else
            {
                // Log In is disabled while signed in, so the menu does not reach this branch with
                // bLogIn true. Only the logout path and an already-authenticated call end here.
                ForceLogOut(false);
            }
            // IdentityChanged reads ApplicationContext.User itself, so it reacts to whatever
            // principal the branches above left in place.
            IdentityChanged();
        }

        /// <summary>
        /// The identity handle is always closed first. With bForce false the server-side logout for
        /// currentUserName is tried, falling back to a plain local logout if it throws.
        /// currentUserName is always cleared at the end.
        /// </summary>
        private void ForceLogOut(bool bForce)
        {
            try
            {
                // Only WLLogOnException is caught here. Any other exception still runs the finally
                // block and then leaves the method.
                oID.CloseIdentityHandle();
            }
            catch (WLLogOnException e)
            {
                if (e.FlowUrl != null)
                {
                    MessageBox.Show(e.ErrorString + "Please go to " + e.FlowUrl.AbsoluteUri + "to correct the condition that caused the error");
                }
                else
                    MessageBox.Show(e.ErrorString);
            }
            finally
            {
                if (bForce)
                {
                    SelviBexPrincipal.Logout();
                }
                else
                {
                    try
                    {
                        // The server-side logout receives currentUserName. If that name is already
                        // empty, it is passed as it is.
                        SelviBexPrincipal.Logout(currentUserName);
                    }
                    catch
                    {
                        SelviBexPrincipal.Logout();
                    }
                }
                // Clearing the name in finally means a second ForceLogOut(false) does not send the
                // same user name again.
                currentUserName = "";
            }
        }

        private void tsmLogOut_Click(object sender, EventArgs e)
        {
            LogOut();
        }

        private void LogIn()
        {
            Authenticate(true);
        }

        /// <summary>
        /// Order matters: docked windows are closed before the principal changes, and cached
        /// templates and user settings are dropped only after logout. Any failure is swallowed so
        /// that closing the form still goes ahead.
        /// </summary>
        private void LogOut()
        {
            try
            {
                ISelviBexDockContent.CloseAllInstance();
                Authenticate(false);
                // The cached template list and user settings are dropped after the principal has
                // changed, so the next user does not see this user's data.
                TemplateList.Clear();
                frmSettings.User = null;
            }
            catch(Exception)
            {}
        }

        private void tsmTestWork_Click(object sender, EventArgs e)
        {
            TestWork work = new TestWork();
            // RunWorkerAsync returns at once. No completion handler is attached here, so this form
            // never sees the work's result or errors.
            work.RunWorkerAsync();
        }

        private void tsmScheduleTemplate_Click(object sender, EventArgs e)
        {
            // Show(this) makes the shared template window owned by the main form, so it stays
            // above the main form and closes with it.
            frmMyTemplate.Instance.Show(this);
        }

        private void tsmBuy_Click(object sender, EventArgs e)
        {
            frmBuy frmBuy = new frmBuy();
            // The purchase dialog is modal and blocks the main window until it closes.
            frmBuy.ShowDialog();
        }

        private void tsmRewards_Click(object sender, EventArgs e)
        {
            frmRewards frmRewards = new frmRewards();
            // Like Buy Now, the rewards dialog is modal and a new instance is created on each
            // click.
            frmRewards.ShowDialog();

        }


        /// <summary>
        /// Creates the identity manager, then builds oID either from the configured default user,
        /// attempting a silent sign-in, or as an empty identity. If CreateInstance throws, oIDMgr
        /// stays null and the later CreateIdentity calls will fail.
        /// </summary>
        public void InitLiveIDMgr()
        {
            try
            {
                oIDMgr = IdentityManager.CreateInstance("SelviBex;admin@vendor.example;Example Software", "SelviBex");
            }
            catch (WLLogOnException e)
            {
                if (e.FlowUrl != null)
                {
                    MessageBox.Show(e.ErrorString + "Please go to " + e.FlowUrl.AbsoluteUri + "to correct the condition that caused the error");

                }
                else
                {
                    MessageBox.Show(e.ErrorString);
                }
            }
            // A missing or empty defaultUserName setting leads to an interactive identity instead
            // of a silent sign-in.
            defaultUserName = ConfigurationManager.AppSettings["defaultUserName"];
            // Example: with defaultUserName set to a name, TrySilentSignIn builds oID for that
            // name. With the key absent, AppSettings returns null and an identity without a user
            // is created.
            if (!string.IsNullOrEmpty(defaultUserName))
            {
                TrySilentSignIn();
            }
            else
            {
                try
                {
                    // If this throws, oID stays null and the exception is only shown, so the form
                    // still finishes constructing.
                    oID = oIDMgr.CreateIdentity();
                }
                catch (WLLogOnException e)
                {
                    if (e.FlowUrl != null)
                    {
                        MessageBox.Show(e.ErrorString + "Please go to " + e.FlowUrl.AbsoluteUri + "to correct the condition that caused the error");

                    }
                    else
                    {
                        MessageBox.Show(e.ErrorString);
                    }
                }
            }
        }

        /// <summary>
        /// Silent sign-in needs stored name-and-password credentials for defaultUserName. On
        /// success only currentUserName is set; the application principal is set later in
        /// Authenticate.
        /// </summary>
        private void TrySilentSignIn()
        {
            try
            {
                oID = oIDMgr.CreateIdentity(defaultUserName);
            }
            catch (WLLogOnException e)
            {
                if (e.FlowUrl != null)
                    MessageBox.Show(e.ErrorString + "Please go to " + e.FlowUrl.AbsoluteUri + "to correct the condition that caused the error");
                else
                    MessageBox.Show(e.ErrorString);
            }
            if (oID != null)
            {
                // Only stored name-and-password credentials allow a silent attempt. For any other
                // saved credential type, oID is kept and Log In later authenticates through this
                // same identity.
                if (oID.SavedCredentials == CredentialType.SignInNameAndPassword)
                {
                    try
                    {
                        if (oID.Authenticate(AuthenticationType.Silent))
                        {
                            // Only a successful silent authentication records the configured name.
                            // After a failure currentUserName stays empty and oID remains usable
                            // for Log In.
                            currentUserName = defaultUserName;

                        }
                        else
                        {
                         
                            MessageBox.Show("Default user's stored sign-in name and password are invalid.");
                            
                        }
                    }
                    catch (WLLogOnException e)
                    {
                        if (e.FlowUrl != null)
                            MessageBox.Show(e.ErrorString + "Please go to " + e.FlowUrl.AbsoluteUri + "to correct the condition that caused the error");
                        else
                            MessageBox.Show(e.ErrorString);
                    }
                }
                else
                {
                    MessageBox.Show("Default user hasn't stored sign-in name and password.");
                    return;
                }
            }
            else
            {
                // oID is null only when CreateIdentity threw, so the configured name is treated as
                // invalid and removed from the exe config file.
                MessageBox.Show("defaultUserName in config file has an invalid value.");
                //remove the defaultUserName from appSettings and refresh appSettings right now
                config.AppSettings.Settings.Remove("defaultUserName");
                // Saving with Modified writes back only the changed appSettings entries to the exe
                // configuration file.
                config.Save(ConfigurationSaveMode.Modified);
                // Refreshes the section so that ConfigurationManager.AppSettings stops returning
                // the removed value in this process.
                ConfigurationManager.RefreshSection("appSettings");
                // An identity without a user, so that Log In can still ask for a name.
                oID = oIDMgr.CreateIdentity();
            }
        }

        private void tsmSharedTemplate_Click(object sender, EventArgs e)
        {
            // Unlike My Template, this window is shown without an owner.
            frmOthersTemplate.Instance.Show();
        }

        private void tsmSettings_Click(object sender, EventArgs e)
        {
            frmSettings frmSettings = new frmSettings();
            // Each click builds a new settings dialog and shows it modally.
            frmSettings.ShowDialog();
        }

        private void tsmHomePage_Click(object sender, EventArgs e)
        {
            NewBrowser();
        }

        private frmBrowser NewBrowser()
        {
            frmBrowser browser = new frmBrowser();
            // IsUserAction true, together with the recorder hooks below, separates browsers opened
            // by the user from those opened for template links.
            browser.IsUserAction = true;
            browser.SendTRequest += new HttpBrowserSendTRequestEventHandler(browser_SendTRequest);
            browser.SendTResponse += new HttpBrowserSendTResponseEventHandler(browser_SendTResponse);
            browser.Show();
            return browser;
        }

        /// <summary>
        /// Reuses the browser stored on the link's website and recreates it only if it is missing
        /// or disposed. GET links navigate by URL alone, while other verbs also send encoded post
        /// data. bRun is not read here.
        /// </summary>
        public void OpenInBrowser(WebSiteLink link, bool bRun)
        {
            if (link.WebSite.WebBrowser == null || link.WebSite.WebBrowser.IsDisposed)
            {
                link.WebSite.WebBrowser = new frmBrowser();
                // Link browsers are created with IsUserAction false and without recorder hooks, so
                // their traffic never reaches the recorder.
                link.WebSite.WebBrowser.IsUserAction = false;
            }
            // SetRunNextPageVisible(false) is applied on every call, both to a reused browser and
            // to a new one, before it is shown and navigates.
            link.WebSite.WebBrowser.SetRunNextPageVisible(false);
            link.WebSite.WebBrowser.Show();
            if (link.Method == HttpVerb.GET)
            {
                // Example: a GET link calls Navigate2 with only its encoded URL. A POST link also
                // passes GetEncodePostData as the request body.
                link.WebSite.WebBrowser.Navigate2(link.GetEncodeUrl());
            }
            else
            {
                link.WebSite.WebBrowser.Navigate2(link.GetEncodeUrl(), link.GetEncodePostData());
            }
           
        }

        /// <summary>
        /// Only non-run browsers forward traffic to the recorder, so automated runs are not
        /// captured.
        /// </summary>
        private frmBrowser CreateNewBrowser(frmBrowser browser, bool bRun)
        {
            browser = new frmBrowser();
            browser.IsUserAction = false;
            if (!bRun)
            {
                browser.SendTRequest += new HttpBrowserSendTRequestEventHandler(browser_SendTRequest);
                browser.SendTResponse += new HttpBrowserSendTResponseEventHandler(browser_SendTResponse);
            }
            browser.Show();
            return browser;
        }

        private void tsmViewHttp_Click(object sender, EventArgs e)
        {
            // The recorder is a single shared window that is recreated after it has been closed
            // and disposed.
            if (frmHttpMessage.Instances == null || frmHttpMessage.Instances.IsDisposed)
            {
                frmHttpMessage.Instances = new frmHttpMessage();
            }
            // Show on an instance that already exists only brings it up again, so all captured
            // traffic goes to one window.
            frmHttpMessage.Instances.Show();
        }

        private void tsbValidateCode_Click(object sender, EventArgs e)
        {
            // Show is called only when the shared panel is hidden. The instance is used as
            // frmValidatePanel.Instances returns it, with no recreation here.
            if (!frmValidatePanel.Instances.Visible)
            {
                frmValidatePanel.Instances.Show();
            }
        }
	}
}
