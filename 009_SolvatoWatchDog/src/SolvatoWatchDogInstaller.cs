/*
 * Registers the watchdog as a Windows service when the assembly runs through the installer
 * tooling, which finds this class through RunInstaller(true).
 */
using System.Configuration.Install;
using System.ComponentModel;
using System.ServiceProcess;


namespace Solvato.WatchDog
{
    [RunInstaller(true)]
    public class SolvatoWatchDogInstaller : Installer
    {
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstallerExtension serviceInstallerExtension;
        private IContainer components = null;

        public SolvatoWatchDogInstaller()
        {
            InitializeComponent();
        }

        private void serviceProcessInstaller_AfterInstall(object sender, InstallEventArgs e)
        {

        }

        private void serviceInstallerExtension_AfterInstall(object sender, InstallEventArgs e)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The service runs as LocalSystem with automatic start mode and is not started right after
        /// install. Its ServiceName matches the name the service itself sets.
        /// </summary>
        private void InitializeComponent()
        {
            serviceProcessInstaller = new ServiceProcessInstaller();
            serviceInstallerExtension = new ServiceInstallerExtension();
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            serviceProcessInstaller.Password = null;
            serviceProcessInstaller.Username = null;
            serviceProcessInstaller.AfterInstall += new InstallEventHandler(serviceProcessInstaller_AfterInstall);
            serviceInstallerExtension.Description = "This is the cyclone and solvato gui service watch dog for Solvato printers.";
            serviceInstallerExtension.DisplayName = "Cyclone and Solvato GUI Watch Dog";
            serviceInstallerExtension.FailRebootMessage = null;
            serviceInstallerExtension.FailRunCommand = null;
            serviceInstallerExtension.ResetFailCountAfterInSeconds = -1;
            serviceInstallerExtension.ServiceName = "Solvato.WatchDog";
            serviceInstallerExtension.StartAfterInstall = false;
            serviceInstallerExtension.StartType = ServiceStartMode.Automatic;
            serviceInstallerExtension.AfterInstall += new InstallEventHandler(serviceInstallerExtension_AfterInstall);
            Installers.AddRange(new Installer[] {
            this.serviceProcessInstaller,
            this.serviceInstallerExtension});
        }
    }
}
