using System;
using System.Configuration;
using System.IO;

namespace Common.Shared
{
    /// <summary>
    /// The data folder is the appSettings value of the key (environment variables expanded), or
    /// a folder named after the key under the common application data folder.
    /// </summary>
    public class DatabasesPathHelper : IDatabasesPathHelper
    {
        public string GetPolyJetServiceDataPath(string dataFolderKey)
        {
            var configuredFolder = ConfigurationManager.AppSettings[dataFolderKey];
            if (!string.IsNullOrWhiteSpace(configuredFolder))
            {
                return Environment.ExpandEnvironmentVariables(configuredFolder);
            }

            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Brisavia", dataFolderKey);
        }

        public string GetPolyJetServerDatabasePath(string dataFolderKey)
        {
            return Path.Combine(GetPolyJetServiceDataPath(dataFolderKey), "Database");
        }

        public string GetPolyJetServerDatabaseBackupPath(string dataFolderKey)
        {
            return Path.Combine(GetPolyJetServerDatabasePath(dataFolderKey), "Backup");
        }
    }
}
