/*
 * Read-only list of the role names one user holds in the UsersInRoles table. GetUserRoles returns
 * null to unauthenticated callers and otherwise fetches through the data portal. Add and Remove
 * let code change the in-memory list while it stays read-only for everything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.Data;
using Csla.Validation;

using SelviBex.DalLinq; 


namespace SelviBex.Library
{
    [Serializable()]
    public class BizReadOnlyUserRoleList: ReadOnlyListBase<BizReadOnlyUserRoleList,string>
    {

        #region 自定义方法

        /// <summary>
        /// Lifts IsReadOnly for this call only, so the list can be changed through these two
        /// methods alone; nothing is written back to the database.
        /// </summary>
        public void Add(string role)
        {
            IsReadOnly = false;
            base.Add(role);
            IsReadOnly = true;
        }

        /// <summary>
        /// Returns false when the role is not in the list, as the base Remove does.
        /// </summary>
        public bool Remove(string role)
        {
            IsReadOnly = false;
          bool result =  base.Remove(role);
            IsReadOnly = true;
            return result;
        }
        #endregion

        #region 工厂方法

        public static BizReadOnlyUserRoleList GetUserRoles(string userName)
        {
           if (!ApplicationContext.User.Identity.IsAuthenticated)
			{
				return null; 
			}
            return DataPortal.Fetch<BizReadOnlyUserRoleList>(
            new SingleCriteria<BizReadOnlyUserRoleList,string>(userName));
        }

        #endregion

        #region 工厂方法实现

        private BizReadOnlyUserRoleList() { /* require use of factory method */ }

        private void DataPortal_Fetch(SingleCriteria<BizReadOnlyUserRoleList,string> criteria)
        {
		  RaiseListChangedEvents = false;
		  using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
        {
            // Roles are matched by user name; a user with no rows gives an empty list, not null.
            var result = from p in ctx.DataContext.UsersInRoles
                         where p.UserName == criteria.Value
                         select p.RoleName;
			IsReadOnly = false;
			AddRange(result);
			IsReadOnly = true;
		  }
		  RaiseListChangedEvents = true;
		}
		
        #endregion
    }
}
