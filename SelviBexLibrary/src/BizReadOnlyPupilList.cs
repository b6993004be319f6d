/*
 * Read-only list of PupilInfo items built from the rows of the GetMyPupil database function for
 * one user name. GetPupils returns null to unauthenticated callers instead of fetching. Otherwise
 * the data portal runs DataPortal_Fetch, which fills the list in one pass.
 */
using System;
using System.Linq;
using Csla;
using Csla.Data;
using Csla.Validation;

using SelviBex.DalLinq; 

namespace SelviBex.Library 
{
    [Serializable()]
    public class BizReadOnlyPupilList : ReadOnlyListBase<BizReadOnlyPupilList, PupilInfo>
    {
        #region 工厂方法

        public static BizReadOnlyPupilList GetPupils(string userName)
        {
            if (!ApplicationContext.User.Identity.IsAuthenticated)
			{
				return null; 
			}
            return DataPortal.Fetch<BizReadOnlyPupilList>(
            new SingleCriteria<BizReadOnlyPupilList,string> (userName));
        }

        #endregion

        #region 工厂方法实现

        private BizReadOnlyPupilList() { /* require use of factory method */ }

        private void DataPortal_Fetch(SingleCriteria<BizReadOnlyPupilList, string> criteria)
        {
		  // Change events are off during the load, so AddRange raises no notification per item;
		  // they are switched back on after the context is disposed.
		  RaiseListChangedEvents = false;
		
		  using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
        {
            var result = from p in ctx.DataContext.GetMyPupil(criteria.Value)
                         select new PupilInfo(p.UserName,p.Sid,p.ShowSid,p.RoleName,p.PayRef);
			// IsReadOnly is lifted only around AddRange, so the list stays closed to callers.
			IsReadOnly = false;
			AddRange(result);
			IsReadOnly = true;
		  }
		  RaiseListChangedEvents = true;
		}
		
        #endregion
    }
}
