using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using FluentAssertions;
using GalleNo;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Cyclone.Tests
{
    [TestClass]
    public class JobManagerTests
    {
        /// <summary>
        /// With the built Job Manager (025) serving localhost:57001, the back end's poll reads its
        /// queue and printer history and keeps it connected; a file loaded through it reaches
        /// UploadFromUSB, which 025 answers (it takes no file).
        /// </summary>
        [TestMethod]
        public void BackEnd_WithTheJobManagerRunning_ReportsItConnected()
        {
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..",
                "025_JobManagerService", "src", "bin", "Debug", "net48", "JobManager.Service.exe"));
            var info = new ProcessStartInfo("mono", $"\"{exe}\"")
            {
                WorkingDirectory = Path.GetDirectoryName(exe), UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            using (LockPort57001())
            using (var jobManager = Process.Start(info))
            {
                jobManager.BeginOutputReadLine();
                try
                {
                    using (var backEnd = BackEnd.Start())
                    {
                        var client = new GalleNoService.GalleNoServiceClient(backEnd.Channel);
                        Func<bool> connected = () => client.GetIsGcConnected(new VoidMessage()).Message;

                        BackEnd.WaitFor(connected, 120).Should().BeTrue();
                        // A failed poll clears the flag right after IsAlive sets it, so it must hold over three polls.
                        Enumerable.Range(0, 30).All(_ => { Thread.Sleep(200); return connected(); }).Should().BeTrue();
                        client.printFromFile(new printFromFileMessage { FileName = "/tmp/job.objzf", Name = "job" }).Message.Should().BeFalse();
                    }
                }
                finally
                {
                    if (!jobManager.HasExited) jobManager.Kill();
                }
            }
        }

        /// <summary>
        /// 007's and 025's tests serve port 57001 too: all hold this file lock while they use the port.
        /// </summary>
        private static FileStream LockPort57001()
        {
            var file = new FileStream(Path.Combine(Path.GetTempPath(), "JobManager.57001.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    file.Lock(0, 1);
                    return file;
                }
                catch (IOException) when (attempt < 600)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
