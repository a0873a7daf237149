/*
 * Integration test that uses the real registry and file system. It creates a maker key under HKLM
 * with a printer subkey and reads the machine name back from it. It then creates the
 * C:\<machine>\Log folder and a local JMLogsOfTest folder holding .log, .txt and .png files. Next
 * it grabs and zips the job manager logs, and checks that only the .log and .txt files are picked
 * and archived under the expected zip name. Finally it checks that asking for the logs folder of
 * E_FileType.Unknown throws ArgumentException.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using FluentAssertions;
using Microsoft.Win32;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Tests
{
    [TestClass]
    public class FileGrabberTest
    {
        [TestMethod]
        public void GrabbedJobManagerLogs_AreZippedUnderTheInstalledMachineName()
        {
            // The installed printer is the one subkey of the maker's key; Utils reads it once.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\Brisavia Ltd."))
            {
                key.CreateSubKey("TESTPRINTER").Dispose();
            }
            // The name is read back rather than assumed, so the first subkey already under the
            // maker's key becomes the machine name used below.
            var machine = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Brisavia Ltd.").GetSubKeyNames().First();
            Directory.CreateDirectory(string.Format(@"C:\{0}\Log", machine));
            // A relative path, so the folder is created under the test's working directory.
            Directory.CreateDirectory("JMLogsOfTest");
            File.WriteAllText(Path.Combine("JMLogsOfTest", "service.log"), "log line");
            File.WriteAllText(Path.Combine("JMLogsOfTest", "trace.txt"), "trace line");
            File.WriteAllText(Path.Combine("JMLogsOfTest", "image.png"), "not a log");

            var files = FileGrabber.GrabFiles(E_FileType.JobManagerLogs);
            FileCompressor.ZipFiles(files, E_FileType.JobManagerLogs);

            // The .png file is left out; only the .log and .txt files are grabbed.
            files.Select(Path.GetFileName).Should().BeEquivalentTo("service.log", "trace.txt");
            // The expected name is JM_Logs_<machine>_Date_<day>_<abbreviated month>_<two-digit
            // year>.zip, with the month name formatted in the current culture.
            var zipPath = string.Format("JM_Logs_{0}_Date_{1}.zip", machine, DateTime.Now.ToString("dd_MMM_yy"));
            using (var archive = ZipFile.OpenRead(zipPath))
            {
                archive.Entries.Select(e => e.FullName).Should().BeEquivalentTo("service.log", "trace.txt");
            }
            // E_FileType.Unknown has no logs folder, and getLogsFolderPath rejects it with
            // ArgumentException.
            Action unknown = () => Utils.getInstance().getLogsFolderPath(E_FileType.Unknown);
            unknown.Should().Throw<ArgumentException>();
        }
    }
}
