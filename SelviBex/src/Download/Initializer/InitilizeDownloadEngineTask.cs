/*
 * Startup task that only posts the download-engine init message through InitManager, which must be
 * set before Invoke; ResultObject stays unset.
 */
using System.Windows.Forms;
using SelviBex.Services;
using SelviBex.Download.WebSite;
using System.IO.Compression;
using SelviBex.Services.Properties;

namespace SelviBex.Download.Initializer
{
    public class InitilizeDownloadEngineTask : AbstractInitTask
    {
        protected override void JobContent()
        {
            InitManager.SetMessage(GlobalResources.InitDownloadEngine);
        }
    }
}
