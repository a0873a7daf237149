/*
 * Read-only maintenance summary: alert, sequence name, last performed and due times as strings,
 * and last duration.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IMaintenanceInfo
    {
        UInt32 Alert { get; }
        String MaintenanceSequence { get; }
        String LastPerformed { get; }
        Int32 LastDuration { get; }
        String DueAt { get; }
    }
}
