/*
 * Read-only lists of channel volumes and of print times at resin filter replacement.
 */
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Models
{
    public interface IResinFilterMaintenanceData
    {
        IList<double> ChannelVolumes { get; }
        IList<TimeSpan> PrintTimeAtReplacement { get; }
    }
}
