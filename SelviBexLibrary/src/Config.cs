/*
 * Static lookup of configuration values by id, backed by a BizReadOnlyConfigList that is loaded on
 * first use and then kept in a static field.
 */
using Csla;
using Csla.Validation;
using Csla.Data;

using SelviBex.DalLinq; 

namespace SelviBex.Library
{
    /// <summary>
    /// 获得配置系数的类
    /// </summary>
    public class Config
    {
        static BizReadOnlyConfigList mConfigList;

        private static BizReadOnlyConfigList ConfigList
        {
            get
            {
                // Loaded once; because the cached list is never replaced, later changes to the
                // table are not seen.
                if (mConfigList == null)
                {
                    mConfigList = BizReadOnlyConfigList.GetConfigs();
                }
                return mConfigList;
            }
        }

        public static string GetConfig(string id)
        {
            // Linear scan where the first match wins; an unknown id gives an empty string, not
            // null.
            foreach (var item in ConfigList)
            {
                if (item.Id == id)
                    return item.Value;
            }
            return string.Empty;
        }
    }
}
