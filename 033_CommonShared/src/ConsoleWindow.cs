using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Common.Shared
{
    /// <summary>
    /// Gives a process started without a console (e.g. as a service) a console window.
    /// </summary>
    public static class ConsoleWindow
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AllocConsole();

        /// <summary>
        /// Does nothing when the process already has a console or the OS is not Windows.
        /// </summary>
        public static void Create()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || !AllocConsole())
            {
                return;
            }

            // Console output was bound to no handle before the console existed.
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        }
    }
}
