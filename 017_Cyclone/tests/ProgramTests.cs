using System;
using System.Diagnostics;
using System.IO;
using Common.Business;
using Common.Business.Helpers;
using Common.CommandClient.Adapters;
using Common.DataAccess;
using Common.Services;
using FluentAssertions;
using GalleNo;
using Grpc.Core;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Net;
using System.Net.Sockets;

namespace Cyclone.Tests
{
    [TestClass]
    public class ProgramTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts the built back end on free loopback ports (its configuration.json in the data
        /// folder, from the shipped default), reads values through 014's adapters over 028's
        /// servers, and stops it through the registry status it watches.
        /// </summary>
        [TestMethod]
        public void SimulatedBackEnd_StartsFromACleanDataFolder_ServesItsClients_AndEndsOnTheRegistryStatus()
        {
            // The data folder is fixed (PlatformSettings), so it is emptied for a clean start.
            if (Directory.Exists(PlatformSettings.DataFolderPath)) Directory.Delete(PlatformSettings.DataFolderPath, true);
            Directory.CreateDirectory(PlatformSettings.DataFolderPath);
            var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src");
            int port = FreePort(), loggingPort = FreePort();
            File.WriteAllText(Path.Combine(PlatformSettings.DataFolderPath, "configuration.json"),
                File.ReadAllText(Path.Combine(source, "DefaultConfigurations", "configuration.json"))
                    .Replace("50051", port.ToString()).Replace("50052", loggingPort.ToString()));
            var exe = Path.GetFullPath(Path.Combine(source, "bin", "Debug", "net48", "Cyclone.exe"));
            var output = new System.Text.StringBuilder();
            var info = new ProcessStartInfo("mono", $"\"{exe}\"") { WorkingDirectory = Path.GetDirectoryName(exe), UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(info))
            {
                process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                var channel = new Channel("127.0.0.1", port, ChannelCredentials.Insecure);
                var logging = new Channel("127.0.0.1", loggingPort, ChannelCredentials.Insecure);
                try
                {
                    // The handshake answers once the servers are up.
                    var connection = new ConnectionAdapter(channel);
                    var started = Stopwatch.StartNew();
                    while (!connection.Handshake() && started.Elapsed < TimeSpan.FromSeconds(120) && !process.HasExited)
                    {
                        System.Threading.Thread.Sleep(500);
                    }

                    new MachineConfigurationAdapter(channel).NumberOfChannels.Should().Be(6, "the program gives the machine configuration the parameter database's channel count");
                    using (var stateMachine = new StateMachineAdapter(channel))
                    using (var printer = new PrinterAdapter(channel))
                    {
                        stateMachine.State.Should().NotBe(ApplicationState.None);
                        printer.Version.Should().NotBeNull("the simulated main board answered the version request");
                    }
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
