using System.Collections.Specialized;

namespace Common.Shared.Settings
{
    /// <summary>
    /// Holds the appSettings collection it is given (ConfigurationManager.AppSettings).
    /// </summary>
    public class ConfigurationWrapper : IConfigurationWrapper
    {
        public ConfigurationWrapper(NameValueCollection appSettings)
        {
            AppSettings = appSettings;
        }

        public NameValueCollection AppSettings { get; }
    }
}
