/*
 * Lists shared templates in a grouped list view, paged by the ucPage control docked below it, with
 * a context menu whose items depend on the selected row's group. RefreshList fetches one page of
 * shared templates, gives the total count to the pager, adds server templates owned by other
 * users, and hands the result to ucMyTemplate to fill the view. Load does the first fill and then
 * registers RefreshList as the pager's callback, so each page link refetches. Delete, Link and
 * Sync pass the list view to ucMyTemplate helpers that act on its selection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelviBex.WebSite;
using SelviBex.Library;
using SelviBex.Services.Controls;
using Csla;

namespace SelviBex.User
{
    public partial class ucServerTemplate : UserControl
    {
        public ucServerTemplate()
        {
            InitializeComponent();
        }

        public void RefreshList()
        {
            lvTemplate.Items.Clear();
            int count = 0;
            // The pager's current page and size choose the slice; count returns the total, from
            // which the pager derives its page count, e.g. count 5 with the designer's PageSize 2
            // gives 3 pages.
            TemplateDic dic = TemplateList.GetShareTemplate(ucPage1.PageIndex, ucPage1.PageSize, out count);
            ucPage1.Count = count;
            // With zero or one page the pager is hidden.
            ucPage1.Visible = ucPage1.PageCount > 1;
            // Server templates owned by someone other than the signed-in user are added to the
            // same fetched page.
            foreach (Template t in TemplateList.ServerTemplates)
            {
                if (t.Owner != Csla.ApplicationContext.User.Identity.Name)
                {
                    dic.Add(t);
                }
            }
            ucMyTemplate.IniServerTemplateListView(dic, lvTemplate);
        }

        private void cmsTemplate_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With nothing selected only Refetch stays visible.
            if (lvTemplate.SelectedItems.Count < 1)
            {
                tsmtDelete.Visible = false;
                tsmLink.Visible = false;
                tsmSync.Visible = false;
                tss0.Visible = false;
                return;
            }
            Template t = lvTemplate.SelectedItems[0].Tag as Template;
            // Every branch breaks, so only the first selected row's group decides: server shows
            // Delete, linked shows Delete and Sync, and a friend's shows Link only when its share
            // level isn't None.
            foreach (ListViewItem it in lvTemplate.SelectedItems)
            {
                if (it.Group == lvTemplate.Groups["lvgServer"])
                {
                    tsmtDelete.Visible = true;
                    tsmLink.Visible = false;
                    tsmSync.Visible = false;
                    break;
                }
                else if (it.Group == lvTemplate.Groups["lvgLinked"])
                {
                    tsmtDelete.Visible = true;
                    tsmLink.Visible = false;
                    tsmSync.Visible = true;
                    break;
                }
                else if (it.Group == lvTemplate.Groups["lvgFriend"])
                {
                    tsmtDelete.Visible = false;
                    tsmLink.Visible = t.ShareLevel!= ShareLevel.None;
                    tsmSync.Visible = false;
                    break;
                }
                else
                {
                    // Rows in any other group leave item visibility as it was at the previous
                    // opening.
                    break;
                }
            }
            tss0.Visible = true;
        }

        private void ucServerTemplate_Load(object sender, EventArgs e)
        {
            this.RefreshList();
            this.ucPage1.RefreshData = new ucPage.RefreshPage(RefreshList);
        }

        private void tsmtDelete_Click(object sender, EventArgs e)
        {
            ucMyTemplate.DelTemplate(lvTemplate, false);
        }
        private void tsmLink_Click(object sender, EventArgs e)
        {
            ucMyTemplate.LinkTemplate(lvTemplate);
        }

        private void tsmSync_Click(object sender, EventArgs e)
        {
            ucMyTemplate.SyncTemplate(lvTemplate);
        }

        private void lvTemplate_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewSorter.SortListView(lvTemplate, e);
        }

        private void tsmRefresh_Click(object sender, EventArgs e)
        {
            RefreshList();
        }

    }
}
