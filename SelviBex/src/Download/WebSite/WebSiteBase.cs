/*
 * Base class for website tree entries. It holds the name, description, tag and data text that are
 * XML-serialized and edited in a property grid, plus the TreeNode that shows the entry. Grid order
 * comes from the PropertyOrder attributes, which the PropertySorter converter reads. Listeners
 * subscribe through WSPropertyChanged and are notified only when RaiseWSPropertyChange is called,
 * because the setters never raise it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelviBex.Download.Editor;

namespace SelviBex.Download.WebSite
{
	[Serializable]
	[TypeConverter(typeof(PropertySorter))]
	public class WebSiteBase
	{
		private WSPropertyChangedEventHandler WSPropertyChangedEvent;

		public event WSPropertyChangedEventHandler WSPropertyChanged
        {
            // The add and remove accessors lock on the instance, so concurrent subscriptions
            // cannot lose a handler while delegates are combined or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                WSPropertyChangedEvent = (WSPropertyChangedEventHandler)Delegate.Combine(WSPropertyChangedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                WSPropertyChangedEvent = (WSPropertyChangedEventHandler)Delegate.Remove(WSPropertyChangedEvent, value);
            }
        }

		public void RaiseWSPropertyChange()
		{
			// With no subscribers the field is null, so the event is raised only when a handler
			// exists.
			if (WSPropertyChangedEvent != null) {
				WSPropertyChangedEvent();
			}
		}

		private string mName;

		private string mDescription;

		private TreeNode mNode;

		private string tagField;

		private string dataField;
		[Editor(typeof(UIStringEditorControl), typeof(UITypeEditor))]
		[PropertyOrder(0)]
		[Category("Appearance")]
		[Description("Name")]
		[XmlElement]
		public string Name {
			get {
				return mName;
			}
			set {
				mName = value;
			}
		}
		[Editor(typeof(UIStringEditorControl), typeof(UITypeEditor))]
		[Category("Appearance")]
		[XmlElement]
		[PropertyOrder(2)]
		[Description("Description")]
		public string Description {
			get {
				return mDescription;
			}
			set {
				mDescription = value;
			}
		}
		/// <summary>
		/// The node is neither serialized nor shown in the grid, so a deserialized entry has no
		/// node until one is assigned.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public TreeNode Node {
			get {
				return mNode;
			}
			set {
				mNode = value;
			}
		}
		[Category("Data")]
		[XmlElement]
		[Editor(typeof(UIStringEditorControl), typeof(UITypeEditor))]
		[Description("User-defined data associated with the object.")]
		public string Tag {
			get {
				return tagField;
			}
			set {
				tagField = value;
			}
		}
		[Description("User-defined data associated with the object.")]
		[XmlElement]
		[Editor(typeof(UIStringEditorControl), typeof(UITypeEditor))]
		[Category("Data")]
		public string Data {
			get {
				return dataField;
			}
			set {
				dataField = value;
			}
		}
	}
}
