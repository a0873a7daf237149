/*
 * Selects a heater, its enabled state, and whether all other heaters are disabled.
 */
namespace Common.Business.Interfaces.Operations;

public interface IEnableHeater
{
    Heaters HeaterId { get; set; }
    bool IsEnabled { get; set; }
    bool DisableAllOtherHeaters { get; set; }
}
