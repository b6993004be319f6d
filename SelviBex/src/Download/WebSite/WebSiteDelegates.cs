using System.Windows.Forms;

namespace SelviBex.Download.WebSite
{
	/// <summary>
	/// A node's data was changed through the property grid or one of its editors.
	/// </summary>
	public delegate void WSPropertyChangedEventHandler();

	public delegate void WebSiteStatusChangedEventHandler(TreeNode node, string Name, RunningStatus Status);

	public delegate void LinkStatusChangedEventHandler(WebSiteLink link);

	/// <summary>
	/// A verification code was read from the validation window.
	/// </summary>
	public delegate void GetCodeEventHandler(string sCode);
}
