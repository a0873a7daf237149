/*
 * Tests of the upgrade shim. One test starts the shim program under mono with a printer name,
 * waits until its four WCF endpoints answer, calls each through generated clients, and then stops
 * it through its standard input. The other builds PrinterServiceShim objects directly to check the
 * name fallback and the unique ids. A lock on a temp file keeps other test processes off port
 * 57001 while it is in use.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Threading;
using FluentAssertions;
using JobManagerService;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using IPrinterService = JobManager.Logic.Interfaces.IPrinterService;

namespace JobManager.UpgradeShim.Tests
{
    [TestClass]
    public class PrinterServiceShimTest
    {
        [TestMethod]
        public void ShimProgram_ServesItsFourEndpoints_ToTheJobManagerClients()
        {
            var exe = typeof(PrinterServiceShim).Assembly.Location;
            // The quoted assembly path is followed by the name TestPrinter, which comes back below
            // as both the display name and the name.
            var info = new ProcessStartInfo("mono", $"\"{exe}\" TestPrinter") { UseShellExecute = false, RedirectStandardInput = true };
            // The lock is taken before the process starts and released only after the shim's using
            // block ends, so no other lock holder can bind the port meanwhile.
            using (LockPort57001())
            using (var shim = Process.Start(info))
            {
                try
                {
                    var service = WaitUntilServing();
                    service.KeepAlive("00:11:22:33:44:55").Should().BeTrue();
                    service.GetPrinterName(out var displayName, out var name);
                    (displayName, name).Should().Be(("TestPrinter", "TestPrinter"));
                    service.GetPrinterTypeId().Should().Be(-1);
                    service.GetApiVersion().Should().Be("31.12.35.4861");

                    new PrinterQueueClient().GetJobList("mac", null, false).Should().BeEmpty();
                    var connectivity = new PrinterConnectivityClient();
                    connectivity.GetResinTanksStatus("mac").Should().BeEmpty();
                    connectivity.GetPrinterStatus().Should().Be(ePrinterStatus.Unrecoverable);
                    var data = new PrinterDataClient();
                    data.ReadLicenseInfo("mac").AvailableResins.Should().BeEmpty();
                    data.ReadEmbeddedParameters("mac", 0).Version.Should().BeEmpty();
                    data.IsAlive().Should().BeTrue();

                    // Writing a line to standard input is expected to make the shim exit, and the
                    // 30-second wait fails the test if it does not.
                    shim.StandardInput.WriteLine();
                    shim.WaitForExit(30000).Should().BeTrue();
                }
                finally
                {
                    // Killing the shim in finally keeps a failed assertion from leaving a process
                    // that still holds the port.
                    if (!shim.HasExited)
                    {
                        shim.Kill();
                    }
                }
            }
        }

        [TestMethod]
        public void Shim_FallsBackToTheDefaultName_AndGivesAFreshIdPerInstance()
        {
            IPrinterService shim = new PrinterServiceShim(null, "Display");
            shim.GetPrinterName().MachineName.Should().Be("Brisavia J750");
            shim.GetPrinterName().MachineDisplayName.Should().Be("Display");
            ((IPrinterService)new PrinterServiceShim()).GetPrinterName().MachineDisplayName.Should().Be("Brisavia J750");

            // Repeated calls on one instance return the same id, while a second instance gets a
            // different one.
            shim.GetPrinterUniqueId().UniqueId.Should().Be(shim.GetPrinterUniqueId().UniqueId)
                .And.NotBe(((IPrinterService)new PrinterServiceShim()).GetPrinterUniqueId().UniqueId);
        }

        /// <summary>
        /// 025's test serves port 57001 too, from another test assembly that may run at the same time:
        /// both hold this file lock while they use the port.
        /// </summary>
        private static FileStream LockPort57001()
        {
            // FileShare.ReadWrite lets every process open the file; the mutual exclusion comes
            // from Lock on its first byte.
            var file = new FileStream(Path.Combine(Path.GetTempPath(), "JobManager.57001.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            // Up to 1200 failed attempts 100 ms apart, about two minutes, are allowed before the
            // IOException escapes.
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    file.Lock(0, 1);
                    return file;
                }
                catch (IOException) when (attempt < 1200)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static PrinterServiceClient WaitUntilServing()
        {
            // Up to 150 retries 200 ms apart, about 30 seconds, are allowed. Each failed client is
            // aborted because a faulted WCF channel cannot be used again.
            for (var attempt = 0; ; attempt++)
            {
                var client = new PrinterServiceClient();
                try
                {
                    client.IsAlive();
                    // The host opens its endpoints one by one, and a path not open yet answers 400 (a WebException):
                    // PrinterConnectivity, added last, answers once all four serve.
                    new PrinterConnectivityClient().GetPrinterStatus();
                    return client;
                }
                catch (Exception e) when ((e is CommunicationException || e is WebException) && attempt < 150)
                {
                    client.Abort();
                    Thread.Sleep(200);
                }
            }
        }
    }
}
