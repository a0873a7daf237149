namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the UpdateFwParametersFromDb step.
/// </summary>
public interface IUpdateFwParametersFromDb
{
}
