/*
 * Runs the log-grabbing program as a child process under mono in a temporary working directory. It
 * checks that the program writes a zip named after the installed machine and the local date,
 * holding only the job manager log. The machine name is the first subkey under the vendor registry
 * key, which is created here so at least one exists.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using FluentAssertions;
using Microsoft.Win32;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace _1_JM_GrabLogs.Tests
{
    [TestClass]
    public class GrabLogsTest
    {
        [TestMethod]
        public void JobManagerLogs_AreZippedUnderTheInstalledMachineName()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\Brisavia Ltd."))
            {
                key.CreateSubKey("TESTPRINTER").Dispose();
            }
            // Takes whichever subkey comes first, which is the test printer only when no other
            // machine is registered.
            var machine = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Brisavia Ltd.").GetSubKeyNames().First();
            // The folders that Utils checks, relative to the program's working directory.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, string.Format(@"C:\{0}\Log", machine)));
            Directory.CreateDirectory(Path.Combine(dir, "JMLogs"));
            File.WriteAllText(Path.Combine(dir, "JMLogs", "service.log"), "log line");

            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "_1_JM_GrabLogs.exe");
            var start = new ProcessStartInfo("mono", exe) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true };
            using (var process = Process.Start(start))
            {
                // Standard input is redirected and closed at once, so any read of it by the
                // program ends instead of waiting.
                process.StandardInput.Close();
                process.WaitForExit();
                process.ExitCode.Should().Be(0);
            }

            var zipPath = Path.Combine(dir, string.Format("JM_Logs_{0}_Date_{1}.zip", machine, DateTime.Now.ToString("dd_MMM_yy")));
            using (var archive = ZipFile.OpenRead(zipPath))
            {
                archive.Entries.Select(e => e.Name).Should().BeEquivalentTo("service.log");
            }
        }
    }
}
