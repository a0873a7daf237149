namespace Common.Business
{
    /// <summary>
    /// Environment settings wizard pages in the order they are shown.
    /// </summary>
    public enum EnvironmentSettingsWizardStage
    {
        LanguageSettings,
        DateTimeSettings,
        PrinterModelSerialNumberHostnameSettings,
        NetworkSettings,
        Finish
    }
}
