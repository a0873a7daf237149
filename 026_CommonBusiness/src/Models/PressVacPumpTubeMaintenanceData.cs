/*
 * Carries a run time as maintenance data and shows it as a day count with clock time.
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;
using System;

namespace Common.Business.Models
{
    public class PressVacPumpTubeMaintenanceData : MaintenanceDataBase, IPressVacPumpTubeMaintenanceData
    {
        public PressVacPumpTubeMaintenanceData()
        { }

        public PressVacPumpTubeMaintenanceData(TimeSpan runTime)
        {
            PressVacRunTime = runTime; 
        }

        /// <summary>
        /// Reads the JSON as PrintTimeMaintenanceData and takes its PrintTime as the run time.
        /// </summary>
        public PressVacPumpTubeMaintenanceData(string json)
        {
            PrintTimeMaintenanceData task =
                JsonConvert.DeserializeObject<PrintTimeMaintenanceData>(json);
            PressVacRunTime = task.PrintTime;
        }

        public TimeSpan PressVacRunTime { get; set; }

        /// <summary>
        /// ddd pads days to at least three digits, so 1 day 2 h 3 min 4 s shows "001 02:03:04".
        /// </summary>
        public override string DisplayData => string.Format("{0:ddd\\ hh\\:mm\\:ss}", PressVacRunTime);
    }
}
