namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the DisableActiveBay step.
/// </summary>
public interface IDisableActiveBay
{
}
