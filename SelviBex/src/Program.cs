using System;
using System.Windows.Forms;
using SelviBex.Download.Net;
using SelviBex.Services.Core;

namespace SelviBex
{
    static class Program
    {
        /// <summary>
        /// The first argument, if any, is a template file to open once the user has signed in.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message);
            if (args.Length > 0)
            {
                Core.CoreData[CoreDataType.LocalFileToOpen] = args[0];
            }
            // Sets the connection limit and, on first use, the proxy from GlobalSettings.
            NetworkManager.SetConnectionLimit();
            Application.Run(new MDIParent());
        }
    }
}
