using System;
using System.Diagnostics;
using System.IO;
using Common.Business;
using Common.Business.Helpers;
using Common.DataAccess;
using FluentAssertions;
using GalleNo;
using Grpc.Core;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Cyclone.Tests
{
    [TestClass]
    public class ProgramTests
    {
        [TestMethod]
        public void SimulatedBackEnd_StartsFromACleanDataFolder_ServesItsClients_AndEndsOnTheRegistryStatus()
        {
            // The data folder is fixed (PlatformSettings), so it is emptied for a clean start.
            if (Directory.Exists(PlatformSettings.DataFolderPath)) Directory.Delete(PlatformSettings.DataFolderPath, true);
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", "bin", "Debug", "net48", "Cyclone.exe"));
            var output = new System.Text.StringBuilder();
            var info = new ProcessStartInfo("mono", $"\"{exe}\"") { WorkingDirectory = Path.GetDirectoryName(exe), UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(info))
            {
                process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                var channel = new Channel("127.0.0.1", 50051, ChannelCredentials.Insecure);
                var logging = new Channel("127.0.0.1", 50052, ChannelCredentials.Insecure);
                try
                {
                    // The handshake answers once the servers are up.
                    var connection = new ConnectionService.ConnectionServiceClient(channel);
                    var started = Stopwatch.StartNew();
                    while (true)
                    {
                        try { connection.Handshake(new VoidMessage(), deadline: DateTime.UtcNow.AddSeconds(2)); break; }
                        catch (RpcException) when (started.Elapsed < TimeSpan.FromSeconds(120) && !process.HasExited) { System.Threading.Thread.Sleep(500); }
                    }

                    var machine = new MachineConfigurationService.MachineConfigurationServiceClient(channel).GetAllValues(new VoidMessage());
                    machine.NumberOfChannels.Should().Be(6, "the program gives the machine configuration the parameter database's channel count");
                    new HardwareConfigurationService.HardwareConfigurationServiceClient(channel).GetAllValues(new VoidMessage()).Should().NotBeNull();
                    new StateMachineService.StateMachineServiceClient(channel).GetAllValues(new VoidMessage()).Should().NotBeNull();
                    new PrinterService.PrinterServiceClient(channel).GetAllValues(new VoidMessage()).Should().NotBeNull();
                    new MessageLoggingService.MessageLoggingServiceClient(logging).GetLogTypes(new VoidMessage()).UintArray.Should().Contain((uint)LogType.Cyclone);

                    UpgradeRegistryHelper.SetApplicationStatus(0);
                    process.WaitForExit(60000).Should().BeTrue("CheckApplicationStatusTask ends the program when the status is 0");
                    process.ExitCode.Should().Be(0);
                    File.ReadAllText(Path.Combine(PlatformSettings.LogsFolder, "Cyclone.log")).Should().Contain("Cyclone is starting").And.Contain("Cyclone stopped");
                }
                finally
                {
                    if (!process.HasExited) process.Kill();
                    channel.ShutdownAsync().Wait();
                    logging.ShutdownAsync().Wait();
                    lock (output) Console.WriteLine(output.Length > 4000 ? output.ToString(output.Length - 4000, 4000) : output.ToString());
                }
            }
        }
    }
}
