namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the StartMrwPrint step.
/// </summary>
public interface IStartMrwPrint
{
}
