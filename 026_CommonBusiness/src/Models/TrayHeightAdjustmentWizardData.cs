/*
 * Holds three values from the tray height adjustment wizard: the platter position, its maximum and
 * its original value. The parameterless constructor leaves all three at 0, and the other sets them
 * in the order given.
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;

namespace Common.Business.Models
{
    public class TrayHeightAdjustmentWizardData :ITrayHeightAdjustmentWizardData
    {
        public TrayHeightAdjustmentWizardData()
        {
        }

        public TrayHeightAdjustmentWizardData(int  platterPositionValue, int maxPlatterPositionValue, int  originalPlatterPositionValue)
        {
            PlatterPositionValue = platterPositionValue;
            MaxPlatterPositionValue = maxPlatterPositionValue;
            OriginalPlatterPositionValue = originalPlatterPositionValue;
        }

        public int PlatterPositionValue { get; set; }

        public int MaxPlatterPositionValue { get; set; }

        public int OriginalPlatterPositionValue { get; set; }
    }
}
