/*
 * Sequence maintenance data that also exposes a read-only repeat interval.
 */
using System;

namespace Common.Business.Interfaces.Models
{
    public interface IRepeatingSequenceMaintenanceData : ISequenceMaintenanceData, IMaintenanceDataBase
    {
        TimeSpan RepeatInterval { get; }
    }
}
