namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the UpdateFromParameter step.
/// </summary>
public interface IUpdateFromParameter
{
}
