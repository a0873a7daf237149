namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the SetBitId step.
/// </summary>
public interface ISetBitId
{
}
