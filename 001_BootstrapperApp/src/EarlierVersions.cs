/*
 * Finds earlier installs of one product in the Windows Uninstall registry key, scanning the 32-
 * and 64-bit views of both HKLM and HKCU. Refresh, run by the constructor, rebuilds the server
 * list from entries that pass three tests: the publisher matches a fixed string, the display name
 * matches a fixed string, and the uninstall command starts with msiexec.exe. ServerInstalled
 * reports whether any entry matched. Each match is an InstalledProgram that can run its own
 * uninstall quietly and elevated through msiexec.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;

namespace BootstrapperApp
{
    internal class EarlierVersions
    {
        class InstalledProgram
        {
            /// <summary>
            /// Missing values become an empty string through Convert.ToString and 0 through
            /// Convert.ToInt32. A non-numeric Version throws FormatException, which the scan
            /// catches to skip the entry.
            /// </summary>
            public InstalledProgram(RegistryKey key)
            {
                DisplayName = System.Convert.ToString(key.GetValue("DisplayName"));
                Publisher = System.Convert.ToString(key.GetValue("Publisher"));
                DisplayVersion = System.Convert.ToString(key.GetValue("DisplayVersion"));
                UninstallString = System.Convert.ToString(key.GetValue("UninstallString"));
                Version = System.Convert.ToInt32(key.GetValue("Version"));
            }


            public string DisplayName { get; private set; }
            public string Publisher { get; private set; }
            public string DisplayVersion { get; private set; }
            public string UninstallString { get; private set; }
            public int Version { get; private set; }

            /// <summary>
            /// Only a command starting with msiexec.exe, in any letter case, is run; any other
            /// command is skipped and 0 returned. Otherwise the result is msiexec's exit code, or
            /// -1 when starting the process failed.
            /// </summary>
            public int Uninstall()
            {
                const int failedToUninstallErrorCode = -1;

                var cmd = UninstallString;
                var exitCode = 0;
                if (cmd.ToLower().StartsWith(MsiExec))
                {
                    try
                    {
                        // Example: "MsiExec.exe /X{id}" loses its first 12 characters, the program
                        // name plus the space, giving the arguments "/X{id} /quiet". The runas
                        // verb asks Windows for elevation.
                        var proc = new Process
                        {
                            StartInfo =
                            {
                                FileName = MsiExec,
                                Arguments = cmd.Remove(0, MsiExec.Length + 1) + " /quiet",
                                Verb = "runas"
                            }
                        };

                        Log.Verbose("Uninstalling (" + DisplayVersion + "): " + proc.StartInfo.FileName + " " +
                                    proc.StartInfo.Arguments);
                        proc.Start();
                        proc.WaitForExit();
                        Log.Verbose("Uninstalled: " + proc.ExitCode);

                        // 1605 is the Windows Installer code for a product that is not installed,
                        // so an already-removed version counts as success.
                        exitCode = proc.ExitCode == 1605 ? 0 : proc.ExitCode;
                    }
                    catch (Exception e)
                    {
                        var errInfo = "Failed to start uninstaller";

                        ErrorNotifier.Send(e, errInfo);

                        Log.Error(errInfo, e);
                        exitCode = failedToUninstallErrorCode;
                    }
                }

                return exitCode;
            }

            public override string ToString()
            {
                return "[{ DisplayName : " + DisplayName +
                       "}, {Publisher : " + Publisher +
                       "}}, DisplayVersion : " + DisplayVersion +
                       "}, Version : " + Version +
                       "}]";
            }
        };

        private const string UninstallBaseRegistryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string MsiExec = "msiexec.exe";

        private readonly List<InstalledProgram> _installedServerVersions = new List<InstalledProgram>();
        private readonly List<InstalledProgram> _installedClientVersions = new List<InstalledProgram>();



        public EarlierVersions()
        {
            Refresh();
        }

        /// <summary>
        /// A missing Uninstall key only logs and returns. A subkey that cannot be opened or read is
        /// skipped on its own, so one bad entry does not end the scan.
        /// </summary>
        private void FindEarlierProductsHelper(RegistryCompatabilityHelper.RegArea area)
        {
            var uninstallKey = RegistryCompatabilityHelper.OpenSubKey(area, UninstallBaseRegistryPath, writable: false);
            if (uninstallKey == null)
            {
                Log.Verbose("Unable to open key");
                return;
            }
            var productKeys = uninstallKey.GetSubKeyNames();

            foreach (var subKeyName in productKeys)
            {
                var productKey = uninstallKey.OpenSubKey(subKeyName);
                if (productKey == null) continue;
                try
                {
                    // A match needs exact, case-sensitive publisher and display name strings plus
                    // an msiexec uninstall command, the only kind Uninstall can run.
                    var installedProgram = new InstalledProgram(productKey);
                    // ReSharper disable once StringCompareToIsCultureSpecific
                    if (installedProgram.Publisher == "Brisavia" &&
                        installedProgram.UninstallString.ToLower().StartsWith(MsiExec))
                    {
                        if (installedProgram.DisplayName == "GCP Polyjet Server")
                        {
                            Log.Verbose("Detected Server: " + installedProgram);
                            Log.Verbose("To uninstall: " + installedProgram.UninstallString);
                            _installedServerVersions.Add(installedProgram);
                        }
                    }
                }
                catch (Exception)
                {
                    // Expected for some registry entries that aren't real applications
                }
            }
        }

        // Refresh the list of earlier versions
        public void Refresh()
        {
            // Clearing first makes Refresh repeatable. An entry seen through more than one view is
            // added once per view, which ServerInstalled tolerates because it only checks for any
            // entry.
            _installedServerVersions.Clear();
            // Each view gets its own try, so a failure in one still lets the others be scanned.
            try
            {
                FindEarlierProductsHelper(RegistryCompatabilityHelper.RegArea.x86_HKLM);
            }
            catch (Exception)
            {
            }
            try
            {
                FindEarlierProductsHelper(RegistryCompatabilityHelper.RegArea.x86_HKCU);
            }
            catch (Exception)
            {
            }
            try
            {
                FindEarlierProductsHelper(RegistryCompatabilityHelper.RegArea.x64_HKLM);
            }
            catch (Exception)
            {
            }
            try
            {
                FindEarlierProductsHelper(RegistryCompatabilityHelper.RegArea.x64_HKCU);
            }
            catch (Exception)
            {
            }
        }
        public bool ServerInstalled => _installedServerVersions.Any();
    }
}
