using System;
using System.Data.SqlClient;
using System.Linq;
using Csla;
using Csla.Data;

namespace SelviBex.Library
{
    [Serializable()]
    public class BizTemplateList : Csla.EditableRootListBase<BizTemplate>
    {

        #region Factory Methods

        /// <summary>
        /// The user's own templates followed by the templates linked from other owners.
        /// </summary>
        public static BizTemplateList GetBizTemplateList(string username)
        {
            if (!Csla.ApplicationContext.User.Identity.IsAuthenticated)
            { return null; }
            return Csla.DataPortal.Fetch<BizTemplateList>(new Csla.SingleCriteria<BizTemplateList, string>(username));
        }

        /// <summary>
        /// A page of templates shared with the signed-in user. That user is taken from the
        /// application context, not from a parameter.
        /// </summary>
        public static BizTemplateList GetBizTemplateList(int iPageIndex, int iPageSize)
        {
            if (!Csla.ApplicationContext.User.Identity.IsAuthenticated)
            { return null; }
            return Csla.DataPortal.Fetch<BizTemplateList>(new PageCriteria(iPageIndex, iPageSize));
        }

        #endregion

        #region 结构函数

        private BizTemplateList()
        {
            AllowEdit = true;
            AllowNew = true;
            AllowRemove = true;
        }
        #endregion

        #region 修改操作
        private int mCount;

        /// <summary>
        /// The total row count reported by GetShareTemplatePages, not the number of loaded items;
        /// it stays 0 after a fetch by user name. Count gives the number of loaded items.
        /// </summary>
        public int RecordCount
        {
            get { return mCount; }
            set { mCount = value; }
        }
        #endregion

        #region 访问方法


        private void DataPortal_Fetch(Csla.SingleCriteria<BizTemplateList, string> criteria)
        {
            Fetch(criteria.Value);
        }

        private void DataPortal_Fetch(PageCriteria criteria)
        {
            RaiseListChangedEvents = false;
            using (var ctx = Csla.Data.ContextManager<DalLinq.SelviBexDataContext>.GetManager("SelviBex"))
            {
                // The procedure takes page size before page index, the reverse of the PageCriteria
                // constructor.
                var templates = ctx.DataContext.GetShareTemplate(Csla.ApplicationContext.User.Identity.Name, criteria.PageSize, criteria.PageIndex);
                foreach (var template in templates)
                {
                    this.Add(
                        BizTemplate.NewBizTemplate(false, template.UserName, template.TemplateId,
                    template.Name, template.Description, template.Contents.Value, template.UserName, template.ShowSid ? template.Sid.ToString() : template.UserName,
                    template.ShareLevel, template.Grade, template.CreateDate, template.LastModifiedDate)
                );    
                }
                
                // Single throws unless exactly one row comes back, and Value throws if the
                // returned count is null.
                this.RecordCount = ctx.DataContext.GetShareTemplatePages(Csla.ApplicationContext.User.Identity.Name, criteria.PageSize).Single().RowCount.Value;
            }
            RaiseListChangedEvents = true;
        }

        private void Fetch(string userName)
        {
            RaiseListChangedEvents = false;
            using (var ctx = Csla.Data.ContextManager<DalLinq.SelviBexDataContext>.GetManager("SelviBex"))
            {
                // The first NewBizTemplate argument marks links: false for own templates, true for
                // linked ones. Links show the owner's name, or the owner's Sid when the owner
                // allows it.
                var templates = ctx.DataContext.GetMyTemplate(null, userName);
                foreach (var template in templates)
                {
                    this.Add(
                    BizTemplate.NewBizTemplate(false, template.UserName, template.TemplateId,
                    template.Name, template.Description, template.Contents.Value, template.UserName, template.ShowSid ? template.Sid.ToString() : template.UserName,
                    template.ShareLevel, template.Grade, template.CreateDate, template.LastModifiedDate));
                }

                var links = ctx.DataContext.GetMyLinkTemplate(null, userName);
                foreach (var link in links)
                {
                    this.Add(
                    BizTemplate.NewBizTemplate(true, link.UserName, link.TemplateId,
                    link.Name, link.Description, link.Contents.Value, link.OwnerName, link.OwnerShowSid ? link.OwnerSid.ToString() : link.OwnerName,
                    link.ShareLevel, link.Grade, link.CreateDate, link.LastModifiedDate));
                }
            }
            RaiseListChangedEvents = true;
        }

        protected static void AddObjectAuthorizationRules()
        {
            // Create, edit and delete on the list are granted only to the Server role.
            Csla.Security.AuthorizationRules.AllowCreate(typeof(BizTemplateList), SelviBex.Library.SystemRole.Server.ToString());
            Csla.Security.AuthorizationRules.AllowEdit(typeof(BizTemplateList), SelviBex.Library.SystemRole.Server.ToString());
            Csla.Security.AuthorizationRules.AllowDelete(typeof(BizTemplateList), SelviBex.Library.SystemRole.Server.ToString());
        }
        /// <summary>
        /// Serializable so it can travel with the fetch request through the data portal.
        /// </summary>
        [Serializable()]
        protected class PageCriteria
        {
            public int PageIndex { get; set; }

            public int PageSize { get; set; }

            public PageCriteria(int iPageIndex, int iPageSize)
            {
                this.PageIndex = iPageIndex;
                this.PageSize = iPageSize;
            }

        }
        #endregion
    }
}
