using System;
using System.Collections.Generic;
using System.IO;
using Csla;
using SelviBex.Library;

namespace SelviBex.WebSite
{
    /// <summary>Templates found by server id, by server id and holder, or by local path.</summary>
    public class TemplateDic : List<Template>
    {
        public bool Contains(Guid id)
        {
            // Only server templates match an id. Local ones are passed over before ServerTemplate
            // is read.
            return Exists(t => t.IsServer && t.ServerTemplate.Id == id);
        }

        public bool Contains(Guid id, string userName)
        {
            // The same server template may be held by several users; this matches one holder only.
            return Exists(t => t.IsServer && t.ServerTemplate.Id == id && t.UserName == userName);
        }

        public bool Contains(string path)
        {
            // Paths compare exactly, so the same file written with other case or separators does
            // not match.
            return Exists(t => t.IsLocal && t.LocalPath == path);
        }

        public void Remove(Guid id)
        {
            // Every match is removed, not only the first.
            RemoveAll(t => t.IsServer && t.ServerTemplate.Id == id);
        }

        public void Remove(string path)
        {
            RemoveAll(t => t.IsLocal && t.LocalPath == path);
        }
    }

    /// <summary>
    /// The signed-in user's templates, read once per sign-in: the server ones (own, then links)
    /// and the local ones, whose paths are kept one a line in a file of that user.
    /// </summary>
    public static class TemplateList
    {
        private static TemplateDic mServerTemplates;
        private static TemplateDic mLocalTemplates;

        public static TemplateDic ServerTemplates
        {
            get
            {
                // Read on first access and cached until Clear. A null list from the server leaves
                // an empty dictionary.
                if (mServerTemplates == null)
                {
                    mServerTemplates = new TemplateDic();
                    BizTemplateList list = BizTemplateList.GetBizTemplateList(ApplicationContext.User.Identity.Name);
                    if (list != null)
                        foreach (BizTemplate bt in list)
                            mServerTemplates.Add(CreateTemplate(bt));
                }
                return mServerTemplates;
            }
        }

        public static TemplateDic LocalTemplates
        {
            get
            {
                if (mLocalTemplates == null)
                {
                    mLocalTemplates = new TemplateDic();
                    if (File.Exists(LocalListFile))
                        foreach (string path in File.ReadAllLines(LocalListFile))
                            if (path.Length > 0)
                                mLocalTemplates.Add(Template.CreateLocalTemplate(path));
                }
                return mLocalTemplates;
            }
        }

        private static string LocalListFile
        {
            get
            {
                // One file per user name in ApplicationData\SelviBex, for example
                // "user.templates".
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "SelviBex", ApplicationContext.User.Identity.Name + ".templates");
            }
        }

        public static void SaveLocal()
        {
            // The folder is created on first save. WriteAllLines replaces the whole file.
            Directory.CreateDirectory(Path.GetDirectoryName(LocalListFile));
            // Only the paths are written, one a line, in list order.
            File.WriteAllLines(LocalListFile, LocalTemplates.ConvertAll(t => t.LocalPath));
        }

        public static Template CreateTemplate(BizTemplate bt)
        {
            return new Template { IsServer = true, ServerTemplate = bt };
        }

        /// <summary>Page pageIndex (1-based) of the templates others share; count is their total.</summary>
        public static TemplateDic GetShareTemplate(int pageIndex, int pageSize, out int count)
        {
            TemplateDic dic = new TemplateDic();
            count = 0;
            BizTemplateList list = BizTemplateList.GetBizTemplateList(pageIndex, pageSize);
            if (list != null)
            {
                // RecordCount is the total over all pages, not the size of this page.
                count = list.RecordCount;
                foreach (BizTemplate bt in list)
                    dic.Add(CreateTemplate(bt));
            }
            return dic;
        }

        /// <summary>Forgets the lists, so the next user reads his own.</summary>
        public static void Clear()
        {
            // The next access rereads the lists for whoever is signed in then.
            mServerTemplates = null;
            mLocalTemplates = null;
        }
    }
}
