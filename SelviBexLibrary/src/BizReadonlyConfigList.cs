/*
 * Read-only snapshot of every row in the Configs table as ConfigInfo items, loaded in one fetch
 * with no criteria and no authentication check.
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
    public class BizReadOnlyConfigList : ReadOnlyListBase<BizReadOnlyConfigList, ConfigInfo>
    {
        #region 工厂方法

        public static BizReadOnlyConfigList GetConfigs()
        {
            return DataPortal.Fetch<BizReadOnlyConfigList>();
        }

        #endregion

        #region 工厂方法实现

        private BizReadOnlyConfigList() { /* require use of factory method */ }

        private void DataPortal_Fetch()
		{
		  // Events are off during the bulk add, and IsReadOnly is lifted only around AddRange, so
		  // callers never see a half-filled list.
		  RaiseListChangedEvents = false;
		  using (var ctx = ContextManager<SelviBexDataContext>.GetManager("SelviBex"))
        {
            var result = from p in ctx.DataContext.Configs
                         select new ConfigInfo(p.Id, p.Value);
			IsReadOnly = false;
			AddRange(result);
			IsReadOnly = true;
		  }
		  RaiseListChangedEvents = true;
		}
		
        #endregion
    }


}
