namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the EmptyHead step.
/// </summary>
public interface IEmptyHead
{
}
