/*
 * Adds a read-only system time span to the displayable maintenance data.
 */
using System;

namespace Common.Business.Interfaces.Models
{
    public interface ISystemTimeMaintenanceData : IMaintenanceDataBase
    {
        TimeSpan SystemTime { get; }
    }
}
