/*
 * Formats the initial printer setup wizard record as text. It writes Name, then the vacuum sensor
 * calibration, head filling calibration and print head serial number save results, each on its own
 * line.
 */
using Common.Business.Interfaces.Models;
using Common.Services;
using System;
using System.Text;

namespace Common.Business.Models
{
  public class InitialPrinterSetupMaintenanceData : SequenceMaintenanceData, IInitialPrinterSetupMaintenanceData
  {
    public InitialPrinterSetupMaintenanceData(string name, Guid guid, TimeSpan printTime, TimeSpan systemOnTime) : base(name, guid, printTime, systemOnTime)
    {
      // Creating the result here lets DisplayData work on a fresh record. Until real results are
      // set, each status prints as the enum's zero value.
      InitialPrinterSetupWizardResult = new InitialPrinterSetupWizardResult();
    }

    public InitialPrinterSetupWizardResult InitialPrinterSetupWizardResult { get; set; }
    
    public override string DisplayData
    {
      get
      {
        var sb = new StringBuilder();

        sb.Append($"{Name}");
        sb.AppendLine();
        sb.Append($"VacuumSensorsCalibrationResult: {InitialPrinterSetupWizardResult.VacuumSensorsCalibrationResult}");
        sb.AppendLine();
        sb.Append($"HeadFillingCalibrationResult: {InitialPrinterSetupWizardResult.HeadFillingCalibrationResult}");
        sb.AppendLine();
        sb.Append($"PrintHeadSerialNumbersSaveResult: {InitialPrinterSetupWizardResult.PrintHeadSerialNumbersSaveResult}");
        sb.AppendLine();
        return sb.ToString();
      }
    }

  }
}
