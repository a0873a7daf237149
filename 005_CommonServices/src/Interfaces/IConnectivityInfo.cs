/*
 * Read-only connectivity status held as strings, including commissioning, certificates, gateway
 * address, name and timestamp, and agent status. The timestamps are strings, not DateTime, so
 * comparing them needs parsing.
 */
using System;


namespace Common.Services.Interfaces
{
    public interface IConnectivityInfo
    {
        String commissioningStatus { get; }
        String certificatesStatus { get; }
        String gatewayIPAddress { get; }
        String gatewayComputerName { get; }
        String MTConnectAgentStatus { get; }
        String printerConnectivityStatus { get; }
        String gatewayTimestamp { get; }
        String printerConnectedSince { get; }
    }
}
