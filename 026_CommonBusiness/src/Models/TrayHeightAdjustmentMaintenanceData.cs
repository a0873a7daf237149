/*
 * Sequence maintenance record for a tray height adjustment, carrying the wizard's platter
 * positions and showing them under the sequence name.
 */
using System.Text;
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;
using System;

namespace Common.Business.Models
{
    public class TrayHeightAdjustmentMaintenanceData: SequenceMaintenanceData, ITrayHeightAdjustmentMaintenanceData
    {
        /// <summary>
        /// The base constructor runs Init, and the wizard data starts with all three positions at
        /// 0.
        /// </summary>
        public TrayHeightAdjustmentMaintenanceData(string name, Guid guid, TimeSpan printTime, TimeSpan systemOnTime) : 
            base(name, guid, printTime, systemOnTime)
        {
            TrayHeightAdjustmentWizardData = new TrayHeightAdjustmentWizardData();
        }

        public TrayHeightAdjustmentWizardData TrayHeightAdjustmentWizardData { get; set; }

        /// <summary>
        /// Produces four lines, each ended by a line break: the name, then the platter position,
        /// its maximum and its original value. A fresh record shows "PlatterPositionValue: 0".
        /// </summary>
        public override string DisplayData
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append($"{Name}");
                stringBuilder.AppendLine();
                stringBuilder.Append($"PlatterPositionValue: {TrayHeightAdjustmentWizardData.PlatterPositionValue}");
                stringBuilder.AppendLine();
                stringBuilder.Append($"MaxPlatterPositionValue: {TrayHeightAdjustmentWizardData.MaxPlatterPositionValue}");
                stringBuilder.AppendLine();
                stringBuilder.Append($"OriginalPlatterPositionValue: {TrayHeightAdjustmentWizardData.OriginalPlatterPositionValue}");
                stringBuilder.AppendLine();
                return stringBuilder.ToString();
            }
        }
    }
}
