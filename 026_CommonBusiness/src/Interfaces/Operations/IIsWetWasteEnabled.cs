namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the IsWetWasteEnabled step.
/// </summary>
public interface IIsWetWasteEnabled
{
}
