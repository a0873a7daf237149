namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the GenericTrueFalse step.
/// </summary>
public interface IGenericTrueFalse
{
}
