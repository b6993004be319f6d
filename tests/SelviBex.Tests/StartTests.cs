using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using SelviBex.Download.Initializer;
using SelviBex.Download.Net;
using SelviBex.Library;
using SelviBex.Library.Security;
using SelviBex.Services.Core;
using SelviBex.Services.Properties;
using SelviBex.Status;
using SelviBex.WebSite;
using WST;
using Xunit;
using ApplicationContext = Csla.ApplicationContext;
using static SelviBex.Tests.Reflect;

namespace SelviBex.Tests
{
    /// <summary>
    /// The start: Program.Main, MDIParent's sign-in and the start-up tasks. The main window runs in
    /// an application domain of its own whose config names the default user (see Configured); its
    /// modal dialogs are answered by a timer (see Dialogs.Run).
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Empty once signed out, as the values after Log Out in the start test show.
        /// </summary>
        static string Name => ApplicationContext.User.Identity.Name;

        /// <summary>
        /// Returns the name right after the click, so a result list records who is signed in after
        /// each menu step.
        /// </summary>
        static string Menu(MDIParent main, string item)
        {
            Field<ToolStripMenuItem>(main, item).PerformClick();
            return Name;
        }

        /// <summary>
        /// The start test waits while any dialog is modal, so a sign-in or message box still open
        /// is never clicked past.
        /// </summary>
        static bool Modal() => Application.OpenForms.Cast<Form>().Any(f => f.Modal);

        /// <summary>A user signed in before from computer S1, then released; given roles replace Trial and Server.</summary>
        static void NewUser(string name, params SystemRole[] roles)
        {
            // Logging out at once leaves the account released, so a later sign-in from this
            // computer is not refused as held elsewhere.
            SelviBexPrincipal.Login(name, Dialogs.AppId, "S1", "PC1");
            Dialogs.SetRoles(name, roles);
            SelviBexPrincipal.Logout(name);
        }

        /// <summary>
        /// Arg[0] is the user and the rest are the args given to Configured, in order.
        /// </summary>
        static string[] Arg => (string[])AppDomain.CurrentDomain.GetData("args");

        /// <summary>
        /// Values become strings, so the array can be copied back across the domain boundary; nulls
        /// stay null.
        /// </summary>
        static void Out(IEnumerable<object> values) => AppDomain.CurrentDomain.SetData("out", values.Select(v => v?.ToString()).ToArray());

        /// <summary>
        /// Runs scenario in an application domain whose config file sets defaultUserName to user,
        /// as SelviBex.exe.config does (Mono reads appSettings once per domain). The domain also
        /// keeps the program's statics and Application.Exit away from other tests. The scenario
        /// gets user and args from Arg and answers through Out.
        /// </summary>
        static string[] Configured(string user, CrossAppDomainDelegate scenario, params string[] args)
        {
            // Mono aborts when a later domain loads Npgsql's type handlers, unless this one loaded them first.
            Config.GetConfig("");
            var config = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // Every appSettings section goes, so defaultUserName is the only setting the new
            // domain reads.
            config.Root.Elements("appSettings").Remove();
            config.Root.Add(new XElement("appSettings", new XElement("add", new XAttribute("key", "defaultUserName"), new XAttribute("value", user))));
            string path = Path.GetTempFileName();
            config.Save(path);
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            // The new domain keeps the current setup but reads the rewritten config file.
            setup.ConfigurationFile = path;
            AppDomain domain = AppDomain.CreateDomain(user, null, setup);
            try
            {
                domain.SetData("args", new[] { user }.Concat(args).ToArray());
                // The scenario runs in the new domain, so it takes its inputs from Arg rather than
                // from captured locals.
                domain.DoCallBack(scenario);
                return (string[])domain.GetData("out");
            }
            finally
            {
                // The domain is unloaded and the temporary config deleted even when the scenario
                // throws.
                AppDomain.Unload(domain);
                File.Delete(path);
            }
        }

        /// <summary>A server (see Server) answering with respond; its address is PathBase.</summary>
        static Server Serve(Func<HttpListenerRequest, HttpListenerResponse, byte[]> respond)
        {
            var server = new Server(respond);
            // PathBase must be set again inside a Configured scenario, because each domain has its
            // own settings.
            GlobalSettings.Default.PathBase = server.Base + "/";
            return server;
        }

        /// <summary>A text/xml answer; a null body goes chunked, without Content-Length.</summary>
        static byte[] Xml(HttpListenerResponse r, string body)
        {
            r.ContentType = "text/xml";
            // A fixed Last-Modified time, so the start test can check that info.xml gets this
            // write time.
            r.AddHeader("Last-Modified", new DateTime(2001, 2, 3, 4, 5, 6, DateTimeKind.Utc).ToString("R"));
            // Without a body there is no length; the info.xml task must report such an answer as
            // an error.
            r.SendChunked = body == null;
            if (body == null) return null;
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
            // The length counts UTF-8 bytes, for example 16 for "<info>new</info>".
            r.ContentLength64 = bytes.Length;
            return bytes;
        }

