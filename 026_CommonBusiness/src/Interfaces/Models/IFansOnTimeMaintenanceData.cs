/*
 * Read-only maintenance data giving how long the fans have been on.
 */
using System;

namespace Common.Business.Interfaces.Models
{
    public interface IFansOnTimeMaintenanceData
    {
        TimeSpan FansOnTime { get; }
    }
}
