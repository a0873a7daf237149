using System;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.DataAccess.Values
{
    /// <summary>
    /// One maintenance record as read from or written to the maintenance table.
    /// </summary>
    public class MaintenanceData : IMaintenanceData
    {
        public MaintenanceData()
        {
        }

        /// <summary>
        /// A record of the given action, status and alert.
        /// </summary>
        public MaintenanceData(MaintenanceDbAction action, MaintenanceDbStatus status, uint alert)
        {
            Action = action;
            Status = status;
            Alert = alert;
        }

        public long Id { get; set; }
        public MaintenanceDbAction Action { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public MaintenanceDbStatus Status { get; set; }
        public uint Alert { get; set; }
        public string JsonType { get; set; }
        public string JsonData { get; set; }
        public string JsonDisplayData { get; set; }
    }
}
