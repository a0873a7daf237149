namespace Common.Services
{
    /// <summary>
    /// The action associated with the alert
    /// </summary>
    public enum AlertActionGuiType
    {
        /// <summary>
        /// The underlying values follow declaration order, so new actions belong at the end.
        /// </summary>
        None, // action button will be shown but disabled
        RunWizard, // opens relevant wizard
        SoftwareUpgrade, // start a software upgrade
        SetParameter, // set a parameter based on a parameter defined in the alert. Open an update parameter window to the parameter
        Snooze,
        NoGui,
        SolvatoWarmUpPriorWarmUpPromptAfterOk
    }
}
