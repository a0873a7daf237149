using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// Connectivity details are all kept as strings, timestamps included.
    /// </summary>
    public class ConnectivityInfo : IConnectivityInfo
    {
        /// <summary>
        /// Commissioning status
        /// </summary>
        public string commissioningStatus { get; set; }

        /// <summary>
        /// Certificates status
        /// </summary>
        public string certificatesStatus { get; set; }

        /// <summary>
        /// Gateway IP address
        /// </summary>
        public string gatewayIPAddress { get; set; }

        /// <summary>
        /// Gateway computer
        /// </summary>
        public string gatewayComputerName { get; set; }

        /// <summary>
        /// MTConnectAgent status
        /// </summary>
        public string MTConnectAgentStatus { get; set; }

        /// <summary>
        /// Timestamp of the last gateway connection activity - date + time
        /// </summary>
        public string gatewayTimestamp { get; set; }

        /// <summary>
        /// MQTT agent linkage status
        /// </summary>
        public string printerConnectivityStatus { get; set; }

        /// <summary>
        /// Ongoing MQTT agent connectivity for a printer date + time
        /// </summary>
        public string printerConnectedSince { get; set; }
    }
}
