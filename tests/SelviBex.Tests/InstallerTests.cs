using System.CodeDom.Compiler;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Threading;
using Xunit;

namespace SelviBex.Tests
{
    public class InstallerTests
    {
        // Mono's installutil calls OnAfterInstall by reflection but never fills Context, so the test
        // plays the host that passes /targetdir.
        [Fact]
        public void AfterInstallStartsSelviBexFromTargetDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "selvibex-install-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string marker = Path.Combine(dir, "started.txt");
            // The exe only writes the marker, so the marker's existence shows the installer
            // started a process from targetdir.
            var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(dir, "SelviBex.exe") };
            var result = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class P { static void Main() { System.IO.File.WriteAllText(@\"" + marker + "\", \"started\"); } }");
            Assert.False(result.Errors.HasErrors);

            var installer = new SelviBex.Install.Installer { Context = new InstallContext() };
            installer.Context.Parameters["targetdir"] = dir;
            // OnAfterInstall is protected on Installer, hence the reflection call.
            Reflect.Call(installer, "OnAfterInstall", new Hashtable());
            // The start is not awaited, so poll up to 100 × 100 ms = 10 s for the marker.
            for (int i = 0; i < 100 && !File.Exists(marker); i++) Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }
    }
}
