/*
 * Observable pair of settable flags: first boot and whether the initial setup wizard is enabled.
 */
using System.ComponentModel;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IEnvironmentSettingsInfo : INotifyPropertyChanged
    {
        bool IsFirstBoot { get; set; }
        public bool IsInitialPrinterSetupWizardEnable { get; set; }
    }
}
