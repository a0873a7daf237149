namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the HRWMain step.
/// </summary>
public interface IHRWMain
{
}
