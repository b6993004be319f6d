using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SelviBex.Download.WebSite
{
	public class WebSiteList : WebSiteBase
	{
		private List<WebSiteData> itemsField = new List<WebSiteData>();

		private string mType = "SiteList";

		/// <summary>
		/// Parameterless constructor for XmlSerializer; lists built this way have no Node until one
		/// is assigned.
		/// </summary>
		private WebSiteList()
		{
		}

		public WebSiteList(TreeNode tNode)
		{
			Node = tNode;
		}
		/// <summary>
		/// Each item is serialized as its own repeated SiteList element, with no wrapping element.
		/// </summary>
		[Browsable(false)]
		[XmlElement("SiteList")]
		public List<WebSiteData> Items {
			get {
				return itemsField;
			}
			set {
				itemsField = value;
			}
		}
		/// <summary>
		/// Fixed label for the property grid; it has no setter and is never saved.
		/// </summary>
		[XmlIgnore]
		[PropertyOrder(1)]
		[Description("The type of this node")]
		[ReadOnly(true)]
		[Category("Appearance")]
		public string Type {
			get {
				return mType;
			}
		}

		/// <summary>
		/// Stop, Run and ClearPrivacy pass the call on to every site in list order; an empty list
		/// does nothing.
		/// </summary>
		public void Stop()
		{
			foreach (WebSiteData item in Items) {
				item.Stop();
			}
		}

		public void Run()
		{
			foreach (WebSiteData webSiteData in Items) {
				webSiteData.StartThread();
			}
		}

		public void ClearPrivacy()
		{
			foreach (WebSiteData webSiteData in Items) {
				webSiteData.ClearPrivacy();
			}
		}
	}
}
