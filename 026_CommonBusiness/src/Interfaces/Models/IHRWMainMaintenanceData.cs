/*
 * Settable name, Guid, print time and system-on time for an HRW maintenance record.
 */
using System;

namespace Common.Business.Interfaces.Models
{
    public interface IHRWMainMaintenanceData
    {
        string Name { get; set; }
        Guid Guid { get; set; }
        TimeSpan PrintTime { get; set; }
        TimeSpan SystemOnTime { get; set; }
    }
}
