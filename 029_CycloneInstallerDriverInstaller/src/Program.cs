/*
 * Queries WMI for the installed driver version and, unless it is the new one, removes the old
 * driver packages with the old registration utility (falling back to pnputil), trusts a
 * certificate, registers two new packages with the new utility and copies a library into System32.
 * Each external tool runs as a child process under a shared 20-second limit, and a child that
 * overruns is killed and treated as failed. Uninstall failures are only logged, while a missing
 * new utility, a failed registration or a failed copy end Main early.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Linq;

namespace CycloneInstaller.DriverInstaller
{
    class Program
    {
        private const string NewLibraryVersion = "1470";
        private const string OldLibraryVersion = "1180";
        private const string CycloneInstallationDir = "C:\\Program Files\\Brisavia\\Cyclone";
        private const string SystemFolder = @"C:\Windows\System32";
        /// <summary>
        /// Milliseconds passed to WaitForExit by the three helpers that launch tools; the version
        /// query waits without a limit.
        /// </summary>
        private const int Timeout = 20000;

        static void Main()
        {
            var driverVersion = DetermineInstalledDriverVersion();
            if (!driverVersion.Equals(NewLibraryVersion))
            {
                var wdregDir = Path.Combine(CycloneInstallationDir, "Jungo", NewLibraryVersion);
                var wdreg = Path.Combine(wdregDir, "wdreg.exe");
                var oldWdregDir = Path.Combine(CycloneInstallationDir, "Jungo", OldLibraryVersion);
                var oldWdreg = Path.Combine(oldWdregDir, "wdreg.exe");
                //uninstall drivers using wdreg1180
                if (!InstallUninstallDriver(oldWdregDir, oldWdreg, "windrvr6.inf", false))
                {
                    Console.WriteLine("Can not uninstall windrvr6.inf, trying to force.");
                    if (!ForceUninstallDriver(oldWdregDir, "windrvr6.inf"))
                    {
                        Console.WriteLine("Failed to force windrvr6.inf uninstallation, but it should be OK anyway.");
                    }
                }

                if (!InstallUninstallDriver(oldWdregDir, oldWdreg, "head_board.inf", false))
                {
                    Console.WriteLine("Can not uninstall head_board.inf, trying to force.");
                    if (!ForceUninstallDriver(oldWdregDir, "head_board.inf"))
                    {
                        Console.WriteLine("Failed to force head_board.inf uninstallation, but it should be OK anyway.");
                    }
                }
                // Checked only after the uninstall steps, so a missing new utility stops the run
                // after the old packages were already removed.
                if (!File.Exists(wdreg))
                {
                    Console.WriteLine("Cannot find registration utility at: " + wdreg);
                    return;
                }

                //install certificate
                Console.WriteLine("Installing certificate...");
                // A false result means certutil did not finish within Timeout; its exit code is
                // not examined, so a quick failure still counts as success.
                if (!InstallCertificate(wdregDir))
                {
                    Console.WriteLine("Can not auto install certificate, please approve the popup.");
                }

                //register files using wdreg1470
                Console.WriteLine("Registering hdb_driver.inf...");

                // The driver package is registered before the device package, and a failure of
                // either returns without copying the library.
                if (!InstallUninstallDriver(wdregDir, wdreg, "hdb_driver.inf", true))
                {
                    Console.WriteLine("Failed to register hdb_driver.inf");
                    return;
                }

                Console.WriteLine("Registering hdb_device.inf...");

                if (!InstallUninstallDriver(wdregDir, wdreg, "hdb_device.inf", true))
                {
                    Console.WriteLine("Failed to register hdb_device.inf");
                    return;
                }

                //copy new wdapi_dll to SYSTEM32
                try
                {
                    // File.Copy without the overwrite flag throws when the file already exists in
                    // System32, which lands in the catch and ends the run.
                    File.Copy(Path.Combine(wdregDir, "wdapi1470.dll"), Path.Combine(SystemFolder, "wdapi1470.dll"));
                }
                catch (Exception e)
                {
                    Console.WriteLine($"Failed to copy wdapi1470.dll to SYSTEM32 folder - {e}");
                    return;
                }

                Console.WriteLine("Registration complete");
            }
        }

        /// <summary>
        /// Returns true when the process exits within Timeout with a zero exit code. The wdregPath
        /// parameter holds the full path to wdreg.exe.
        /// </summary>
        private static bool InstallUninstallDriver(string driversDir, string wdregPath, string infName, bool install)
        {
            // Builds arguments such as "-inf hdb_driver.inf install"; driversDir is the working
            // directory, so the bare inf name resolves there.
            var installUninstallString = install ? "install" : "uninstall";
            var installUninstall = new Process
            {
                StartInfo =
                {
                    WorkingDirectory = driversDir,
                    FileName = wdregPath,
                    Verb = "runas",
                    Arguments = $"-inf {infName} {installUninstallString}",
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };

            installUninstall.Start();
            if (!installUninstall.WaitForExit(Timeout))
            {
                installUninstall.Kill();
                return false;
            }
            // Only this helper consults the exit code; the other two report success whenever the
            // process ends in time.
            return installUninstall.ExitCode == 0;
        }

        /// <summary>
        /// Fallback that removes the package with pnputil; it reports only whether it finished
        /// in time.
        /// </summary>
        private static bool ForceUninstallDriver(string driversDir, string infName)
        {
            var pDriverDelete = new Process
            {
                StartInfo =
                {
                    WorkingDirectory = driversDir,
                    FileName = "cmd.exe",
                    Verb = "runas",
                    Arguments = $"/C pnputil /delete-driver {infName} /uninstall",
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };

            pDriverDelete.Start();
            if (!pDriverDelete.WaitForExit(Timeout))
            {
                pDriverDelete.Kill();
                return false;
            }
            // ExitCode is not read, so a pnputil error still returns true.
            return true;
        }

        private static bool InstallCertificate(string crtDir)
        {
            var certutil = new Process
            {
                StartInfo =
                {
                    WorkingDirectory = crtDir,
                    FileName = "cmd.exe",
                    Verb = "runas",
                    Arguments = "/C certutil -addstore \"TrustedPublisher\" -f JungoCert.cer",
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };

            certutil.Start();
            if (!certutil.WaitForExit(Timeout))
            {
                certutil.Kill();
                return false;
            }
            return true;
        }

        private static string DetermineInstalledDriverVersion()
        {
            var wmic = new Process
            {
                StartInfo =
                {
                    FileName = "cmd.exe",
                    Arguments = "/C wmic path Win32_PnPSignedDriver where DeviceClass=\"JUNGO\" get DriverVersion",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };
            wmic.Start();
            // Reading all output before WaitForExit avoids a deadlock if the child fills the
            // redirected pipe.
            string output = wmic.StandardOutput.ReadToEnd();
            wmic.WaitForExit();
            // Splitting on all three line-ending forms and dropping empty entries leaves the
            // column header at index 0 and the first version at index 1; with several matching
            // devices only the first value is used.
            string[] outLines = output.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            outLines = outLines.Where(x => !string.IsNullOrEmpty(x)).ToArray();
            if (outLines.Length < 2)
            {
                Console.WriteLine("Failed getting jungo driver version");
                return "";
            }
            string driverVersion = outLines[1].Trim();
            Console.WriteLine("Jungo Driver Version = " + driverVersion);
            if(driverVersion.Equals("14.7.0.0"))
            {
                Console.WriteLine("Jungo 14.7 is installed");
                return NewLibraryVersion;
            }
            else if(driverVersion.Equals("11.8.0.0"))
            {
                Console.WriteLine("Jungo 11.8 is installed");
                return OldLibraryVersion;
            }
            // Any other version yields an empty string, which Main treats the same as no driver
            // found.
            return "";
        }
    }
}
