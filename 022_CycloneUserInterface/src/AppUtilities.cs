using System;
using System.IO;

namespace Cyclone.UserInterface
{
    /// <summary>
    /// Helper class that provides paths to application files
    /// </summary>
    public static class AppUtilities
    {
        public static string GetDataFolderPath()
        {
            // Shared data folder for all users of the machine; it holds the command history file
            // and is passed to the log controller.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Brisavia", "Cyclone");
        }

        public static string GetTempFolderPath()
        {
            return Path.GetTempPath();
        }
    }
}
