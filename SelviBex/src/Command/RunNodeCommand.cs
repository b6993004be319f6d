using SelviBex.Download.WebSite;

namespace SelviBex.Command
{
    /// <summary>
    /// Runs one page: paras[0] is the WebSiteLink, run on a thread of its own.
    /// </summary>
    class RunNodeCommand : CommandBase
    {
        public override CommandFamily Family
        {
            get { return CommandFamily.Command_RunNode; }
        }

        public override void CommandBody(object sender, params object[] paras)
        {
            WebSiteLink link = paras.Length > 0 ? paras[0] as WebSiteLink : null;
            if (link != null)
                link.RunLinkNewThread();
        }
    }
}
