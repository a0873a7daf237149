using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Jaldetia.Common.Utilities.Logging;

namespace MTConnectCycloneAdapter
{
    /// <summary>
    /// Whether an MTConnect agent is connected to the adapter.
    /// </summary>
    public enum AgentConnectionStatus
    {
        Disconnected,
        Connected
    }

    /// <summary>
    /// The printer's MTConnect adapter: serves data item values as SHDR lines
    /// ("timestamp|dataItemId|value") to the agents connected to its TCP port.
    /// </summary>
    public class MTConnectCycloneAdapter
    {
        public const int DefaultPort = 7878;

        /// <summary>
        /// Heartbeat in milliseconds that the "* PONG" answer to the agent's "* PING" announces.
        /// </summary>
        public const int HeartbeatMs = 10000;

        public const string ConditionDataItemId = "systemCondition";

        private static readonly Lazy<MTConnectCycloneAdapter> _instance = new Lazy<MTConnectCycloneAdapter>(() => new MTConnectCycloneAdapter());

        private readonly object _lock = new object();

        /// <summary>
        /// Last line (without timestamp) per data item, and per active condition code; a new agent gets all of them.
        /// </summary>
        private readonly Dictionary<string, string> _current = new Dictionary<string, string>();

        private readonly List<StreamWriter> _agents = new List<StreamWriter>();
        private TcpListener _listener;
        private string _printerId;

        private MTConnectCycloneAdapter()
        {
        }

        public static MTConnectCycloneAdapter GetInstance => _instance.Value;

        public event Action<AgentConnectionStatus> OnAgentConnectionStatusChanged;

        public bool IsAgentConnected
        {
            get { lock (_lock) return _agents.Count > 0; }
        }

        /// <summary>
        /// Listens for agents on the loopback port; the printer id is sent to each as its serial number. A second call does nothing.
        /// </summary>
        public void StartAdapter(string printerId, int port = DefaultPort)
        {
            lock (_lock)
            {
                if (_listener != null)
                    return;
                _printerId = printerId;
                _listener = new TcpListener(IPAddress.Loopback, port);
                _listener.Start();
            }
            Logger.Log(LogLevel.Info, $"MT CONNECT: adapter of {printerId} listens on port {port}");
            Task.Run(AcceptAgentsAsync);
        }

        /// <summary>
        /// Records the value of the data item and sends it to the agents when it changed or the item is always sent.
        /// </summary>
        public void UpdateDataItem(MTConnectCommon.DataItemIds dataItemId, object value, object item = null)
        {
            bool isForceUpdate = false;
            string id = MTConnectCommon.GenerateDataItemId(dataItemId, ref value, item, ref isForceUpdate);
            if (string.IsNullOrEmpty(id))
                return;

            string line = id + "|" + (value == null ? "UNAVAILABLE" : Convert.ToString(value, CultureInfo.InvariantCulture));
            lock (_lock)
            {
                if (!isForceUpdate && _current.TryGetValue(id, out string last) && last == line)
                    return;
                _current[id] = line;
                Send(line);
            }
        }

        /// <summary>
        /// Raises (FAULT or WARNING) or clears (NORMAL) the condition of one native code.
        /// </summary>
        public void UpdateCondition(string description, string nativeCode, string nativeSeverity, bool isFault, MTConnectCommon.MTConnectErrorAction errorAction)
        {
            string key = ConditionDataItemId + ":" + nativeCode;
            lock (_lock)
            {
                if (errorAction == MTConnectCommon.MTConnectErrorAction.Added)
                {
                    _current[key] = $"{ConditionDataItemId}|{(isFault ? "FAULT" : "WARNING")}|{nativeCode}|{nativeSeverity}||{description}";
                    Send(_current[key]);
                }
                else if (_current.Remove(key))
                {
                    Send($"{ConditionDataItemId}|NORMAL|{nativeCode}|||");
                }
            }
        }

        private async Task AcceptAgentsAsync()
        {
            try
            {
                while (true)
                {
                    TcpClient client = await _listener.AcceptTcpClientAsync().ConfigureAwait(false);
                    _ = Task.Run(() => ServeAgentAsync(client));
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private async Task ServeAgentAsync(TcpClient client)
        {
            // A stuck agent must not block the callers' writes for longer than a heartbeat.
            client.SendTimeout = HeartbeatMs;
            NetworkStream stream = client.GetStream();
            var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
            bool isFirst;
            try
            {
                lock (_lock)
                {
                    writer.WriteLine("* serialNumber: " + _printerId);
                    writer.WriteLine(Timestamp() + "|" + ConditionDataItemId + "|NORMAL||||");
                    foreach (string line in _current.Values)
                        writer.WriteLine(Timestamp() + "|" + line);
                    _agents.Add(writer);
                    isFirst = _agents.Count == 1;
                }
                Logger.Log(LogLevel.Info, "MT CONNECT: agent connected");
                if (isFirst)
                    OnAgentConnectionStatusChanged?.Invoke(AgentConnectionStatus.Connected);

                var reader = new StreamReader(stream, Encoding.UTF8);
                string request;
                while ((request = await reader.ReadLineAsync().ConfigureAwait(false)) != null)
                {
                    if (request.StartsWith("* PING", StringComparison.Ordinal))
                    {
                        lock (_lock)
                            writer.WriteLine("* PONG " + HeartbeatMs);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Debug, "MT CONNECT: agent connection ended: " + ex.Message);
            }

            bool isLast;
            lock (_lock)
                isLast = _agents.Remove(writer) && _agents.Count == 0;
            client.Close();
            Logger.Log(LogLevel.Info, "MT CONNECT: agent disconnected");
            if (isLast)
                OnAgentConnectionStatusChanged?.Invoke(AgentConnectionStatus.Disconnected);
        }

        /// <summary>
        /// Writes one timestamped line to every agent; an agent that cannot take it is closed. Called under _lock.
        /// </summary>
        private void Send(string line)
        {
            string shdr = Timestamp() + "|" + line;
            foreach (StreamWriter agent in _agents)
            {
                try
                {
                    agent.WriteLine(shdr);
                }
                catch (Exception)
                {
                    // Closing ends the agent's read loop, which removes it.
                    agent.BaseStream.Close();
                }
            }
        }

        private static string Timestamp()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
        }
    }
}
