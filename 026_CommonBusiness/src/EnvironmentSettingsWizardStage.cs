/*
 * Environment settings wizard steps, numbered 0 to 4 up to Finish; the short names after Finish
 * alias the first four.
 */
namespace Common.Business
{
    public enum EnvironmentSettingsWizardStage
    {
        LanguageSettings,
        DateTimeSettings,
        PrinterModelSerialNumberHostnameSettings,
        NetworkSettings,
        Finish,
        Language = LanguageSettings,
        DateAndTime = DateTimeSettings,
        PrinterModelSerialNumberHostname = PrinterModelSerialNumberHostnameSettings,
        Network = NetworkSettings
    }
}
