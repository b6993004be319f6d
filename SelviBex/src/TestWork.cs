using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SelviBex.Download.Initializer;
using SelviBex.Services;
using SelviBex.Services.Core;

namespace SelviBex
{
    /// <summary>
    /// Runs the start-up tasks (CheckInfoXMLTask, then InitilizeDownloadEngineTask) in the
    /// background; their messages show in the main window's status bar, which is busy meanwhile
    /// and is cleared when they end (an error they reported stays).
    /// </summary>
    public class TestWork : BackgroundWorker
    {
        private readonly Status.SelviBexStatusStrip mStatus;

        public TestWork()
        {
            Form main = (Form)Core.CoreData[CoreDataType.MainUI];
            mStatus = main.Controls.OfType<Status.SelviBexStatusStrip>().First();
            mStatus.IsBusy = true;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            foreach (AbstractInitTask task in new AbstractInitTask[] { new CheckInfoXMLTask(), new InitilizeDownloadEngineTask() })
            {
                task.InitManager = mStatus;
                task.Invoke();
            }
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            mStatus.IsBusy = false;
            mStatus.SetMessage(string.Empty);
            base.OnRunWorkerCompleted(e);
        }
    }
}
