using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviBex.Library
{
    /// <summary>
    /// List of <see cref="RoleInfo"/> objects
    /// </summary>
    [Serializable()]
    public class BizReadOnlyRoleList : Csla.ReadOnlyListBase<BizReadOnlyRoleList, RoleInfo>
    {
        #region Factory Methods

        /// <summary>
        /// 获取所有的BizRole对象
        /// </summary>
        /// <returns>包含BizRole的集合</returns>
        public static BizReadOnlyRoleList GetBizRoleList()
        {
            // Unauthenticated callers get null rather than an empty list.
            if (!Csla.ApplicationContext.User.Identity.IsAuthenticated)
            { return null; }
            return Csla.DataPortal.Fetch<BizReadOnlyRoleList>();
        }

        /// <summary>
        /// 获取指定的BizRole对象
        /// </summary>
        /// <param name="name">要获取的BizRole的Name</param>
        /// <returns>匹配请求的BizRole对象</returns>
        public static BizReadOnlyRoleList GetBizRoleList(string name)
        {
            if (!Csla.ApplicationContext.User.Identity.IsAuthenticated)
            { return null; }
            // A null or empty name is not a filter here: Fetch then loads every role.
            return Csla.DataPortal.Fetch<BizReadOnlyRoleList>(new Csla.SingleCriteria<BizReadOnlyRoleList, string>(name));
        }

        #endregion

        #region MyRegion

        /// <summary>
        /// The role is saved to the database before it is added locally, so an exception from Save
        /// leaves the list without the new entry. Returns null and saves nothing when nobody is
        /// signed in.
        /// </summary>
        public RoleInfo AddBizRole(string name, string description)
        {
            if (!Csla.ApplicationContext.User.Identity.IsAuthenticated)
            { return null; }
            RoleInfo roleInfo = new RoleInfo(name, description);
            // The list is read-only outside this bracket, and list-changed events stay off while
            // the flags are switched.
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;
            try
            {
                BizRole bizRole = BizRole.NewBizRole();
                bizRole.RoleName = roleInfo.Name;
                bizRole.Description = roleInfo.Description;
                bizRole.Save();
                this.Add(roleInfo);
            }
            finally
            {
                this.IsReadOnly = true;
                this.RaiseListChangedEvents = true;
            }
            return roleInfo;
        }

        /// <summary>
        /// The role is deleted by name in the database first, and the local entry is removed
        /// afterwards. Remove only affects the list if the RoleInfo passed in is one of its items.
        /// </summary>
        public void DeleteBizRole(RoleInfo roleInfo)
        {
            if (!Csla.ApplicationContext.User.Identity.IsAuthenticated)
            { return; }
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;
            try
            {
                // This throws when no role has the name, and the local entry is then kept.
                BizRole.DeleteBizRole(roleInfo.Name);
                this.Remove(roleInfo);
            }
            finally
            {
                this.IsReadOnly = true;
                this.RaiseListChangedEvents = true;
            }
        }

        #endregion

        #region Data Access

        private BizReadOnlyRoleList()
        { }

        private void DataPortal_Fetch()
        {
            // An empty name means no filter.
            Fetch("");
        }


        private void DataPortal_Fetch(Csla.SingleCriteria<BizReadOnlyRoleList, string> criteria)
        {
            Fetch(criteria.Value);
        }

        private void Fetch(string roleName)
        {
            RaiseListChangedEvents = false;
            using (var ctx = Csla.Data.ContextManager<DalLinq.SelviBexDataContext>.GetManager("SelviBex"))
            {
                // Null or empty loads every role. Otherwise only roles with exactly this name are
                // loaded.
                if (string.IsNullOrEmpty(roleName))
                {
                    var roles =
                    from p in ctx.DataContext.Roles
                    select new RoleInfo(p.RoleName, p.Description);   
                    // AddRange needs the list writable, so read-only is lifted only around it.
                    this.IsReadOnly = false;
                    this.AddRange(roles);
                    this.IsReadOnly = true;
                } 
                else
                {
                    var roles =
                    from p in ctx.DataContext.Roles
                    where p.RoleName == roleName
                    select new RoleInfo(p.RoleName, p.Description);   
                    this.IsReadOnly = false;
                    this.AddRange(roles);
                    this.IsReadOnly = true;
                }
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
