using System;
using Common.Business;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Log messages of the back end, per log type.
    /// </summary>
    public interface IMessageLoggingModelAdapter
    {
        LogType[] LogTypes { get; }
        bool RegisterForMessageReadyEvent(LogType logType, EventHandler<string> handler);
        bool UnregisterForMessageReadyEvent(LogType logType, EventHandler<string> handler);
    }
}
