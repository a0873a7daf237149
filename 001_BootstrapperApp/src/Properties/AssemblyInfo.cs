using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

// Burn's managed host creates the bootstrapper application named by this attribute.
[assembly: BootstrapperApplication(typeof(BootstrapperApp.BootstrapperApp))]
