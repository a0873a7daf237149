/*
 * Declares a factory for two objects: a string data queue for log messages and the Cyclone
 * application manager. The manager is not built from scratch; it is given already-created
 * collaborators, including the state machine, print, firmware update, maintenance, heater,
 * password, error and parameter managers, a configuration zipper, a central state changer, the
 * system director and the alert indication manager, so callers must construct all of these first.
 */
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Cyclone.Business.Interfaces.Managers;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Sync;
using Common.Business.Interfaces.StateMachines;
using Common.Services.Interfaces.Errors;

namespace Cyclone.Business.Interfaces.Factories
{
	public interface ICycloneModelFactory
	{
		IDataQueue<string> CreateLogMessageQueue();
		/// <summary>
		/// ICycloneApplicationManager exposes properties of the same types as the print, firmware
		/// update and maintenance manager parameters.
		/// </summary>
		ICycloneApplicationManager CreateCycloneApplicationManager(IStateMachine stateMachine, IPrintManager printManager,
										                           IFirmwareUpdateManager firmwareUpdateManager, 
										                           IMaintenanceManager maintenanceManager, 
										                           IInJobMaintenanceManager inJobMaintenanceManager,
										                           IHeaterManager heaterManager, IPasswordManager passwordManager,
										                           IErrorManager errorManager, IParameterManager parameterManager, 
										                           IConfigurationZipper configurationZipper,
										                           ICentralStateChanger centralStateChanger, ITelnedexSolvatoFsm systemDirector,
										                           IErrorHandler errorHandler, 
										                           IAlertIndicationManager alertIndicationManager);
	}
}
