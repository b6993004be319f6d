using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

namespace InstallHost
{
    /// <summary>
    /// An example host of SelviBex.Install.dll doing installutil's part: InstallHost.exe ASSEMBLY TARGETDIR.
    /// Mono's InstallContext keeps the "/" of "/targetdir=" and lower-cases the value, so Context.Parameters
    /// is filled directly; Mono's Installer.Install is empty, so, as Mono's installutil does, the steps of
    /// the install are called by reflection.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            foreach (var type in Assembly.LoadFrom(args[0]).GetTypes())
            {
                var run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (run == null || !run.RunInstaller) continue;
                var installer = (Installer)Activator.CreateInstance(type);
                installer.Context = new InstallContext();
                installer.Context.Parameters["targetdir"] = args[1];
                var state = new Hashtable();
                foreach (var step in new[] { "OnBeforeInstall", "Install", "OnAfterInstall" })
                    type.GetMethod(step, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(installer, new object[] { state });
            }
        }
    }
}
