/*
 * Holds one load cell's calibration outcome: whether it was selected in the wizard, an error bit
 * mask and a status.
 */
using Common.Business.Interfaces.Models;
using Common.Services;


namespace Common.Business.Models
{
  public class LoadCellCalibrationResult : ILoadCellCalibrationResult
  {
    public LoadCellCalibrationResult()
    {
    }
    public LoadCellCalibrationResult(bool isSelected, uint errorsMask, LoadCellCalibStatus status)
    {
      IsItemSelectedInWizard = isSelected;
      LoadCellCalibErrorsMask = errorsMask;
      Status = status;
    }

    public bool IsItemSelectedInWizard { get; set; }
    public uint LoadCellCalibErrorsMask { get; set; }
    public LoadCellCalibStatus Status { get; set; }
  }
}
