using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Csla;
using Microsoft.WindowsLive.Id.Client;
using ApplicationContext = Csla.ApplicationContext;
using SelviBex.DalLinq;
using SelviBex.Library;
using SelviBex.Library.Security;
using SelviBex.User;
using SelviBex.WebSite;
using Xunit;

namespace SelviBex.Tests
{
    /// <summary>A request the test server took.</summary>
    class Hit { public string Url, Method, Body, Referer, Accept, Cookie; }

    /// <summary>
    /// An HTTP server on 127.0.0.1 (its address is Base) that records each request and answers it
    /// with respond, which fills in the response and returns its body (null for none).
    /// </summary>
    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<Hit> hits = new List<Hit>();
        public readonly string Base;

        public Server(Func<HttpListenerRequest, HttpListenerResponse, byte[]> respond)
        {
            TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            Base = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            listener.Prefixes.Add(Base + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c;
                    try { c = listener.GetContext(); } catch (Exception) { return; }
                    HttpListenerRequest q = c.Request;
                    lock (hits)
                        hits.Add(new Hit { Url = q.RawUrl, Method = q.HttpMethod, Body = new StreamReader(q.InputStream).ReadToEnd(),
                            Referer = q.Headers["Referer"], Accept = q.Headers["Accept"], Cookie = q.Headers["Cookie"] });
                    byte[] data = respond(q, c.Response);
                    if (data != null)
                        c.Response.OutputStream.Write(data, 0, data.Length);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>The requests so far whose URL starts with path.</summary>
        public Hit[] Hits(string path = "/")
        {
            lock (hits) return hits.Where(h => h.Url.StartsWith(path)).ToArray();
        }

        public void Dispose() { listener.Close(); }
    }

    /// <summary>Private members reached by reflection.</summary>
    static class Reflect
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>The field name of o, declared by its type or a base type.</summary>
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(name, Any);
                if (f != null) return (T)f.GetValue(o);
            }
        }

        public static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Any).Invoke(o, args);

        /// <summary>Calls the private event handler of o with e.</summary>
        public static void Click(object o, string handler, EventArgs e = null) => Call(o, handler, null, e);
    }

    /// <summary>Tests that sign users in: the user before is put back after each, and the lists read are forgotten.</summary>
    public abstract class SignedIn : IDisposable
    {
        readonly IPrincipal mUser = ApplicationContext.User;

        public void Dispose()
        {
            ApplicationContext.User = mUser;
            TemplateList.Clear();
            frmSettings.User = null;
        }
    }

    /// <summary>
    /// New users signed in, and WinForms code run on a UI thread of its own whose modal dialogs
    /// (message boxes, file dialogs, the program's dialogs) a timer answers in turn.
    /// </summary>
    static class Dialogs
    {
        public const string AppId = "{00000000-0000-0000-0000-000000000000}";

        /// <summary>A data context as the library opens it (ConfigurationManager's own sections go once System.Web is loaded under Mono).</summary>
        public static SelviBexDataContext Db() => Csla.Data.ContextManager<SelviBexDataContext>.GetManager("SelviBex").DataContext;

        /// <summary>Signs in a new user; given roles replace Trial.</summary>
        public static string SignIn(params SystemRole[] roles)
        {
            string name = "m" + Guid.NewGuid().ToString("N");
            SignIn(name);
            if (roles.Length == 0) return name;
            SetRoles(name, roles);
            SignIn(name);
            return name;
        }

        /// <summary>Gives user name the roles in place of the ones he has.</summary>
        public static void SetRoles(string name, params SystemRole[] roles)
        {
            using (var ctx = Db())
            {
                foreach (var r in ctx.UsersInRoles.Where(r => r.UserName == name).ToList()) ctx.UsersInRoles.DeleteOnSubmit(r);
                foreach (var r in roles) ctx.UsersInRoles.InsertOnSubmit(new UsersInRole { UserName = name, RoleName = r.ToString() });
                ctx.SubmitChanges();
            }
        }

        /// <summary>Signs name in afresh: the template lists and the settings' user are read again.</summary>
        public static void SignIn(string name)
        {
            Assert.True(SelviBexPrincipal.Login(name, AppId, "S1", "PC1"));
            TemplateList.Clear();
            frmSettings.User = null;
        }

        public static SelviBex.DalLinq.User UserRow(string name)
        {
            using (var ctx = Db()) return ctx.Users.Single(u => u.UserName == name);
        }

        /// <summary>A Mono message box's message; null for other windows.</summary>
        public static string Message(Form f) => f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string;

        /// <summary>Runs body on an STA thread of its own and throws what it throws; a run still going after a minute fails, telling texts.</summary>
        public static void Sta(Action body, List<string> texts = null)
        {
            Exception error = null;
            var thread = new Thread(() => { try { body(); } catch (Exception ex) { error = ex; } }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(1))) throw new TimeoutException("Still open after: " + string.Join(" | ", texts ?? new List<string>()));
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Runs body on this thread while a timer passes each modal window of the thread, once, to
        /// answer, after adding its text to texts (frmInformation's information, a message box's
        /// message, else the caption). The timer does not tick while answer runs, so a dialog that
        /// opens another is answered through BeginInvoke. A failing answer closes its window and
        /// is thrown after body, ahead of what body throws.
        /// </summary>
        public static void Answer(Action body, List<string> texts, Action<Form> answer)
        {
            var seen = new HashSet<Form>();
            Exception error = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50, Enabled = true })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired && seen.Add(f)).ToArray())
                    {
                        texts.Add((f as frmInformation)?.Information ?? Message(f) ?? f.Text);
                        try { answer(f); }
                        catch (Exception ex) { error = error ?? ex; f.DialogResult = DialogResult.Cancel; }
                    }
                };
                try { body(); }
                catch (Exception ex) { error = error ?? (ex is TargetInvocationException ? ex.InnerException : ex); }
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Runs body on an STA thread (see Sta); each modal window it opens gets the next answer
        /// (once they are used up, OK). Returns the windows' texts (see Answer). The thread's forms
        /// are disposed at the end.
        /// </summary>
        public static List<string> Run(Action body, params Action<Form>[] answers)
        {
            var texts = new List<string>();
            var queue = new Queue<Action<Form>>(answers);
            Sta(() =>
            {
                try { Answer(body, texts, f => (queue.Count > 0 ? queue.Dequeue() : Press(DialogResult.OK))(f)); }
                finally { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToArray()) f.Dispose(); }
            }, texts);
            return texts;
        }

        /// <summary>Pumps this thread's messages (running pump first) until done; fails after 30 seconds.</summary>
        public static void WaitFor(Func<bool> done, Action pump = null)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.ElapsedMilliseconds < 30000, "timed out");
                pump?.Invoke();
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static Action<Form> Press(DialogResult r) => f => f.DialogResult = r;

        /// <summary>Answers the stand-in's sign-in dialog with name (any window with just OK).</summary>
        public static Action<Form> SignInAs(string name) => f =>
        {
            if (f is SignInForm) f.Controls["txtSignInName"].Text = name;
            f.DialogResult = DialogResult.OK;
        };

        /// <summary>Answers Mono's open or save file dialog with path.</summary>
        public static Action<Form> File(string path) => f =>
        {
            All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            All(f).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        };

        /// <summary>Answers a template header dialog: the fields given, then OK.</summary>
        public static Action<Form> Header(string name, string file = null, ShareLevel? level = null, bool server = false) => f =>
        {
            Reflect.Field<TextBox>(f, "txtName").Text = name;
            if (file != null) Reflect.Field<TextBox>(f, "txtFile").Text = file;
            if (server) Reflect.Field<RadioButton>(f, "rdoServer").Checked = true;
            if (level != null) Reflect.Field<ComboBox>(f, "cbxShareLevel").SelectedItem = level.Value;
            Reflect.Field<Button>(f, "btnOK").PerformClick();
        };

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

        /// <summary>Selects the row of the template named name (in group, when given), only it, and returns it.</summary>
        public static ListViewItem Select(ListView lv, string name, string group = null)
        {
            foreach (ListViewItem li in lv.Items) li.Selected = li.SubItems[1].Text == name && (group == null || li.Group.Name == group);
            return lv.SelectedItems[0];
        }

        /// <summary>The signed-in user's My Template window (its ucMyTemplate) shown.</summary>
        public static ucMyTemplate MyTemplate()
        {
            frmMyTemplate.Instance.Show(null);
            return Reflect.Field<ucMyTemplate>(frmMyTemplate.Instance, "ucMyTemplate1");
        }

        public static string TempFile() => Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N") + ".xml");

        /// <summary>A server template of the signed-in user, saved.</summary>
        public static BizTemplate Share(string name, ShareLevel level, string body = "")
        {
            var t = BizTemplate.NewBizTemplate(ApplicationContext.User.Identity.Name, Guid.NewGuid(), false);
            t.Name = name;
            t.OwnerName = ApplicationContext.User.Identity.Name;
            t.Contents = body;
            t.ShareLevel = (short)level;
            t.CreateDate = t.LastModifiedDate = new SmartDate(DateTime.Now);
            return t.Save();
        }
    }
}
