/*
 * Registers the watchdog as a Windows service for the install tooling that RunInstaller(true)
 * exposes this class to. InitializeComponent adds a process installer running under LocalSystem
 * and a service installer set to start automatically.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using Common.Shared.Services;

namespace JobManager.Service.WatchDog
{
    [RunInstaller(true)]
    [DesignerCategory("")]
    public class JobManagerWatchDogInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstallerExtension serviceInstallerExtension;

        public JobManagerWatchDogInstaller()
        {
            InitializeComponent();
        }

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
            serviceProcessInstaller = new ServiceProcessInstaller();
            serviceInstallerExtension = new ServiceInstallerExtension();
                
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            serviceProcessInstaller.Password = null;
            serviceProcessInstaller.Username = null;
                
            serviceInstallerExtension.Description = "This is the job manager service watch dog for PolyJet printers.";
            serviceInstallerExtension.DisplayName = "ZalneVik PolyJet Job Manager Watch Dog";
            serviceInstallerExtension.ServiceName = "MIVOVEX.JobManager.WatchDog";
            serviceInstallerExtension.StartType = ServiceStartMode.Automatic;

            Installers.AddRange(new Installer[] {
            this.serviceProcessInstaller,
            this.serviceInstallerExtension});
        }
    }
}
