using System;
using System.IO;

namespace Common.DataAccess
{
    /// <summary>Folders of the installed back end: its data folder and the folder of the shipped template databases.</summary>
    public static class PlatformSettings
    {
        /// <summary>Folder of the live databases and configuration files, shared with the user interface.</summary>
        public static string DataFolderPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Brisavia", "Cyclone");

        /// <summary>Database folder beside the program, where the template databases ship.</summary>
        public static string DefaultDatabaseFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");
    }
}
