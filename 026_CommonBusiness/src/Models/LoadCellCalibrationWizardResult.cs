/*
 * Groups load cell calibration results: an array of per-cartridge results, the waste result and
 * the tissue licence flag. Each cartridge result pairs a cartridge number with its own result.
 */
using Common.Business.Interfaces.Models;

namespace Common.Business.Models
{
  public class LoadCellCalibrationWizardResult : ILoadCellCalibrationWizardResult
  {
    public LoadCellCalibrationWizardResult()
    {
    }
    public LoadCellCalibrationWizardResult(CartridgeLoadCellCalibrationResult[] cartridgesCalibResults, LoadCellCalibrationResult wasteCalibResult, bool isTissueLicensed)
    {
      CartridgesCalibResults = cartridgesCalibResults;
      WasteCalibResult = wasteCalibResult;
      IsTissueLicensed = isTissueLicensed;
    }

    public CartridgeLoadCellCalibrationResult[] CartridgesCalibResults { get; set; }
    public LoadCellCalibrationResult WasteCalibResult { get; set; }
    public bool IsTissueLicensed { get; set; }
  }

  public class CartridgeLoadCellCalibrationResult : ICartridgeLoadCellCalibrationResult
  {
    public CartridgeLoadCellCalibrationResult()
    {
    }
    /// <summary>
    /// Only the cartridge number is set here, and Result stays null until assigned. The display
    /// code tolerates that through null-conditional access.
    /// </summary>
    public CartridgeLoadCellCalibrationResult(int cartridge)
    {
      Cartridge = cartridge;
    }
    public int Cartridge { get; set; }
    public LoadCellCalibrationResult Result { get; set; }
  }
}
