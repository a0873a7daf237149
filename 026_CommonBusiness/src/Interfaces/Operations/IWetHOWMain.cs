namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the WetHOWMain step.
/// </summary>
public interface IWetHOWMain
{
}
