namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the WetHOWSetHeadboardVpp step.
/// </summary>
public interface IWetHOWSetHeadboardVpp
{
}
