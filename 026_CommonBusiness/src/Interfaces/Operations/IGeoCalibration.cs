/*
 * Two settable geo calibration options: exporting the parameters and ignoring the path.
 */
namespace Common.Business.Interfaces.Operations;

public interface IGeoCalibration
{
    #region //VariableAttributes

    public bool IsExportParameters { get; set; }
    public bool IgnorePath { get; set; }

    #endregion //VariableAttributes
}
