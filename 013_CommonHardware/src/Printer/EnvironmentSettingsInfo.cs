/*
 * Holds two setup flags as observable properties: whether this is the first boot and whether the
 * initial printer-setup wizard is enabled. Both start true and can be changed by any caller. Each
 * setter notifies only when the value actually changes.
 */
using System.ComponentModel;
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Hardware.Printer
{
    public class EnvironmentSettingsInfo : ModelBase, IEnvironmentSettingsInfo
    {
        #region Fields

        private bool _isFirstBoot;
        private bool _isInitialPrinterSetupWizardEnable;

        #endregion Fields
        #region Constructors

        public EnvironmentSettingsInfo()
        {
            // The backing fields default to false, so these assignments do raise notifications.
            // Nothing can have subscribed yet during construction.
            IsFirstBoot = true;
            IsInitialPrinterSetupWizardEnable = true;
        }

        #endregion Constructors

        #region Methods

        #region Properties

        [Description("Is first boot?")]
        public bool IsFirstBoot
        {
            get => _isFirstBoot;
            set
            {
                if(_isFirstBoot == value)
                    return;

                _isFirstBoot = value;
                NotifyPropertyChanged("", nameof(IsFirstBoot));
            }
        }
        
        [Description("Is Initial Printer Setup wizard enable?")]
        public bool IsInitialPrinterSetupWizardEnable
        {
            get => _isInitialPrinterSetupWizardEnable;
            set
            {
                if(_isInitialPrinterSetupWizardEnable == value)
                    return;
                _isInitialPrinterSetupWizardEnable = value;
                NotifyPropertyChanged("", nameof(IsInitialPrinterSetupWizardEnable));
            }
        }

        #endregion Properties

        #endregion Methods
    }
}
