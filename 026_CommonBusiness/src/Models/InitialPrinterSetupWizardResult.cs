/*
 * Carries the three status values reported by the initial printer setup wizard.
 */
using Common.Business.Interfaces.Models;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Models
{
  public class InitialPrinterSetupWizardResult : IInitialPrinterSetupWizardResult
  {
    /// <summary>
    /// Leaves all three statuses at the enum's zero value. The other constructor sets all three at
    /// once.
    /// </summary>
    public InitialPrinterSetupWizardResult()
    {
    }

    public InitialPrinterSetupWizardResult(InitialPrinterSetupWizardStatus vacuumSensorsCalibrationResult,
                                           InitialPrinterSetupWizardStatus headFillingCalibrationResult,
                                           InitialPrinterSetupWizardStatus printHeadSerialNumbersSaveResult)
    {
      VacuumSensorsCalibrationResult = vacuumSensorsCalibrationResult;
      HeadFillingCalibrationResult = headFillingCalibrationResult;
      PrintHeadSerialNumbersSaveResult = printHeadSerialNumbersSaveResult;
    }

    public InitialPrinterSetupWizardStatus VacuumSensorsCalibrationResult { get; set; }
    public InitialPrinterSetupWizardStatus HeadFillingCalibrationResult { get; set; }
    public InitialPrinterSetupWizardStatus PrintHeadSerialNumbersSaveResult { get; set; }
  }
}
