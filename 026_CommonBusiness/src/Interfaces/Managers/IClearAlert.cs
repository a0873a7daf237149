/*
 * Declares clearing one alert or all alerts. A single clear defaults to not forced with the Button
 * source, and clearing all defaults to the BeginPrint source.
 */
using Common.Services.Errors;

namespace Common.Business.Interfaces.Managers;

public interface IClearAlert
{
    void ClearAlert(uint alert, bool forceClear = false, Alert.ClearSource source = Alert.ClearSource.Button);
	void ClearAllAlerts(Alert.ClearSource source = Alert.ClearSource.BeginPrint);
}
