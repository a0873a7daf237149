using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Common.CommandClient.Adapters;
using Common.DataAccess;
using Cyclone.Business.Configurations.Converters;
using Grpc.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Cyclone.Tests
{
    /// <summary>
    /// The built back end, started from a clean data folder on free loopback ports (its
    /// configuration.json in the data folder, from the shipped default), and the gRPC channels to it.
    /// </summary>
    internal sealed class BackEnd : IDisposable
    {
        private readonly StringBuilder _output = new StringBuilder();

        static BackEnd()
        {
            // The UI's serializer settings, with which 014's adapters send and read the back end's JSON.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                Converters = { new StringEnumConverter { CamelCaseText = true }, new CycloneJsonConverter(), new MonitorsActuatorsConverter() }
            };
        }

        private BackEnd(bool keepDataFolder = false)
        {
            // The data folder is fixed (PlatformSettings), so it is emptied for a clean start.
            if (!keepDataFolder && Directory.Exists(PlatformSettings.DataFolderPath)) Directory.Delete(PlatformSettings.DataFolderPath, true);
            Directory.CreateDirectory(PlatformSettings.DataFolderPath);
            var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src");
            int port = FreePort(), loggingPort = FreePort();
            File.WriteAllText(Path.Combine(PlatformSettings.DataFolderPath, "configuration.json"),
                File.ReadAllText(Path.Combine(source, "DefaultConfigurations", "configuration.json"))
                    .Replace("50051", port.ToString()).Replace("50052", loggingPort.ToString()));
            var exe = Path.GetFullPath(Path.Combine(source, "bin", "Debug", "net48", "Cyclone.exe"));
            var info = new ProcessStartInfo("mono", $"\"{exe}\"") { WorkingDirectory = Path.GetDirectoryName(exe), UseShellExecute = false, RedirectStandardOutput = true };
            Started = DateTime.Now;
            Process = Process.Start(info);
            Process.OutputDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            Process.BeginOutputReadLine();
            Channel = new Channel("127.0.0.1", port, ChannelCredentials.Insecure);
            Logging = new Channel("127.0.0.1", loggingPort, ChannelCredentials.Insecure);
            Connection = new ConnectionAdapter(Channel);
            // The handshake answers once the servers are up.
            WaitFor(() => Connection.Handshake() || Process.HasExited, 120);
        }

        public Process Process { get; }
        public Channel Channel { get; }
        public Channel Logging { get; }
        public ConnectionAdapter Connection { get; }
        public DateTime Started { get; }

        public static string Log => File.ReadAllText(Path.Combine(PlatformSettings.LogsFolder, "Cyclone.log"));

        public static BackEnd Start() => new BackEnd();

        /// <summary>A start that keeps what the last run left in the data folder.</summary>
        public static BackEnd Restart() => new BackEnd(true);

        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(seconds)) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        public void Dispose()
        {
            if (!Process.HasExited) Process.Kill();
            Channel.ShutdownAsync().Wait();
            Logging.ShutdownAsync().Wait();
            lock (_output) Console.WriteLine(_output.Length > 4000 ? _output.ToString(_output.Length - 4000, 4000) : _output.ToString());
            Process.Dispose();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
