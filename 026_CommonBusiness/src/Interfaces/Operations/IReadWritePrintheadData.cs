namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the ReadWritePrintheadData step.
/// </summary>
public interface IReadWritePrintheadData
{
}
