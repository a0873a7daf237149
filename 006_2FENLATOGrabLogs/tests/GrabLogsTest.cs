/*
 * An end-to-end test that runs the built log-grabbing program under mono in a temporary working
 * directory and checks the zip it writes. It registers a machine subkey in the registry and builds
 * the folder layout the program reads. It then expects the archive to hold only the .log and .txt
 * files, with the .xml file left out.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using FluentAssertions;
using Microsoft.Win32;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace _2_FENLATO_GrabLogs.Tests
{
    [TestClass]
    public class GrabLogsTest
    {
        [TestMethod]
        public void InstallerLogsAndMetadata_AreZippedUnderTheInstalledMachineName()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\Brisavia Ltd."))
            {
                key.CreateSubKey("TESTPRINTER").Dispose();
            }
            // The machine name is the first subkey under the vendor key, so it may be some name
            // other than TESTPRINTER if other subkeys exist.
            var machine = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Brisavia Ltd.").GetSubKeyNames().First();
            // The folders that the program's App.config names, relative to its working directory.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, string.Format(@"C:\{0}\Log", machine)));
            Directory.CreateDirectory(Path.Combine(dir, "JMLogs"));
            Directory.CreateDirectory(Path.Combine(dir, "InstallerLogs"));
            Directory.CreateDirectory(Path.Combine(dir, "Metadata"));
            File.WriteAllText(Path.Combine(dir, "InstallerLogs", "setup.log"), "install");
            File.WriteAllText(Path.Combine(dir, "Metadata", "job.txt"), "job");
            File.WriteAllText(Path.Combine(dir, "Metadata", "job.xml"), "skipped");

            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "_2_FENLATO_GrabLogs.exe");
            var start = new ProcessStartInfo("mono", exe) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true };
            using (var process = Process.Start(start))
            {
                // Closing standard input means any console read in the program returns at once
                // instead of waiting, so WaitForExit cannot hang on a prompt.
                process.StandardInput.Close();
                process.WaitForExit();
                process.ExitCode.Should().Be(0);
            }

            // The expected name rebuilds the program's pattern from the machine name and today's
            // date in dd_MMM_yy form.
            var zipPath = Path.Combine(dir, string.Format("FENLATO_Logs_{0}_Date_{1}.zip", machine, DateTime.Now.ToString("dd_MMM_yy")));
            using (var archive = ZipFile.OpenRead(zipPath))
            {
                archive.Entries.Select(e => e.Name).Should().BeEquivalentTo("setup.log", "job.txt");
            }
        }
    }
}
