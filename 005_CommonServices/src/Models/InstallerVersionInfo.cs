using Common.Services.Interfaces;

namespace Common.Services.Models
{

    /// <summary>
    /// Stores the some of the fields returned from <see cref="IInstallerVersionInfo"/>
    /// </summary>
    public class InstallerVersionInfo : IInstallerVersionInfo
    {
        /// <summary>
        /// User friendly name
        /// </summary>
        public string UserFriendlyName { get; set; }

        /// <summary>
        /// Name of the installation files
        /// </summary>
        public string VersionName { get; set; }

        /// <summary>
        /// Arrived installation - all the information about them if there
        /// </summary>
        public ArrivedInstallationFileVerion ArrivedInstallationFileVerion { get; set; }

        /// <summary>
        /// Is it a JobManager File
        /// </summary>
        public bool IsJobManagerFile { get; set; }
    }
}
