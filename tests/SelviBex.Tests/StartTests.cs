using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.WindowsLive.Id.Client;
using SelviBex.DalLinq;
using SelviBex.Download.Initializer;
using SelviBex.Download.Net;
using SelviBex.Library;
using SelviBex.Library.Security;
using SelviBex.Services.Core;
using SelviBex.Services.Properties;
using SelviBex.Status;
using SelviBex.User;
using SelviBex.WebSite;
using WST;
using Xunit;
using ApplicationContext = Csla.ApplicationContext;

namespace SelviBex.Tests
{
    /// <summary>
    /// The start: Program.Main, MDIParent's sign-in and the start-up tasks. The main window runs in
    /// an application domain of its own whose config names the default user (see Configured); its
    /// modal dialogs are answered by a timer (see Ui).
    /// </summary>
    public class StartTests
    {
        const string AppId = "{00000000-0000-0000-0000-000000000000}";

        static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static string Name => ApplicationContext.User.Identity.Name;

        static string Menu(MDIParent main, string item)
        {
            Get<ToolStripMenuItem>(main, item).PerformClick();
            return Name;
        }

        static bool Modal() => Application.OpenForms.Cast<Form>().Any(f => f.Modal);

        /// <summary>A user signed in before from computer S1, then released; given roles replace Trial.</summary>
        static void NewUser(string name, params SystemRole[] roles)
        {
            SelviBexPrincipal.Login(name, AppId, "S1", "PC1");
            using (var ctx = new SelviBexDataContext(ConfigurationManager.ConnectionStrings["SelviBex"].ConnectionString))
            {
                ctx.UsersInRoles.DeleteOnSubmit(ctx.UsersInRoles.Single(r => r.UserName == name));
                foreach (var r in roles) ctx.UsersInRoles.InsertOnSubmit(new UsersInRole { UserName = name, RoleName = r.ToString() });
                ctx.SubmitChanges();
            }
            SelviBexPrincipal.Logout(name);
        }

        static string[] Arg => (string[])AppDomain.CurrentDomain.GetData("args");

        static void Out(IEnumerable<object> values) => AppDomain.CurrentDomain.SetData("out", values.Select(v => v?.ToString()).ToArray());

        /// <summary>
        /// Runs scenario in an application domain whose config file sets defaultUserName to user,
        /// as SelviBex.exe.config does (Mono reads appSettings once per domain). The domain also
        /// keeps the program's statics and Application.Exit away from other tests. The scenario
        /// gets user and args from Arg and answers through Out.
        /// </summary>
        static string[] Configured(string user, CrossAppDomainDelegate scenario, params string[] args)
        {
            var config = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            config.Root.Elements("appSettings").Remove();
            config.Root.Add(new XElement("appSettings", new XElement("add", new XAttribute("key", "defaultUserName"), new XAttribute("value", user))));
            string path = Path.GetTempFileName();
            config.Save(path);
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = path;
            AppDomain domain = AppDomain.CreateDomain(user, null, setup);
            try
            {
                domain.SetData("args", new[] { user }.Concat(args).ToArray());
                domain.DoCallBack(scenario);
                return (string[])domain.GetData("out");
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Runs body on a UI thread of its own. A timer records the modal dialogs (their message)
        /// and closes them; the stand-in's sign-in dialog gets signIn first.
        /// </summary>
        static List<string> Ui(Action body, string signIn = null)
        {
            var dialogs = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                using (var timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true })
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        {
                            if (f is SignInForm) f.Controls["txtSignInName"].Text = signIn;
                            dialogs.Add((f as frmInformation)?.Information ?? f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? f.Text);
                            f.DialogResult = DialogResult.OK;
                        }
                    };
                    try { body(); } catch (Exception ex) { error = ex; }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new TargetInvocationException(error);
            return dialogs;
        }

