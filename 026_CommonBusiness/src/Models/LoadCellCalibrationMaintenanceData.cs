/*
 * Formats load cell calibration results: a section for each cartridge, then the waste result and
 * the tissue licence flag.
 */
using Common.Business.Interfaces.Models;
using System;
using System.Text;

namespace Common.Business.Models
{
  public class LoadCellCalibrationMaintenanceData : SequenceMaintenanceData, ILoadCellCalibrationMaintenanceData
  {
    /// <summary>
    /// The wizard result is not created here. LoadCellCalibrationWizardResult and its
    /// CartridgesCalibResults array must be assigned before DisplayData is read, because only the
    /// parts reached through ?. tolerate null.
    /// </summary>
    public LoadCellCalibrationMaintenanceData(string name, Guid guid, TimeSpan printTime, TimeSpan systemOnTime) : base(name, guid, printTime, systemOnTime)
    {
    }

    public LoadCellCalibrationWizardResult LoadCellCalibrationWizardResult { get; set; }

    public override string DisplayData
    {
      get
      {
        var sb = new StringBuilder();

        sb.Append($"{Name} Cartridges Results");

        foreach (var result in LoadCellCalibrationWizardResult.CartridgesCalibResults)
        {
          var cartridgeData = new StringBuilder();
          cartridgeData.AppendLine();
          // Null-conditional access lets a null cartridge entry, or a cartridge with no Result,
          // print empty values instead of throwing. For example: Cartridge 2: IsSelected = ,
          // ErrorsMask = , Status = .
          cartridgeData.Append($"Cartridge {result?.Cartridge}: " +
                           $"IsSelected = {result?.Result?.IsItemSelectedInWizard}, " +
                           $"ErrorsMask = {result?.Result?.LoadCellCalibErrorsMask}, " +
                           $"Status = {result?.Result?.Status}");
          sb.Append(cartridgeData);
        }
        
        sb.AppendLine();
        sb.Append($"{Name} Waste Results:");
        sb.AppendLine();
        // A null WasteCalibResult likewise prints empty values after each label.
        sb.Append($"Waste: IsSelected = {LoadCellCalibrationWizardResult.WasteCalibResult?.IsItemSelectedInWizard}, " +
                       $"ErrorsMask = {LoadCellCalibrationWizardResult.WasteCalibResult?.LoadCellCalibErrorsMask}, " +
                       $"Status = {LoadCellCalibrationWizardResult.WasteCalibResult?.Status}");
        sb.Append($"IsTissueLicensed: {LoadCellCalibrationWizardResult.IsTissueLicensed}");
        return sb.ToString();
      }
    }
  }
}
