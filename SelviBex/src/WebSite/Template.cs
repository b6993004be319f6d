using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using SelviBex.Download.WebSite;
using SelviBex.Library;

namespace SelviBex.WebSite
{
    public delegate void SelectedTemplateChangedEventHandler(Template t);

    /// <summary>
    /// A template kept in a local file (LocalPath; the body is the file's text) or on the server
    /// (ServerTemplate, whose Contents is the body). The body is a WebSiteList written by
    /// XmlSerializer; its Name and Description are the header of a local template.
    /// </summary>
    public class Template
    {
        public const string FileFilter = "SelviBex Template (*.xml)|*.xml|All Files (*.*)|*.*";
        private static readonly XmlSerializer mSerializer = new XmlSerializer(typeof(WebSiteList));

        private string mName, mDescription, mBody, mOwner, mUserName;
        private ShareLevel mShareLevel;

        public bool IsServer { get; set; }
        public bool IsLocal { get { return !IsServer; } }
        public string LocalPath { get; set; }
        public BizTemplate ServerTemplate { get; set; }

        public string Name
        {
            get { return IsServer ? ServerTemplate.Name : mName; }
            set { if (IsServer) ServerTemplate.Name = value; else mName = value; }
        }

        public string Description
        {
            get { return IsServer ? ServerTemplate.Description : mDescription; }
            set { if (IsServer) ServerTemplate.Description = value; else mDescription = value; }
        }

        public string Body
        {
            get { return IsServer ? ServerTemplate.Contents : mBody; }
            set { if (IsServer) ServerTemplate.Contents = value; else mBody = value; }
        }

        /// <summary>The owner's sign-in name: a linked template's owner is the other user.</summary>
        public string Owner
        {
            get { return IsServer ? ServerTemplate.OwnerName : mOwner; }
            set { if (IsServer) ServerTemplate.OwnerName = value; else mOwner = value; }
        }

        /// <summary>The owner as shown: the Sid when the owner shows it, else the name.</summary>
        public string OwnerNickname
        {
            get { return IsServer ? ServerTemplate.OwnerSid : mOwner; }
        }

        /// <summary>The user holding the template (the linking user for a link).</summary>
        public string UserName
        {
            get { return IsServer ? ServerTemplate.UserName : mUserName; }
            set { if (IsServer) ServerTemplate.UserName = value; else mUserName = value; }
        }

        public ShareLevel ShareLevel
        {
            get { return IsServer ? (ShareLevel)ServerTemplate.ShareLevel : mShareLevel; }
            set { if (IsServer) ServerTemplate.ShareLevel = (short)value; else mShareLevel = value; }
        }

        /// <summary>
        /// A local template of the signed-in user read from path. A missing or unreadable file
        /// still gives a template, named after the file.
        /// </summary>
        public static Template CreateLocalTemplate(string path)
        {
            string user = ApplicationContext.User.Identity.Name;
            Template t = new Template { LocalPath = Path.GetFullPath(path), Owner = user, UserName = user };
            t.Name = Path.GetFileNameWithoutExtension(path);
            if (File.Exists(t.LocalPath))
            {
                t.Body = File.ReadAllText(t.LocalPath);
                try
                {
                    WebSiteList wsl = GetWSD(t.Body);
                    t.Name = string.IsNullOrEmpty(wsl.Name) ? t.Name : wsl.Name;
                    t.Description = wsl.Description;
                }
                catch (InvalidOperationException)
                {
                    // Not a template body: DBLoadTreeNodes reports it when the template is opened.
                }
            }
            return t;
        }

        public static WebSiteList GetWSD(string body)
        {
            using (StringReader reader = new StringReader(body))
            {
                return (WebSiteList)mSerializer.Deserialize(reader);
            }
        }

        public static string GetContent(WebSiteList list)
        {
            using (StringWriter writer = new Utf8StringWriter())
            {
                mSerializer.Serialize(writer, list);
                return writer.ToString();
            }
        }

        /// <summary>Declares utf-8, the encoding in which File.WriteAllText writes the body.</summary>
        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding { get { return Encoding.UTF8; } }
        }

        /// <summary>Asks for a template file and adds it to the local list; null when cancelled.</summary>
        public static Template ImportTemplate()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = FileFilter })
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;
                Template t = CreateLocalTemplate(dlg.FileName);
                if (!TemplateList.LocalTemplates.Contains(t.LocalPath))
                {
                    TemplateList.LocalTemplates.Add(t);
                    TemplateList.SaveLocal();
                }
                return t;
            }
        }

        /// <summary>
        /// Writes the body with its header to a file: the one the user picks when bAsk is true or
        /// the template has no file, else LocalPath.
        /// </summary>
        public bool SaveTemplate2File(bool bAsk)
        {
            string path = LocalPath;
            if (bAsk || string.IsNullOrEmpty(path))
            {
                using (SaveFileDialog dlg = new SaveFileDialog { Filter = FileFilter, FileName = Name })
                {
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return false;
                    path = dlg.FileName;
                }
            }
            try
            {
                File.WriteAllText(path, HeaderBody());
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Save failed:" + ex.Message);
                return false;
            }
        }

        /// <summary>The body taken from the WebSiteList in tn's Tag, then saved.</summary>
        public bool SaveTemplate(TreeNode tn)
        {
            Body = GetContent(tn.Tag as WebSiteList);
            return SaveTemplate();
        }

        /// <summary>
        /// Local: writes the file. Server: saves the BizTemplate (insert when new, else update).
        /// A template not yet listed joins TemplateList. Failures are shown and give false.
        /// </summary>
        public bool SaveTemplate()
        {
            try
            {
                Body = HeaderBody();
                if (IsServer)
                {
                    DateTime now = DateTime.Now;
                    if (ServerTemplate.CreateDate.IsEmpty)
                        ServerTemplate.CreateDate = new SmartDate(now);
                    ServerTemplate.LastModifiedDate = new SmartDate(now);
                    ServerTemplate = ServerTemplate.Save();
                    if (!TemplateList.ServerTemplates.Contains(ServerTemplate.Id, UserName))
                        TemplateList.ServerTemplates.Add(this);
                }
                else
                {
                    File.WriteAllText(LocalPath, Body);
                    if (!TemplateList.LocalTemplates.Contains(LocalPath))
                    {
                        TemplateList.LocalTemplates.Add(this);
                        TemplateList.SaveLocal();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Save failed:" + ex.Message);
                return false;
            }
        }

        /// <summary>The body (an empty list when there is none) carrying this template's name and description.</summary>
        private string HeaderBody()
        {
            WebSiteList wsl = string.IsNullOrEmpty(Body) ? new WebSiteList(null) : GetWSD(Body);
            wsl.Name = Name;
            wsl.Description = Description;
            return GetContent(wsl);
        }
    }
}
