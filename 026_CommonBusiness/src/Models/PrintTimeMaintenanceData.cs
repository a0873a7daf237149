/*
 * Holds a print duration as maintenance data. It can be set directly or read from JSON, and is
 * displayed as days and time.
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;
using System;

namespace Common.Business.Models
{
    public class PrintTimeMaintenanceData : MaintenanceDataBase, IPrintTimeMaintenanceData
    {
        public PrintTimeMaintenanceData()
        {
        }

        public PrintTimeMaintenanceData(TimeSpan printTime)
        {
            PrintTime = printTime;
        }

        public PrintTimeMaintenanceData(string json)
        {
            var data = JsonConvert.DeserializeObject<PrintTimeMaintenanceData>(json);
            PrintTime = data.PrintTime;
        }

        public TimeSpan PrintTime { get; set; }

        /// <summary>
        /// Days use at least three digits. For example, 1 day 2:03:04 shows as "001 02:03:04".
        /// </summary>
        public override string DisplayData => PrintTime.ToString("ddd\\ hh\\:mm\\:ss");
    }
}
