/*
 * Links a read-only cartridge number to its settable load cell calibration data.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface ICartridgeLoadCellCalibWizardData
    {
        Int32 Cartridge { get; }
        ILoadCellCalibWizardData LoadCellCalibWizardData { get; set; }
    }
}
