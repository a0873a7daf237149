/*
 * Conditional operation whose only added setting is the wizard stage it runs in.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IIsGeoCalibFileExistConfiguration : IConditionalConfiguration
    {
        IsGeoCaliFileExistStage WizardStage { get; set; }
    }
}
