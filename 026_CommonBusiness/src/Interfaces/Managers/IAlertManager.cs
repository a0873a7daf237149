using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using System;

namespace Common.Business.Interfaces.Managers;

/// <summary>
/// The interface for alerts related functions.
/// </summary>
public interface IAlertManager : IClearAlert
{
	/// <summary>
	/// Adds an alert subscriber to be notified
	///  when alerts have changed.
	/// </summary>
	/// <param name="subscriber"></param>
	void AddSubscriber(IAlertSubscriber subscriber);

	/// <summary>
	/// Get a list of active alerts.
	/// </summary>
	IAlert[] CurrentAlerts { get; }

	/// <summary>
	/// Publish an error for processing.
	/// </summary>
	/// <param name="alert"></param>
	void PublishAlert(uint alert);

	/// <summary>
	/// Publish an error for processing.
	/// </summary>
	/// <param name="alert"></param>
	void PublishAlert(Error alert);

	/// <summary>
	/// Mask or unmask an alert.  
	/// </summary>
	/// <param name="code">UI code of the alert</param>
	/// <param name="isMasked">true to mask, false to unmask</param>
	/// <returns>returns true if success</returns>
	bool MaskAlert(uint code, bool isMasked, Alert.ClearSource maskedClearSources);

	/// <summary>
	/// Mark whether or not an alert is "Popupable"
	/// </summary>
	/// <param name="code"></param>
	/// <param name="isPopupable"></param>
	/// <returns></returns>
	bool SetAlertPopupable(uint code, bool isPopupable);

	/// <summary>
	/// Get the error manager
	/// </summary>
	/// <returns></returns>
	IErrorManager getErrorManager();

	/// <summary>
	/// Gets triggered every time a new alert is triggered
	/// </summary>
	event Action NewAlertTriggered;

	/// <summary>
	/// CIM + MTConnect + OPC do not show the cleared alerts - this event resolve it
	/// </summary>
	event Action ClearAlertsDone;

	/// <summary>
	/// set the error manager
	/// </summary>
	void setErrorManager(IErrorManager errorManager);
}
