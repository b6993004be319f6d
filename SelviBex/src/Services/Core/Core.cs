using System.Collections.Generic;
using System.ComponentModel;

namespace SelviBex.Services.Core
{
    /// <summary>
    /// What the main window and the panels share through Core.CoreData.
    /// </summary>
    public enum CoreDataType
    {
        MainUI,
        DockPanel,
        LocalFileToOpen
    }

    /// <summary>
    /// The registry the main window and the panels share; setting an entry raises PropertyChanged
    /// with the entry's name.
    /// </summary>
    public class CoreData
    {
        private readonly Dictionary<CoreDataType, object> mData = new Dictionary<CoreDataType, object>();

        public static event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An entry never set reads as null.
        /// </summary>
        public object this[CoreDataType type]
        {
            get
            {
                object value;
                mData.TryGetValue(type, out value);
                return value;
            }
            set
            {
                mData[type] = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(type.ToString()));
                }
            }
        }
    }

    public static class Core
    {
        public static readonly CoreData CoreData = new CoreData();
    }
}
