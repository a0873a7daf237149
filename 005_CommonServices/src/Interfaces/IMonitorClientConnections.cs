/*
 * A contract for a count of connected clients that callers raise and lower through two methods,
 * with an event that carries the changed value.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Number of connected command clients.</summary>
    public interface IMonitorClientConnections
    {
        event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;
        Int32 NumClientsConnected { get; }
        void IncrementClientConnections();
        void DecrementClientConnections();
    }
}
