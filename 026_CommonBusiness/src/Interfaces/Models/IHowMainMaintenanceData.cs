/*
 * Maintenance record giving a name, Guid, print and system-on times, and a selected channel and
 * head.
 */
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Models
{
    public interface IHowMainMaintenanceData
    {
        string Name { get; set; }
        Guid Guid { get; set; }
        TimeSpan PrintTime { get; set; }
        TimeSpan SystemOnTime { get; set; }
        int SelectedChannel { get; set; }
        int SelectedHead { get; set; }

        /// <summary>
        /// Each result carries head and iteration indexes, voltage, gain, target weight and status.
        /// </summary>
        IList<IHowCalibrationResult> HowCalibrationResults { get; set; }
    }
}
