/*
 * Reports the current wizard stage of the geo calibration file check.
 */
namespace Common.Business.Interfaces.Operations;

public interface IIsGeoCalibFileExist
{
    public IsGeoCaliFileExistStage WizardStage { get; }
}
