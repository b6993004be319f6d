using System.ComponentModel;
using System.Windows.Forms;

namespace SelviBex.WebSite
{
	/// <summary>
	/// The tree of a template: the site list at the root, its sites, and their pages (which may
	/// hold further pages). Each node's Tag is its WebSiteList, WebSiteData or WebSiteLink.
	/// </summary>
	public class WebSiteTreeView : TreeView
	{
		public WebSiteTreeView()
		{
		}

		public WebSiteTreeView(IContainer container) : this()
		{
			container.Add(this);
		}
	}
}
