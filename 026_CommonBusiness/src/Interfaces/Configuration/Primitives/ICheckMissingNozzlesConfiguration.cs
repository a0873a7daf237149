using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ICheckMissingNozzlesConfiguration : ICheckMissingNozzles
    {
        CheckMissingNozzlesStage CheckMissingNozzlesStage { get; set; }
    }
}
