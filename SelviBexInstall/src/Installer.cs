/*
 * Runs as an installer class during setup: after the base install steps finish, it reads the
 * target directory passed to the installer and starts the installed SelviBex.exe from there.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;

namespace SelviBex.Install
{
  /// <summary>
  /// RunInstaller(true) lets install tools find and run this class.
  /// </summary>
  [RunInstaller(true)]
  public class Installer : System.Configuration.Install.Installer
  {
    private System.ComponentModel.IContainer components;

    public Installer()
    {
      InitializeComponent();
    }

    public Installer(System.ComponentModel.IContainer container)
    {
      container.Add(this);
      InitializeComponent();
    }

    protected override void OnAfterInstall(IDictionary savedState)
    {
      base.OnAfterInstall(savedState);
      // The "targetdir" parameter must be supplied; a missing key gives null, and ToString then
      // throws.
      var targetDir = Context.Parameters["targetdir"].ToString();
      System.Diagnostics.Process.Start(System.IO.Path.Combine(targetDir, "SelviBex.exe"));
    }

    /// <summary>
    /// Disposes the component container built in InitializeComponent.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }

  }
}
