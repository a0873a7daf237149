/*
 * Runs the built job manager as a separate mono process, waits for its log line saying the host
 * has started, then calls each service client once and stops the process through standard input. A
 * temp-file lock keeps this test and another test assembly from using port 57001 at the same time.
 * The finally block kills the process if it is still running, so a failed assertion does not leave
 * it behind.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using FluentAssertions;
using JobManagerService;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace JobManager.Service.Tests
{
    [TestClass]
    public class JobManagerServiceTest
    {
        [TestMethod]
        public void Program_RestartedAfterACrash_GathersItsLogTails_AndServesTheJobManagerClients()
        {
            var exe = typeof(JobManagerService).Assembly.Location;
            // The /JM_restart_3 argument goes to the program unchanged. Input and output are
            // redirected so the test can read its log lines and send the exit command.
            var info = new ProcessStartInfo("mono", $"\"{exe}\" /JM_restart_3")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Path.GetDirectoryName(exe)
            };
            var output = new ConcurrentQueue<string>();
            // The lock is taken before the process starts and released only after the process is
            // disposed, so the port stays reserved for the whole run.
            using (LockPort57001())
            using (var jobManager = Process.Start(info))
            {
                // Output lines arrive on another thread, hence the concurrent queue. Data is null
                // at the end of the stream, which is why every check tests for null.
                jobManager.OutputDataReceived += (sender, e) => output.Enqueue(e.Data);
                jobManager.BeginOutputReadLine();
                try
                {
                    // The host opens its endpoints one by one, so one that answers does not mean all do: wait for its word that all are open.
                    SpinWait.SpinUntil(() => output.Any(line => line != null && line.Contains("Job manager service host has been started.")), 30000).Should().BeTrue();
                    var service = WaitUntilServing();
                    service.KeepAlive("00:11:22:33:44:55").Should().BeTrue();
                    service.GetPrinterName(out var displayName, out var name);
                    (displayName, name).Should().Be((Environment.MachineName, Environment.MachineName));
                    new PrinterQueueClient().GetJobList("mac", null, false).Should().BeEmpty();
                    new PrinterConnectivityClient().GetPrinterStatus().Should().Be(ePrinterStatus.Idle);
                    new PrinterDataClient().IsAlive().Should().BeTrue();

                    // Writing -1 to standard input makes the program exit. After that, its output
                    // must include the AppendFileTail line.
                    jobManager.StandardInput.WriteLine("-1");
                    jobManager.WaitForExit(30000).Should().BeTrue();
                    output.Should().Contain(line => line != null && line.Contains("AppendFileTail called"));
                }
                finally
                {
                    if (!jobManager.HasExited)
                    {
                        jobManager.Kill();
                    }
                }
            }
        }

        /// <summary>
        /// 007's test serves port 57001 too, from another test assembly that may run at the same time:
        /// both hold this file lock while they use the port.
        /// </summary>
        private static FileStream LockPort57001()
        {
            // FileShare.ReadWrite lets both assemblies open the same file; only the lock on its
            // first byte keeps them apart.
            var file = new FileStream(Path.Combine(Path.GetTempPath(), "JobManager.57001.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    file.Lock(0, 1);
                    return file;
                }
                catch (IOException) when (attempt < 1200)
                {
                    // Failed locks are retried every 100 ms. Attempts 0 to 1199 are caught, about
                    // two minutes in all. The IOException of attempt 1200 escapes and fails the
                    // test.
                    Thread.Sleep(100);
                }
            }
        }

        private static PrinterServiceClient WaitUntilServing()
        {
            for (var attempt = 0; ; attempt++)
            {
                // A new client is made on each attempt, because a client whose call failed cannot
                // be reused. Abort drops the failed one without a close handshake.
                var client = new PrinterServiceClient();
                try
                {
                    client.IsAlive();
                    return client;
                }
                catch (CommunicationException) when (attempt < 100)
                {
                    client.Abort();
                    // Up to 100 failures, 200 ms apart and about 20 seconds in all, are tolerated
                    // before the CommunicationException escapes.
                    Thread.Sleep(200);
                }
            }
        }
    }
}
