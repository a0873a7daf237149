using System;

namespace Common.Services.Interfaces.Configurations
{
    /// <summary>TCP ports of the command server.</summary>
    public interface ITcpConfiguration
    {
        Int32 Port { get; }
        Int32 LoggingPort { get; }
    }
}
