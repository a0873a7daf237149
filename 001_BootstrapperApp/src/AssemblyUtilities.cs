/*
 * Reads the file version stamped into the running assembly's file, recomputed on every access, for
 * use as the application version in error reports.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace BootstrapperApp
{
    class AssemblyUtilities
    {
        public static Version GetInstallerVersion =>
            new Version(
                FileVersionInfo.GetVersionInfo(
                    Assembly.GetExecutingAssembly().Location
                ).FileVersion);
    }
}
