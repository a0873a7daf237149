namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the WetHOWFireAll step.
/// </summary>
public interface IWetHOWFireAll
{
}
