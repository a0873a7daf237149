namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the BitCheckHeadboardConnectionToMainboard step.
/// </summary>
public interface IBitCheckHeadboardConnectionToMainboard
{
}
