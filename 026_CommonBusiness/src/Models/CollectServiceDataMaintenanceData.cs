/*
 * Sequence maintenance data for a service-data collection, carrying a result with a status and a
 * zip size. The constructor passes its arguments to the base class and creates a default result.
 * DisplayData renders the name, the status and the size on three lines.
 */
using Common.Business.Interfaces.Models;
using Common.Services;
using Common.Services.Interfaces;
using System;
using System.Text;

namespace Common.Business.Models
{
    public class CollectServiceDataMaintenanceData : SequenceMaintenanceData, ICollectServiceDataMaintenanceData
    {
        public CollectServiceDataMaintenanceData(string name, Guid guid, TimeSpan printTime, TimeSpan systemOnTime) : 
            base(name, guid, printTime, systemOnTime)
        {
            // Starting with a default result keeps DisplayData from dereferencing null, unless a
            // caller later assigns null.
            CollectServiceDataWizardResult = new CollectServiceDataWizardResult();
        }

        public CollectServiceDataWizardResult CollectServiceDataWizardResult { get; set; }

        public override string DisplayData
        {
            get
            {
                StringBuilder collectServiceDataMaintenanceDataStringBuilder = new StringBuilder();


                collectServiceDataMaintenanceDataStringBuilder.Append($"{Name}");
                collectServiceDataMaintenanceDataStringBuilder.AppendLine();
                collectServiceDataMaintenanceDataStringBuilder.Append($"Status: {CollectServiceDataWizardResult.Status}");
                collectServiceDataMaintenanceDataStringBuilder.AppendLine();
                collectServiceDataMaintenanceDataStringBuilder.Append($"ZipFileSizeMb: {CollectServiceDataWizardResult.ZipFileSizeMb} MB");
                collectServiceDataMaintenanceDataStringBuilder.AppendLine();

                // Each of the three lines ends in a line break. A fresh result shows Status:
                // LogHistoryNotCollected and ZipFileSizeMb: 0 MB.
                return collectServiceDataMaintenanceDataStringBuilder.ToString();
            }
        }
    }


    public class CollectServiceDataWizardResult : ICollectServiceDataWizardResult
    {
        /// <summary>
        /// Defaults describe a collection that has not yet gathered log history and has produced no
        /// zip.
        /// </summary>
        public CollectServiceDataWizardResult()
        {
            Status = CollectServiceDataStatus.LogHistoryNotCollected;
            ZipFileSizeMb = 0;
        }
        public CollectServiceDataStatus Status { get; set; }
        public double ZipFileSizeMb { get; set; }
    }

}
