/*
 * Adds a read-only print time to the displayable maintenance data base.
 */
using System;

namespace Common.Business.Interfaces.Models
{
    public interface IPrintTimeMaintenanceData : IMaintenanceDataBase
    {
        TimeSpan PrintTime { get; }
    }
}
