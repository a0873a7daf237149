namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the HaspFile step.
/// </summary>
public interface IHaspFile
{
}
