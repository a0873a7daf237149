/*
 * Maintenance record giving a name, Guid, print and system-on times, and a selected channel and
 * head.
 */
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Models
{
    public interface IBlockStatusMaintenanceData
    {
        string Name { get; set; }
        Guid Guid { get; set; }
        TimeSpan PrintTime { get; set; }
        TimeSpan SystemOnTime { get; set; }
        int SelectedChannel { get; set; }
        int SelectedHead { get; set; }

        /// <summary>
        /// Block status entries, each holding an integer status.
        /// </summary>
        IList<IBlockStatusData> BlockStatuses { get; set; }
    }
}
