namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the MaterialManagerHowSuccess step.
/// </summary>
public interface IMaterialManagerHowSuccess
{
}
