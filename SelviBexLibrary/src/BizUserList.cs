/*
 * Page of users for administrators, built from the GetUserInfo database function. The fetch reads
 * every row into memory and records the total in RecordCount. It then sorts by LastActiveDate,
 * newest first, and keeps one page.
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
    public class BizUserList : ReadOnlyListBase<BizUserList, UserInfo>
    {
		/// <summary>
		/// Total number of users before paging, for working out the page count.
		/// </summary>
		private int mCount; 

        #region 工厂方法

        /// <summary>
        /// PageIndex is counted from 1; anonymous callers and non-administrators get null.
        /// </summary>
        public static BizUserList GetBizUserList(int iPageIndex, int iPageSize)
        {
            if (!ApplicationContext.User.Identity.IsAuthenticated ||
				(!ApplicationContext.User.IsInRole(SystemRole.Administrator.ToString())) )
			{
				return null; 
			}
            return DataPortal.Fetch<BizUserList>(
            new PageCriteria(iPageIndex,iPageSize));

        }

        public int RecordCount
        {
            get { return mCount; }
            set { mCount = value; }
        }
        #endregion

        #region 工厂方法实现

        private BizUserList() { /* require use of factory method */ }

        [Serializable]
        protected class PageCriteria
        {
            public int PageIndex { get; set; }
            public int PageSize { get; set; }

            public PageCriteria(int iPageIndex, int iPageSize)
            {
                PageIndex = iPageIndex;
                PageSize = iPageSize;
            }
        }

        private void DataPortal_Fetch(PageCriteria criteria)
        {
		  RaiseListChangedEvents = false;
		  var users = new List<UserInfo>(); 
		  using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
        {
             var result = ctx.DataContext.GetUserInfo();
             foreach (var item in result)
             {
                 users.Add(new UserInfo(item.UserName, item.Sid, item.ShowSid,
                     item.CreateDate, item.ExpiredDate,
                     item.LastActiveDate, item.Referee, item.IsRead, item.SysMsg, 
                     item.UserMsg, item.Comment, item.RoleName,item.RefRate,
                     item.PayDate,item.PayRef
                     ));
             }
		  }
		    // Counted before paging, so it covers all users, not just the returned page.
		    RecordCount = users.Count;
			IsReadOnly = false;
			// Skips PageSize*(PageIndex-1) rows: with size 20, page 3 skips 40 and takes rows 41
			// to 60. A page index of 0 gives a negative skip, which Skip treats as zero.
			AddRange(users.OrderByDescending(n=>n.LastActiveDate)
                .Skip (criteria.PageSize*(criteria.PageIndex-1)).Take (criteria.PageSize));
			IsReadOnly = true;
		  RaiseListChangedEvents = true;
		}
		
        #endregion
    }

}
