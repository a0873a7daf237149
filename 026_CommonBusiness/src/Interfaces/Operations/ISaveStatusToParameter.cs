namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the SaveStatusToParameter step.
/// </summary>
public interface ISaveStatusToParameter
{
}
