/*
 * Settable maintenance record: an Int64 id, action, start and end times, status, alert code, and
 * JSON type, data and display data as strings.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IMaintenanceData
    {
        Int64 Id { get; set; }
        MaintenanceDbAction Action { get; set; }
        DateTime StartDateTime { get; set; }
        DateTime EndDateTime { get; set; }
        MaintenanceDbStatus Status { get; set; }
        UInt32 Alert { get; set; }
        String JsonType { get; set; }
        String JsonData { get; set; }
        String JsonDisplayData { get; set; }
    }
}
