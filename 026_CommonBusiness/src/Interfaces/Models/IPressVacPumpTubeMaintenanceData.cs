/*
 * Adds a read-only press-vac run time to the displayable maintenance data.
 */
using System;

namespace Common.Business.Interfaces.Models
{
    public interface IPressVacPumpTubeMaintenanceData : IMaintenanceDataBase
    {
        TimeSpan PressVacRunTime { get; }
    }
}
