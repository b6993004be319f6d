/*
 * Shows templates in a four-group list (the user's local, the user's own server, linked and
 * others' shared) and runs a context menu on the selected row. InitializeTemplate clears the list
 * and refills it from the static TemplateList.ServerTemplates and TemplateList.LocalTemplates
 * collections. Each row's Tag holds its WebSite.Template, which every handler reads back. The
 * menu's items are recomputed from the row's group and the user's roles each time it opens.
 * Handlers that change data either rebuild the list or edit one row in place. Opening and content
 * editing go through the host's MDIParent, which must be assigned to Parent first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SelviBex.WebSite;
using SelviBex.Library;
using System.IO;
using SelviBex.Services.Controls;

namespace SelviBex.User
{
    public partial class ucMyTemplate : UserControl
    {
        /// <summary>
        /// When true, the context menu is cancelled and header editing through the menu or a
        /// double-click does nothing; it is set from outside through IsOpenPanel.
        /// </summary>
        private bool mIsOpenPanel = false;
        /// <summary>
        /// Raised from lvTemplate_SelectedIndexChanged with the first selected row's template, and
        /// not raised when the selection becomes empty.
        /// </summary>
        public event SelectedTemplateChangedEventHandler SelectedTemplateChanged;
        public  ucMyTemplate()
        {
            // Builds the list, its columns, groups and menu only; rows are filled later, on Load.
            InitializeComponent();
        }

        /// <summary>
        /// Yields the first selected row's Tag, or null when no row is selected or the Tag is not a
        /// Template.
        /// </summary>
        public WebSite.Template SelectedTemplate
        {
            get
            {
                foreach (ListViewItem li in lvTemplate.SelectedItems)
                {
                    return li.Tag as WebSite.Template;
                }
                return null;
            }
        }

        public bool IsOpenPanel
        {
            get { return mIsOpenPanel; }
            set { mIsOpenPanel = value; }
        }

        private void lvTemplate_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Sorting is handed to ListViewSorter with the clicked column's event data.
            ListViewSorter.SortListView(lvTemplate, e);
        }

        /// <summary>
        /// Also wired to the list's DoubleClick, so double-clicking a row edits its header; it acts
        /// on the first selected row only.
        /// </summary>
        private void tsmtEdit_Click(object sender, EventArgs e)
        {
            if (IsOpenPanel)
            {
                return;
            }
            if (lvTemplate.SelectedItems.Count < 1)
            {
                return;
            }
            WebSite.Template selected = null; ;
            foreach (ListViewItem li in lvTemplate.SelectedItems)
            {
                selected = li.Tag as WebSite.Template;
                break;
            }
            // If CanEditHeader refuses, this returns with no message, before any role is checked.
            if (!WebSiteUtility.CanEditHeader(selected))
                return;
            // A local template needs the Local role, and a server template needs
            // Server. Either path rebuilds the list only when the dialog returns OK.
            if (selected.IsLocal)
            {
                if (Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString()))
                {
                    frmNewLTemplate frm = new frmNewLTemplate();
                    frm.SetTemplate(selected);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        InitializeTemplate();
                    }
                }
                else
                {
                    MessageBox.Show("You can NOT edit Local Template!");
                }
                return;
            }
            if (Csla.ApplicationContext.User.IsInRole(SystemRole.Server.ToString()))
            {
                frmNewSTemplate frm = new frmNewSTemplate();
                frm.SetTemplate(selected);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    InitializeTemplate();
                }
            }
            else
            {
                MessageBox.Show("You can NOT edit Server Template!");
            }
        }

        /// <summary>
        /// Item states are rebuilt on every opening so they match the current selection; cancelling
        /// keeps the menu shut while IsOpenPanel is set.
        /// </summary>
        private void cmsTemplate_Opening(object sender, CancelEventArgs e)
        {
            if (IsOpenPanel)
            {
                e.Cancel = true;
                return;
            }

            TemplateMenuOpening(lvTemplate);
        }

        /// <summary>
        /// The selected row's group decides which items show. Import follows Local whether
        /// or not a row is selected.
        /// </summary>
        private void TemplateMenuOpening(ListView lvT)
        {
            // Import depends only on the Local role, in every selection case below.
            tsmImport.Visible = Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString());
            // With no row selected, only New stays visible, plus Import and its separator for the
            // Local role.
            if (lvTemplate.SelectedItems.Count < 1)
            {
                tsmtDelete.Visible = false;
                tsmtEdit.Visible = false;
                tsmtNew.Visible = true;
                tsmEditContent.Visible = false;
                tss1.Visible = false;

                tsmOpen.Visible = false;

                tsmLink.Visible = false;
                tsmSync.Visible = false;
                tss.Visible = false;

                tsmExport.Enabled = false;
                tsmExport.Visible = false;

                tss3.Visible = Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString());
                tsmCopy2Server.Visible = false;
                tsmDelWithFile.Visible = false;
            }
            else
            {
                WebSite.Template t;
                // The designer sets MultiSelect to false, so this loop sees at most one row; t is
                // read from index 0, which is that same row.
                foreach (ListViewItem li in lvTemplate.SelectedItems)
                {
                    t = lvTemplate.SelectedItems[0].Tag as WebSite.Template;
                    // Local and own server rows get the full edit set; Edit Header and View/Edit
                    // Body stay visible but are disabled when the WebSiteUtility checks refuse.
                    if (li.Group == lvTemplate.Groups["lvgLocal"] || li.Group == lvTemplate.Groups["lvgServer"])
                    {
                        tsmtDelete.Visible = true;
                        tsmtEdit.Visible = true;
                        tsmtEdit.Enabled = WebSiteUtility.CanEditHeader(t);
                        tsmtNew.Visible = true;
                        tsmEditContent.Visible = true;
                        tsmEditContent.Enabled = WebSiteUtility.CanEditContent(t) != WebSiteUtility.EditType.None;
                        tss1.Visible = true;
                        tsmOpen.Visible = true;

                        tsmLink.Visible = false;
                        tsmSync.Visible = false;
                        tss.Visible = false;

                        tsmExport.Enabled = true;
                        tsmExport.Visible = Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString());

                        tss3.Visible = Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString());
                        // Copy To Server needs a local row and the Server role; for example, a
                        // local row for a user with only the Local role shows Export but hides
                        // Copy To Server.
                        tsmCopy2Server.Visible = li.Group == lvTemplate.Groups["lvgLocal"] && Csla.ApplicationContext.User.IsInRole(SystemRole.Server.ToString());
                        // Only local rows offer Delete With File, because only they carry a
                        // LocalPath on disk.
                        tsmDelWithFile.Visible = li.Group == lvTemplate.Groups["lvgLocal"];
                    }
                    else if (li.Group == lvTemplate.Groups["lvgLinked"])
                    {
                        // Linked rows can be deleted, opened and synced, but their header can't be
                        // edited.
                        tsmtDelete.Visible = true;
                        tsmtEdit.Visible = false;
                        tsmtNew.Visible = true;
                        tsmEditContent.Visible = true;
                        tss1.Visible = true;
                        tsmEditContent.Enabled = WebSiteUtility.CanEditContent(t) != WebSiteUtility.EditType.None;
                        tsmOpen.Visible = true;


                        tsmLink.Visible = false;
                        tsmSync.Visible = true;
                        tss.Visible = true;

                        // Export is enabled only when the body can be edited, so both items follow
                        // the same CanEditContent result.
                        tsmExport.Enabled = tsmEditContent.Enabled;
                        tsmExport.Visible = Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString());

                        tss3.Visible = Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString());
                        tsmCopy2Server.Visible = false;
                        tsmDelWithFile.Visible = false;

                    }
                    else if (li.Group == lvTemplate.Groups["lvgFriend"])
                    {
                        // Rows shared by others can only be opened or linked; deleting, editing
                        // and exporting are hidden.
                        tsmtDelete.Visible = false;
                        tsmtEdit.Visible = false;
                        tsmtNew.Visible = true;
                        tsmEditContent.Visible = false;
                        tss1.Visible = false;
                        tsmOpen.Visible = true;


                        tsmLink.Visible = true;
                        tsmSync.Visible = false;
                        tss.Visible = true;


                        tsmExport.Enabled = false;
                        tsmExport.Visible = false;

                        tss3.Visible = Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString());
                        tsmCopy2Server.Visible = false;
                        tsmDelWithFile.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clears first so no row is duplicated, then adds server rows and then local rows. Each
        /// row's subitems must follow the designer's column order: Owner, Name, File, Description,
        /// Share Level, Grade, Create Date, Last Modified Date.
        /// </summary>
        public void InitializeTemplate()
        {
            lvTemplate.Items.Clear();
            IniServerTemplateListView(TemplateList.ServerTemplates, lvTemplate);
            IniLocalTemplateListView(TemplateList.LocalTemplates, lvTemplate);
        }

        /// <summary>
        /// Every local row goes to this control's lvgLocal group. The owner column shows the
        /// current user's nickname, and share level and grade show N/A.
        /// </summary>
        private void IniLocalTemplateListView(WebSite.TemplateDic td, ListView tLV)
        {
            ListViewItem li;
            foreach (WebSite.Template t in td)
            {
                li = new ListViewItem();
                li.Group = lvTemplate.Groups["lvgLocal"];
                // SubItems[0] is the row's own text, the Owner column; the following Adds fill the
                // remaining columns in order.
                li.SubItems[0].Text = WebSiteUtility.GetNickName();
                li.SubItems.Add(t.Name);
                li.SubItems.Add(t.LocalPath);
                li.SubItems.Add(t.Description);
                li.SubItems.Add("N/A");
                li.SubItems.Add("N/A");
                // Dates come from the file only when it exists; otherwise both date columns show
                // N/A.
                if (File.Exists(t.LocalPath))
                {
                    FileInfo fi = new FileInfo(t.LocalPath);
                    li.SubItems.Add(fi.CreationTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    li.SubItems.Add(fi.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    li.SubItems.Add("N/A");
                    li.SubItems.Add("N/A");
                }
                // The Tag is the link back from a row to its template for every menu action.
                li.Tag = t;
                tLV.Items.Add(li);
            }
        }

        /// <summary>
        /// Static so other lists can be filled the same way; the target list needs groups named
        /// lvgFriend, lvgLinked and lvgServer.
        /// </summary>
        public static void IniServerTemplateListView(WebSite.TemplateDic td, ListView tLV)
        {
            foreach (WebSite.Template t in td)
            {
                AddServerTemplate(tLV, t);
            }
        }

        /// <summary>
        /// The group is picked from Owner and UserName against the current user. Example: Owner X,
        /// UserName Y, current user Y gives lvgLinked with X's nickname; Owner X and UserName Z
        /// give lvgFriend; Owner Y gives lvgServer.
        /// </summary>
        private static void AddServerTemplate(ListView tLV, WebSite.Template t)
        {
            ListViewItem li;
            li = new ListViewItem();
            if (t.Owner != Csla.ApplicationContext.User.Identity.Name)
            {
                if (t.UserName != Csla.ApplicationContext.User.Identity.Name)
                    li.Group = tLV.Groups["lvgFriend"];
                else
                    li.Group = tLV.Groups["lvgLinked"];
                li.SubItems[0].Text = t.OwnerNickname;
            }
            else
            {
                li.Group = tLV.Groups["lvgServer"];
                li.SubItems[0].Text = WebSiteUtility.GetNickName();
            }
            li.SubItems.Add(t.Name);
            // Server templates have no local file, so the file column shows N/A.
            li.SubItems.Add("N/A");
            li.SubItems.Add(t.Description);
            // The stored ShareLevel number is cast to the ShareLevel enum so its name is shown.
            li.SubItems.Add(((ShareLevel)t.ServerTemplate.ShareLevel).ToString());
            li.SubItems.Add(t.ServerTemplate.Grade.ToString());
            // Uses the same date format as local rows.
            li.SubItems.Add(t.ServerTemplate.CreateDate.ToString("yyyy-MM-dd HH:mm:ss"));
            li.SubItems.Add(t.ServerTemplate.LastModifiedDate.ToString("yyyy-MM-dd HH:mm:ss"));

            li.Tag = t;
            tLV.Items.Add(li);
        }

        private void tsmtNew_Click(object sender, EventArgs e)
        {
            // The role combination picks the dialog: both roles use the general form,
            // Server alone the server form, and Local alone the local form. With
            // neither role nothing happens.
            if (Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString()) && Csla.ApplicationContext.User.IsInRole(SystemRole.Server.ToString()))
            {
                frmNewTemplate frm = new frmNewTemplate();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    InitializeTemplate();
                }
            }
            else if (Csla.ApplicationContext.User.IsInRole(SystemRole.Server.ToString()))
            {
                frmNewSTemplate frm = new frmNewSTemplate();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    InitializeTemplate();
                }
            }
            else if (Csla.ApplicationContext.User.IsInRole(SystemRole.Local.ToString()))
            {
                frmNewLTemplate frm = new frmNewLTemplate();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    InitializeTemplate();
                }
            }
        }

        private void tsmtDelete_Click(object sender, EventArgs e)
        {
            // Deletes the template entry but keeps any file on disk.
            DelTemplate(lvTemplate, false);
        }
        /// <summary>
        /// Answering anything but Yes returns before any change. Only the first selected row is
        /// processed. A server row is deleted through its BizTemplate and dropped from
        /// ServerTemplates by Id. A local row is dropped from LocalTemplates by path, the list is
        /// saved, and the file is deleted only when bDelFile is set.
        /// </summary>
        public static void DelTemplate(ListView lvT, bool bDelFile)
        {
            if (bDelFile)
            {
                if (
                MessageBox.Show("Are you sure you want to delete this template and the file?",
                "Warning", MessageBoxButtons.YesNo) !=
                DialogResult.Yes)
                    return;
            }
            else
            {
                if (
                MessageBox.Show("Are you sure you want to delete this template?",
                "Warning", MessageBoxButtons.YesNo) !=
                DialogResult.Yes)
                    return;
            }
            WebSite.Template t;
            foreach (ListViewItem li in lvT.SelectedItems)
            {
                t = li.Tag as WebSite.Template;
                if (t.IsServer)
                {
                    // A template already gone from the collection only gets a message, and its row
                    // stays in the list.
                    if (!TemplateList.ServerTemplates.Contains(t.ServerTemplate.Id))
                    {
                        MessageBox.Show("This template has already been delete.");
                        return;
                    }
                    // Delete marks the CSLA object for deletion and Save commits it, so both calls
                    // are needed.
                    t.ServerTemplate.Delete();
                    t.ServerTemplate.Save();
                    TemplateList.ServerTemplates.Remove(t.ServerTemplate.Id);
                }
                else
                {
                    if (!TemplateList.LocalTemplates.Contains(t.LocalPath))
                    {
                        MessageBox.Show("This template has already been delete.");
                        return;
                    }
                    TemplateList.LocalTemplates.Remove(t.LocalPath);
                    // The list is saved before the file is deleted, so the saved list no longer
                    // names the template even if the file deletion then throws.
                    TemplateList.SaveLocal();
                    if (bDelFile)
                    {
                        File.Delete(t.LocalPath);
                    }
                }
                // Only this row is removed; the list is not rebuilt.
                lvT.Items.Remove(li);
                break;
            }
        }

        private void tsmLink_Click(object sender, EventArgs e)
        {
            LinkTemplate(lvTemplate);
        }
        /// <summary>
        /// Links the first selected row's server template. If a linked row already has the same
        /// server Id and ServerTemplates still holds it, that row is selected and nothing else
        /// happens; a stale row is removed instead. A linked copy is then cloned, stripped by
        /// ClearPrivacy, saved, registered and added as a row. Any exception is shown in a message
        /// box.
        /// </summary>
        public static void LinkTemplate(ListView lvT)
        {
            try
            {
                BizTemplate bt;
                WebSite.Template wt, wt2;
                foreach (ListViewItem li in lvT.SelectedItems)
                {
                    bt = null;
                    wt = li.Tag as WebSite.Template;
                    //Search Repeat item in linkedTemplate
                    foreach (ListViewItem li2 in lvT.Groups["lvgLinked"].Items)
                    {
                        // Duplicates are matched by the server template Id alone.
                        if ((li2.Tag as WebSite.Template).ServerTemplate.Id == wt.ServerTemplate.Id)
                        {
                            if (TemplateList.ServerTemplates.Contains((li2.Tag as WebSite.Template).ServerTemplate.Id))
                            {
                                li2.Selected = true;
                                return;
                            }
                            else
                            {
                                lvT.Items.Remove(li2);
                                break;
                            }
                        }
                    }
                    if (bt == null)
                    {
                        bt = BizTemplate.NewBizTemplate(Csla.ApplicationContext.User.Identity.Name, wt.ServerTemplate.Id, true);
                        bt = BizTemplate.CloneNewLinkTemplate(wt.ServerTemplate);
                        // Privacy is cleared before Save, so the stored copy holds the cleaned
                        // contents.
                        ClearPrivacy(bt);
                        bt = bt.Save();
                    }
                    else
                    {
                        bt = SyncTemplate(wt.ServerTemplate, bt);
                    }
                    // CreateTemplate registers the copy in ServerTemplates, and AddServerTemplate
                    // picks its group from Owner and UserName.
                    wt2 = CreateTemplate(bt);
                    AddServerTemplate(lvT, wt2);
                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Link Error:" + ex.ToString());
            }
        }
        /// <summary>
        /// The template is added to ServerTemplates only when no entry has the same Id and
        /// UserName, so calling this again adds no duplicate.
        /// </summary>
        private static WebSite.Template CreateTemplate(BizTemplate bt)
        {
            WebSite.Template t = TemplateList.CreateTemplate(bt);
            if (!TemplateList.ServerTemplates.Contains(bt.Id, bt.UserName))
            {
                TemplateList.ServerTemplates.Add(t);
            }
            return t;
        }

        /// <summary>
        /// If the original's ShareLevel is None, a message is shown and the linked copy is returned
        /// unchanged. Otherwise its contents are copied, cleaned, stamped with the current time and
        /// saved. Callers must keep the object that Save returns.
        /// </summary>
        private static BizTemplate SyncTemplate(BizTemplate btOrignal, BizTemplate btLinked)
        {
            if (btOrignal.ShareLevel == (short)ShareLevel.None)
            {
                MessageBox.Show("Sync failed,because the original template is not shared any longer!");
                return btLinked;
            }
            btLinked.Contents = btOrignal.Contents;
            ClearPrivacy(btLinked);
            btLinked.LastModifiedDate = new Csla.SmartDate(DateTime.Now);
            btLinked = btLinked.Save();
            return btLinked;
        }

        /// <summary>
        /// Null or empty contents are left as they are; otherwise they are parsed into a
        /// WebSiteList, cleared, and written back into Contents.
        /// </summary>
        private static void ClearPrivacy(BizTemplate bt)
        {
            if (!String.IsNullOrEmpty(bt.Contents))
            {
                Download.WebSite.WebSiteList wsl = WebSite.Template.GetWSD(bt.Contents);
                wsl.ClearPrivacy();
                bt.Contents = WebSite.Template.GetContent(wsl);
            }
        }


        private void tsmSync_Click(object sender, EventArgs e)
        {
            SyncTemplate(lvTemplate);
            // The list is rebuilt after the sync, so the rows show the updated templates.
            InitializeTemplate();
        }
        /// <summary>
        /// Asks first. The original is fetched by OwnerName and Id; a null result or an empty Guid
        /// is taken to mean the owner deleted it. On success the row's template gets the saved
        /// linked copy. Only the first selected row is processed, and exceptions are caught and
        /// shown.
        /// </summary>
        public static void SyncTemplate(ListView lvT)
        {
            if (MessageBox.Show("Sync operation will replace your template with the link template,do you want to continue?", "Warning", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            BizTemplate bt, newBt;
            foreach (ListViewItem li in lvT.SelectedItems)
            {
                bt = (li.Tag as WebSite.Template).ServerTemplate;
                try
                {
                    newBt = BizTemplate.GetBizTemplate(bt.OwnerName, bt.Id, false);
                    if (newBt != null && newBt.Id != Guid.Empty)
                    {
                        (li.Tag as WebSite.Template).ServerTemplate = SyncTemplate(newBt, bt);
                    }
                    else
                    {
                        MessageBox.Show("Sync failed,Because the original template has been deleted by the owner.");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Sync failed:" + ex.ToString());
                }
                break;
            }
        }

        private void tsmEditContent_Click(object sender, EventArgs e)
        {
            EditContent();
        }
        /// <summary>
        /// Parent must be assigned before this runs, because the editor is opened through it for
        /// the first selected row.
        /// </summary>
        public void EditContent()
        {
            foreach (ListViewItem li in lvTemplate.SelectedItems)
            {
                Parent.ShowWebSiteEditor(li.Tag as WebSite.Template);
                break;
            }
        }

        private void tsmRefresh_Click(object sender, EventArgs e)
        {
            InitializeTemplate();
        }

        private void tsmOpen_Click(object sender, EventArgs e)
        {
            OpenTemplate();
        }
        /// <summary>
        /// Hands the first selected row's template to Parent, which must be assigned.
        /// </summary>
        public void OpenTemplate()
        {
            foreach (ListViewItem li in lvTemplate.SelectedItems)
            {
                Parent.OpenTemplate(li.Tag as WebSite.Template);
                break;
            }
        }
        /// <summary>
        /// This property hides Control.Parent within this class and holds the host window that
        /// opens and edits templates; the host must assign it.
        /// </summary>
        public MDIParent Parent { get; set; }

        private void ucMyTemplate_Load(object sender, EventArgs e)
        {
            // The list is first filled here, on Load, and again on each Refresh.
            InitializeTemplate();
        }

        /// <summary>
        /// Nothing happens unless a handler is attached and a row is selected.
        /// </summary>
        private void lvTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedTemplateChanged != null)
            {
                foreach (ListViewItem li in lvTemplate.SelectedItems)
                {
                    SelectedTemplateChanged(li.Tag as WebSite.Template);
                    break;
                }
            }
        }

        private void tsmImport_Click(object sender, EventArgs e)
        {
            // On null nothing changes. Otherwise the list is rebuilt, the local row with the same
            // LocalPath gets the returned instance as its Tag, and that row is selected.
            WebSite.Template t = WebSite.Template.ImportTemplate();
            if (t != null)
            {
                InitializeTemplate();
                foreach (ListViewItem li in lvTemplate.Groups["lvgLocal"].Items)
                {
                    if ((li.Tag as WebSite.Template).LocalPath == t.LocalPath)
                    {
                        li.Tag = t;
                        li.Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Exports the first selected row's template to a file.
        /// </summary>
        private void tsmExport_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in lvTemplate.SelectedItems)
            {
                (li.Tag as WebSite.Template).SaveTemplate2File(true);
                break;
            }
        }

        /// <summary>
        /// Server rows are refused with a message and no rebuild. A local row is copied into a new
        /// server template with a fresh Guid, the same name, body, share level and owner, and both
        /// dates set to now. It is saved, and then the list is rebuilt.
        /// </summary>
        private void tsmCopy2Server_Click(object sender, EventArgs e)
        {
            WebSite.Template oldT;
            foreach (ListViewItem li in lvTemplate.SelectedItems)
            {
                oldT = li.Tag as WebSite.Template;
                if (oldT.IsServer)
                {
                    MessageBox.Show("This is also a server template.");
                    return;
                }
                // One timestamp is read so the create and last-modified dates are equal.
                DateTime dt = DateTime.Now;
                WebSite.Template copy = new WebSite.Template();
                copy.IsServer = true;
                copy.ServerTemplate = BizTemplate.NewBizTemplate(oldT.UserName, Guid.NewGuid(), false);
                copy.Name = oldT.Name;
                copy.Body = oldT.Body;
                copy.ServerTemplate.CreateDate = new Csla.SmartDate(dt);
                copy.ServerTemplate.LastModifiedDate = new Csla.SmartDate(dt);
                // A null description is stored as an empty string.
                copy.Description = oldT.Description == null ? string.Empty : oldT.Description;
                copy.ShareLevel = oldT.ShareLevel;
                copy.Owner = oldT.Owner;
                copy.SaveTemplate();
                break;
            }
            // Runs after a copy, and also when no row was selected.
            InitializeTemplate();
        }

        private void tsmDelWithFile_Click(object sender, EventArgs e)
        {
            // Same as Delete, but the confirmation names the file, which is then removed for local
            // templates.
            DelTemplate(lvTemplate, true);
        }
    }
}
