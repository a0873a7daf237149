/*
 * Maintenance record of a single system time span, buildable from a value or from its own JSON.
 */
using System;
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;

namespace Common.Business.Models
{
    public class SystemTimeMaintenanceData : MaintenanceDataBase, ISystemTimeMaintenanceData 
    {
        public SystemTimeMaintenanceData()
        {
        }

        public SystemTimeMaintenanceData(TimeSpan systemTime)
        {
            SystemTime = systemTime;
        }

        public SystemTimeMaintenanceData(string json)
        {

            var systemTimeMaintenanceData = JsonConvert.DeserializeObject<SystemTimeMaintenanceData>(json);
            SystemTime = systemTimeMaintenanceData.SystemTime;
        }

        public TimeSpan SystemTime { get; set; }

        /// <summary>
        /// Custom TimeSpan format with at least three day digits: 1 day 2 h 3 min 4 s shows as "001
        /// 02:03:04".
        /// </summary>
        public override string DisplayData => SystemTime.ToString(@"ddd\ hh\:mm\:ss");
    }
}