        [Fact]
        public void Start_SignsInTheConfiguredUser_FetchesInfoXml_AndOpensTheFileOnce()
        {
            // A fresh name each run, so no earlier sign-in of it exists; the file path is
            // absolute, because the program is handed it as an argument.
            string user = "s" + Guid.NewGuid().ToString("N"), file = Path.GetFullPath("start" + user + ".xml");
            string[] r;
            using (Serve((q, a) => Xml(a, "<info>new</info>")))
                r = Configured(user, () =>
                {
                    // With Local instead of Trial the start signs in silently as a formal user.
                    NewUser(Arg[0], SystemRole.Local);
                    // The server's address from the outer domain, set again for this one.
                    GlobalSettings.Default.PathBase = Arg[2];
                    var seen = new List<object>();
                    // LocalFileToOpen is recorded at every change, because it is cleared once
                    // opened; only seen shows it was ever set.
                    CoreData.PropertyChanged += (s, e) => seen.Add(Core.CoreData[CoreDataType.LocalFileToOpen]);
                    var result = new List<object>();
                    var dialogs = Dialogs.Run(() =>
                    {
                        // Polls every 100 ms on the UI thread until the window shows, a user is
                        // signed in, no dialog is open and the status strip is idle.
                        var check = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
                        check.Tick += (s, e) =>
                        {
                            var main = (MDIParent)Core.CoreData[CoreDataType.MainUI];
                            if (!main.Visible || !ApplicationContext.User.Identity.IsAuthenticated || Modal() || Field<SelviBexStatusStrip>(main, "statusMain").IsBusy) return;
                            // Disposing the timer makes the checks and clicks run once.
                            check.Dispose();
                            // Order matters: name, open panels, then Log Out (empty name) and Log
                            // In (the name again, given through SignInAs).
                            result.AddRange(new object[] { Name, main.MdiChildren.OfType<WebSitePanel>().Count(), Menu(main, "tsmLogOut"), Menu(main, "tsmLogIn") });
                            result.Add(main.MdiChildren.OfType<WebSitePanel>().Count());
                            main.Close();
                        };
                        // Runs Program.Main with the file as its only argument; it returns once
                        // main closes.
                        typeof(MDIParent).Assembly.EntryPoint.Invoke(null, new object[] { new[] { Arg[1] } });
                    }, Dialogs.SignInAs(Arg[0]));
                    result.AddRange(new object[] { seen.Contains(Arg[1]), Core.CoreData[CoreDataType.LocalFileToOpen], Name });
                    Out(result.Concat(dialogs));
                }, file, GlobalSettings.Default.PathBase);
            // Signed in silently with the file open in a panel; Log Out, then Log In asks for the
            // name, and the file stays closed.
            Assert.Equal(new[] { user, "1", "", user, "0", "True", "", "", "Windows Live ID Sign In" }, r);
            // info.xml is written in the working directory with the server's body.
            Assert.Equal("<info>new</info>", File.ReadAllText("info.xml"));
            Assert.Equal(new DateTime(2001, 2, 3, 4, 5, 6, DateTimeKind.Utc), File.GetLastWriteTimeUtc("info.xml"));
            File.Delete("info.xml");
        }

        [Fact]
        public void SignIn_NewName_IsGreetedAsTrialUser()
        {
            string user = "s" + Guid.NewGuid().ToString("N");
            string[] r = Configured(user, () =>
            {
                var result = new List<object>();
                var dialogs = Dialogs.Run(() =>
                {
                    var main = new MDIParent();
                    main.Show();
                    result.AddRange(new object[] { Name, Field<ToolStripMenuItem>(main, "tsmBuy").Available, Field<ToolStripMenuItem>(main, "tsmSettings").Available,
                        Field<ToolStripMenuItem>(main, "tsmSharedTemplate").Available });
                    main.Close();
                });
                Out(result.Concat(dialogs));
            });
            // A trial user sees Buy and Shared Template but not Settings.
            Assert.Equal(new[] { user, "True", "False", "True" }, r.Take(4));
            Assert.Contains(r, d => d.Contains("You are trial user now!"));
        }

        [Fact]
        public void SignIn_InvalidDefaultName_IsTold_ThenLogInAsksForAName()
        {
            string user = "s" + Guid.NewGuid().ToString("N");
            // The prefix makes the configured name invalid; Substring(2) takes it off again to
            // sign in with the plain name.
            string[] r = Configured("a " + user, () =>
            {
                string name = null;
                var dialogs = Dialogs.Run(() =>
                {
                    var main = new MDIParent();
                    main.Show();
                    name = Name;
                    main.Close();
                }, Dialogs.Press(DialogResult.OK), Dialogs.Press(DialogResult.OK), Dialogs.SignInAs(Arg[0].Substring(2)));
                Out(new[] { name }.Concat(dialogs));
            });
            Assert.Equal(new[] { user, "'a " + user + "' is not a valid sign-in name.", "defaultUserName in config file has an invalid value.", "Windows Live ID Sign In" }, r.Take(4));
        }

