using System;
using Common.Services.Interfaces;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Maintenance records of the back end.
    /// </summary>
    public interface IMaintenanceDataManagerAdapter
    {
        IMaintenanceData[] GetMaintenanceRecords(DateTime start, DateTime end);
    }
}
