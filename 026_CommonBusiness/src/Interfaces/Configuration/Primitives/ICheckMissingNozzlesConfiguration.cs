/*
 * Primitive for the missing-nozzle check, adding the stage of that check to ICheckMissingNozzles.
 */
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ICheckMissingNozzlesConfiguration : ICheckMissingNozzles, IPrimitiveConfiguration
    {
        CheckMissingNozzlesStage CheckMissingNozzlesStage { get; set; }
    }
}