        [Fact]
        public void SignIn_AccountHeldOnAnotherComputer_ShowsLockedMessage_AndStaysSignedOut()
        {
            string[] r = Configured("s" + Guid.NewGuid().ToString("N"), () =>
            {
                NewUser(Arg[0]);
                // A sign-in from another computer without a log out keeps the account held there.
                SelviBexPrincipal.Login(Arg[0], Dialogs.AppId, "OTHER", "OTHERPC");
                var result = new List<object>();
                var dialogs = Dialogs.Run(() =>
                {
                    var main = new MDIParent();
                    main.Show();
                    result.AddRange(new object[] { ApplicationContext.User.Identity.IsAuthenticated, Field<ToolStripMenuItem>(main, "tsmLogIn").Enabled });
                    main.Close();
                });
                Out(result.Concat(dialogs));
            });
            Assert.Equal(new[] { "False", "True" }, r.Take(2));
            Assert.StartsWith("Your account has been locked on another computer(OTHERPC)", r[2]);
        }

        [Fact]
        public void CheckInfoXml_NotModifiedKeepsTheFile_MissingLengthReportsTheError()
        {
            // An existing file, whose write time the task must send as If-Modified-Since.
            File.WriteAllText("info.xml", "<info>old</info>");
            var status = new SelviBexStatusStrip(new System.ComponentModel.Container());
            string since = null;
            var task = new CheckInfoXMLTask { InitManager = status };
            using (Serve((q, a) => { since = q.Headers["If-Modified-Since"]; a.StatusCode = 304; return null; }))
                task.Invoke();
            Assert.Equal("NotModified", task.ResultObject);
            // The header is the file's write time in RFC 1123 form.
            Assert.Equal(File.GetLastWriteTimeUtc("info.xml").ToString("R"), since);
            using (Serve((q, a) => Xml(a, null)))
                new CheckInfoXMLTask { InitManager = status }.Invoke();
            Assert.StartsWith(GlobalResources.ERROR_GetInfoXML, status.Items[1].Text);
            // An error answer, though XML with a length, leaves the file; a charset still counts as XML.
            using (Serve((q, a) => { a.StatusCode = 500; return Xml(a, "<error/>"); }))
                new CheckInfoXMLTask { InitManager = status }.Invoke();
            Assert.EndsWith("(InternalServerError)", status.Items[1].Text);
            Assert.Equal("<info>old</info>", File.ReadAllText("info.xml"));
            // The charset is added after Xml, so the type reads "text/xml; charset=utf-8".
            using (Serve((q, a) => { byte[] b = Xml(a, "<info>new</info>"); a.ContentType += "; charset=utf-8"; return b; }))
                new CheckInfoXMLTask { InitManager = status }.Invoke();
            Assert.Equal("<info>new</info>", File.ReadAllText("info.xml"));
            File.Delete("info.xml");
        }

        [Fact]
        public void Proxy_FollowsTheSetting_AndSplitsUserColonPassword()
        {
            IWebProxy old = WebRequest.DefaultWebProxy;
            // From here on, setting ProxySelector replaces WebRequest.DefaultWebProxy, as the
            // assertions below show.
            NetworkManager.SetConnectionLimit();
            try
            {
                GlobalSettings.Default.ProxyURI = "http://127.0.0.1:3128/";
                GlobalSettings.Default.ProxyCredentials = "me:secret";
                GlobalSettings.Default.ProxySelector = ProxySelector.UserSpecified;
                var proxy = (WebProxy)WebRequest.DefaultWebProxy;
                Assert.Equal(new Uri("http://127.0.0.1:3128/"), proxy.Address);
                var credential = (NetworkCredential)proxy.Credentials;
                Assert.Equal("me/secret", credential.UserName + "/" + credential.Password);
                // With more than one colon there is no user and password to split, so no
                // credentials are set.
                GlobalSettings.Default.ProxyCredentials = "me:se:cret";
                // The selector is set again so the new credentials take effect.
                GlobalSettings.Default.ProxySelector = ProxySelector.UserSpecified;
                Assert.Null(WebRequest.DefaultWebProxy.Credentials);
                GlobalSettings.Default.ProxySelector = ProxySelector.None;
                Assert.Null(WebRequest.DefaultWebProxy);
            }
            finally
            {
                // Reload brings back the saved settings; the earlier default proxy is restored by
                // hand.
                GlobalSettings.Default.Reload();
                WebRequest.DefaultWebProxy = old;
            }
        }
    }
}
