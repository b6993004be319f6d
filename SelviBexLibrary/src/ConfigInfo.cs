/*
 * Immutable id and value pair for one configuration row, used as the item type of
 * BizReadOnlyConfigList.
 */
using System;

using Csla;
using Csla.Data;

using SelviBex.DalLinq; 

namespace SelviBex.Library
{
    [Serializable()]
    public class ConfigInfo:ReadOnlyBase<ConfigInfo>
    {
        private string _id;
        private string _value;

        public string Id
        {
            get { return _id; }
        }

        public string Value
        {
            get { return _value; }
        }

        public ConfigInfo(string vid, string vvalue)
        {
            _id = vid;
            _value = vvalue;
        }

        /// <summary>
        /// Returns only the id, so a bound list shows the keys.
        /// </summary>
        public override string ToString()
        {
            return _id ;
        }
    }
}
