using System.Windows.Forms;
using SelviBex.Download.WebSite;

namespace SelviBex.Command
{
    /// <summary>
    /// Runs a tree: paras[0] is the TreeNode; a list node starts the thread of each site under it, a
    /// site node starts its own.
    /// </summary>
    class RunTreeCommand : CommandBase
    {
        public override CommandFamily Family
        {
            get { return CommandFamily.Command_RunTree; }
        }

        public override void CommandBody(object sender, params object[] paras)
        {
            TreeNode node = paras.Length > 0 ? paras[0] as TreeNode : null;
            if (node == null)
                return;
            // The loaded WebSiteList keeps no items (WebSiteUtility.InitialTree empties it), so
            // the sites are taken from the node's children.
            if (node.Tag is WebSiteList)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.Tag is WebSiteData)
                        (child.Tag as WebSiteData).StartThread();
                }
            }
            else if (node.Tag is WebSiteData)
            {
                (node.Tag as WebSiteData).StartThread();
            }
        }
    }
}
