namespace Common.Services
{
    public enum InitialPrinterSetupWizardStatus
    {
        /// <summary>
        /// None is zero, meaning the wizard has not run.
        /// </summary>
        None = 0,       // InitialPrinterSetupWizardStatus is none
        Succeeded,      // InitialPrinterSetupWizardStatus succeeded
        Failed,          // InitialPrinterSetupWizardStatus failed
    }
}
