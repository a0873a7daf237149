namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the HeatersOnMaxTemp step.
/// </summary>
public interface IHeatersOnMaxTemp
{
}
