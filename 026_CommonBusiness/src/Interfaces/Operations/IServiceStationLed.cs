namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the ServiceStationLed step.
/// </summary>
public interface IServiceStationLed
{
}