        /// <summary>An HTTP server on 127.0.0.1 answering every request with handle; its address is PathBase.</summary>
        static HttpListener Serve(Action<HttpListenerContext> handle)
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            GlobalSettings.Default.PathBase = "http://127.0.0.1:" + port + "/";
            new Thread(() =>
            {
                try { while (true) { var c = listener.GetContext(); handle(c); c.Response.Close(); } } catch { }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>A text/xml answer; a null body goes chunked, without Content-Length.</summary>
        static void ServeXml(HttpListenerContext c, string body)
        {
            c.Response.ContentType = "text/xml";
            c.Response.AddHeader("Last-Modified", new DateTime(2001, 2, 3, 4, 5, 6, DateTimeKind.Utc).ToString("R"));
            c.Response.SendChunked = body == null;
            if (body == null) return;
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
            c.Response.ContentLength64 = bytes.Length;
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        [Fact]
        public void Start_SignsInTheConfiguredUser_FetchesInfoXml_AndOpensTheFileOnce()
        {
            string user = "s" + Guid.NewGuid().ToString("N"), file = Path.GetFullPath("start" + user + ".xml");
            string[] r;
            using (Serve(c => ServeXml(c, "<info>new</info>")))
                r = Configured(user, () =>
                {
                    NewUser(Arg[0], SystemRole.Local);
                    GlobalSettings.Default.PathBase = Arg[2];
                    var seen = new List<object>();
                    CoreData.PropertyChanged += (s, e) => seen.Add(Core.CoreData[CoreDataType.LocalFileToOpen]);
                    var result = new List<object>();
                    var dialogs = Ui(() =>
                    {
                        var check = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
                        check.Tick += (s, e) =>
                        {
                            var main = (MDIParent)Core.CoreData[CoreDataType.MainUI];
                            if (!main.Visible || !ApplicationContext.User.Identity.IsAuthenticated || Modal() || Get<SelviBexStatusStrip>(main, "statusMain").IsBusy) return;
                            check.Dispose();
                            result.AddRange(new object[] { Name, main.MdiChildren.OfType<WebSitePanel>().Count(), Menu(main, "tsmLogOut"), Menu(main, "tsmLogIn") });
                            result.Add(main.MdiChildren.OfType<WebSitePanel>().Count());
                            main.Close();
                        };
                        typeof(MDIParent).Assembly.EntryPoint.Invoke(null, new object[] { new[] { Arg[1] } });
                    }, Arg[0]);
                    result.AddRange(new object[] { seen.Contains(Arg[1]), Core.CoreData[CoreDataType.LocalFileToOpen], Name });
                    Out(result.Concat(dialogs));
                }, file, GlobalSettings.Default.PathBase);
            // Signed in silently with the file open in a panel; Log Out, then Log In asks for the
            // name, and the file stays closed.
            Assert.Equal(new[] { user, "1", "", user, "0", "True", "", "", "Windows Live ID Sign In" }, r);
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
                var dialogs = Ui(() =>
                {
                    var main = new MDIParent();
                    main.Show();
                    result.AddRange(new object[] { Name, Get<ToolStripMenuItem>(main, "tsmBuy").Available, Get<ToolStripMenuItem>(main, "tsmSettings").Available });
                    main.Close();
                });
                Out(result.Concat(dialogs));
            });
            Assert.Equal(new[] { user, "True", "False" }, r.Take(3));
            Assert.Contains(r, d => d.Contains("You are trial user now!"));
        }

        [Fact]
        public void SignIn_AccountHeldOnAnotherComputer_ShowsLockedMessage_AndStaysSignedOut()
        {
            string[] r = Configured("s" + Guid.NewGuid().ToString("N"), () =>
            {
                NewUser(Arg[0]);
                SelviBexPrincipal.Login(Arg[0], AppId, "OTHER", "OTHERPC");
                var result = new List<object>();
                var dialogs = Ui(() =>
                {
                    var main = new MDIParent();
                    main.Show();
                    result.AddRange(new object[] { ApplicationContext.User.Identity.IsAuthenticated, Get<ToolStripMenuItem>(main, "tsmLogIn").Enabled });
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
            File.WriteAllText("info.xml", "<info>old</info>");
            var status = new SelviBexStatusStrip(new System.ComponentModel.Container());
            string since = null;
            var task = new CheckInfoXMLTask { InitManager = status };
            using (Serve(c => { since = c.Request.Headers["If-Modified-Since"]; c.Response.StatusCode = 304; }))
                task.Invoke();
            Assert.Equal("NotModified", task.ResultObject);
            Assert.Equal(File.GetLastWriteTimeUtc("info.xml").ToString("R"), since);
            using (Serve(c => ServeXml(c, null)))
                new CheckInfoXMLTask { InitManager = status }.Invoke();
            Assert.StartsWith(GlobalResources.ERROR_GetInfoXML, status.Items[1].Text);
            Assert.Equal("<info>old</info>", File.ReadAllText("info.xml"));
            File.Delete("info.xml");
        }

        [Fact]
        public void Proxy_FollowsTheSetting_AndSplitsUserColonPassword()
        {
            IWebProxy old = WebRequest.DefaultWebProxy;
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
                GlobalSettings.Default.ProxyCredentials = "me:se:cret";
                GlobalSettings.Default.ProxySelector = ProxySelector.UserSpecified;
                Assert.Null(WebRequest.DefaultWebProxy.Credentials);
                GlobalSettings.Default.ProxySelector = ProxySelector.None;
                Assert.Null(WebRequest.DefaultWebProxy);
            }
            finally
            {
                GlobalSettings.Default.Reload();
                WebRequest.DefaultWebProxy = old;
            }
        }
    }
}
