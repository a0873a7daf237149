/*
 * Extends the shared application manager contract with change notification, disposal and access to
 * the print, firmware update and maintenance managers.
 */
using System.ComponentModel;
using System;
using Common.Business.Interfaces.Managers;

namespace Cyclone.Business.Interfaces.Managers
{
	public interface ICycloneApplicationManager : IApplicationManager, INotifyPropertyChanged, IDisposable
	{
		IPrintManager PrintManager { get; }
		IFirmwareUpdateManager FirmwareUpdateManager { get; }
		IMaintenanceManager MaintenanceManager { get; }
	}
}
