using System;
using System.IO;

namespace Common.DataAccess
{
    /// <summary>Folders of the installed back end: its data folder and the folder of the shipped template databases.</summary>
    public static class PlatformSettings
    {
        /// <summary>Folder of the live databases and configuration files, shared with the user interface.</summary>
        public static string DataFolderPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Brisavia", "Cyclone");

        /// <summary>Database folder beside the program, where the template databases ship.</summary>
        public static string DefaultDatabaseFolder => Path.Combine(InstallationFolder, "Database");

        /// <summary>Folder of the running program, without a trailing separator: callers append relative paths that start with one.</summary>
        public static string InstallationFolder => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        /// <summary>The user's desktop, where service data is saved locally.</summary>
        public static string DesktopFolder => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        /// <summary>Log files of the back end, in the data folder (the folder the user interface opens as its log folder).</summary>
        public static string LogsFolder => Path.Combine(DataFolderPath, "Logs");

        /// <summary>Diagnostic test reports, in the data folder.</summary>
        public static string DiagnosticTestsFolder => Path.Combine(DataFolderPath, "DiagnosticTests");

        /// <summary>Print job files kept as history, in the data folder.</summary>
        public static string JobHistoryDataFolder => Path.Combine(DataFolderPath, "JobHistory");

        /// <summary>Job Manager program folder, installed beside this program's folder.</summary>
        private static string JobManagerFolder => Path.Combine(Path.GetDirectoryName(InstallationFolder), "JobManager");

        /// <summary>Job Manager log folder (its LoggerFolder setting, "Logs").</summary>
        public static string JobManagerLogsFolder => Path.Combine(JobManagerFolder, "Logs");

        /// <summary>Job Manager server database folder (its StudioDataFolder setting, "StudioData", and its Database subfolder).</summary>
        public static string JobManagerServerDbFolder => Path.Combine(JobManagerFolder, "StudioData", "Database");
    }
}
