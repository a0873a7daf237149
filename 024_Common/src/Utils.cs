/*
 * Works out where the log and metadata folders live on this machine and serves them from one
 * shared, lazily created instance. The constructor takes the machine name from a subkey of a
 * registry key under HKEY_LOCAL_MACHINE and builds the embedded logs folder from it. It reads the
 * other folder paths from application settings. getLogsFolderPath turns a file type into one of
 * these stored paths, and getMachineName supplies the name used in archive file names.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Configuration;

namespace Common
{
    public enum E_FileType
    {
        JobManagerLogs,
        EmbeddedLogs,
        InstallerLogs,
        Metadata,
        Unknown
    }

    

    public class Utils
    {
        private const string RegistryKey = @"SOFTWARE\WOW6432Node\Brisavia Ltd.";
        private static Utils instance = null;
        private string machineName;
        private string embeddedLogsFolder;
        private string jmLogsFolder;
        private string installerLogsFolder;
        private string metadataFolder;

        /// <summary>
        /// The instance is built on the first call and reused after that; if the constructor
        /// throws, instance stays null, so the next call runs the registry and folder checks again.
        /// </summary>
        public static Utils getInstance()
        {
            if (instance == null)
            {
                instance = new Utils();
            }

            return instance;
        }

        private Utils()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey))
            {
                if (key != null)
                {
                    // Get the first sub key. There should be only one.
                    if (key.GetSubKeyNames().Any())
                    {
                        // When several subkeys exist, only the first name returned is used as the
                        // machine name.
                        this.machineName = key.GetSubKeyNames().First();
                    }
                }
            }

            if (this.machineName == string.Empty)
            {
                throw new Exception("No installed printers were found");
            }

            // For example, a subkey named X gives the folder C:\X\Log.
            this.embeddedLogsFolder = string.Format(@"C:\{0}\Log", this.machineName);

            if (!Directory.Exists(this.embeddedLogsFolder))
            {
                throw new Exception("Embedded logs directory was not found in machine. Path: '" + this.embeddedLogsFolder + "'");
            }

            this.jmLogsFolder = ConfigurationManager.AppSettings["JMLogsFolder"];

            if (!Directory.Exists(this.jmLogsFolder))
            {
                throw new Exception("Job Manager logs directory was not found in machine. Path: '" + this.jmLogsFolder + "'");
            }

            // These two paths are stored without the existence checks applied to the two folders
            // above.
            this.installerLogsFolder = ConfigurationManager.AppSettings["InstallerLogsFolder"];
            this.metadataFolder = ConfigurationManager.AppSettings["MetadataFolder"];
        }

        public string getMachineName()
        {
            return this.machineName;
        }

        /// <summary>
        /// Maps each file type to its stored folder; Unknown, or any value outside the enum,
        /// reaches the default case and throws ArgumentException.
        /// </summary>
        public string getLogsFolderPath(E_FileType logFileType)
        {
            switch (logFileType)
            {
                case E_FileType.JobManagerLogs:
                    return this.jmLogsFolder;
                case E_FileType.EmbeddedLogs:
                    return this.embeddedLogsFolder;
                case E_FileType.InstallerLogs:
                    return this.installerLogsFolder;
                case E_FileType.Metadata:
                    return this.metadataFolder;
                default:
                    throw new ArgumentException("Unknown file type!");
            }
        }
    }
}
