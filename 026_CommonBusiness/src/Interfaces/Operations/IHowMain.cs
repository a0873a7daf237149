/*
 * Exposes the current stage of the HOW main flow as a HowStage.
 */
namespace Common.Business.Interfaces.Operations;

public interface IHowMain
{
    HowStage HowStage { get; }
}
