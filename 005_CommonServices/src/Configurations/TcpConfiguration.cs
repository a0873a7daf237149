using Common.Services.Interfaces.Configurations;

namespace Common.Services.Configurations
{
    /// <summary>
    /// includes the methods for communication, such as the port
    /// </summary>
    public class TcpConfiguration : ITcpConfiguration
    {
        /// <summary>
        /// Defaults to false, so the listener is not bound to the loopback address unless a caller
        /// sets this.
        /// </summary>
        public bool UseLoopback { get; set; } = false;
        /// <summary>
        /// Port and LoggingPort have no default and start at zero until configured.
        /// </summary>
        public int Port { get; set; }
        public int LoggingPort { get; set; }
    }
}
