using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelviBex.Download.Editor;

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
		/// Once in a tree the sites and pages live in the nodes (WebSiteUtility empties these
		/// lists), so a list with a Node reads them back from its node's children.
		/// </summary>
		[Browsable(false)]
		[XmlElement("SiteList")]
		public List<WebSiteData> Items {
			get {
				if (Node != null) {
					itemsField = Node.Nodes.Cast<TreeNode>().Where(n => n.Tag is WebSiteData).Select(n => {
						WebSiteData site = (WebSiteData)n.Tag;
						site.Links = Links(n);
						return site;
					}).ToList();
				}
				return itemsField;
			}
			set {
				itemsField = value;
			}
		}
		static List<WebSiteLink> Links(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Where(n => n.Tag is WebSiteLink).Select(n => {
				WebSiteLink link = (WebSiteLink)n.Tag;
				link.LinkList = Links(n);
				return link;
			}).ToList();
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
