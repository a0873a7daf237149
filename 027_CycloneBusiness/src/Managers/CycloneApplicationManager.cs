/*
 * Cyclone-specific application manager that adds no behavior of its own: its constructor passes
 * every argument to ApplicationManager in the same order. It re-declares three manager properties
 * with new, each returning the base value, so code typed as this class or its interface sees the
 * same objects as the base.
 */
using Cyclone.Business.Interfaces.Managers;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Sync;
using Common.Hardware;
using Common.Services.Interfaces.Services;
using Common.Services.Interfaces.Errors;
using Common.Business.StateMachines;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Errors;
using Common.Business.Managers;
using Common.Hardware.Configuration;
using System.Collections.Generic;

namespace Cyclone.Business.Managers
{
    public class CycloneApplicationManager : ApplicationManager, ICycloneApplicationManager
    {

        /// <summary>
        /// Parameter order mirrors the base constructor, and CycloneModelFactory calls this with
        /// door configurations and hardware type taken from its stored hardware configuration.
        /// </summary>
        public CycloneApplicationManager(IStateMachine stateMachine,
           IPrintManager printManager,
           IFirmwareUpdateManager firmwareUpdateManager,
           IMaintenanceManager maintenanceManager,
           IInJobMaintenanceManager inJobMaintenanceManager,
           IHeaterManager heaterManager,
           IList<DoorConfiguration> doorConfigurations,
           IPasswordManager passwordManager,
           IErrorManager errorManager,
           IParameterManager parameterManager,
           IConfigurationZipper configurationZipper,
           ICentralStateChanger centralStateChanger,
           ITelnedexSolvatoFsm systemDirector,
           HardwareType printerHardwareType,
           IErrorHandler errorHandler,
           IAlertIndicationManager alertIndicationManager
           )
            : base(
                stateMachine,
                printManager,
                firmwareUpdateManager,
                maintenanceManager,
                inJobMaintenanceManager,
                heaterManager,
                doorConfigurations,
                passwordManager,    
                errorManager,
                parameterManager,
                configurationZipper,
                centralStateChanger,
                systemDirector,
                printerHardwareType,
                errorHandler,
                alertIndicationManager)
        {
        }

        /// <summary>
        /// new hides the inherited member instead of overriding it, so which property a call binds
        /// to depends on the static type, though both return the same base value.
        /// </summary>
        public new IPrintManager PrintManager => base.PrintManager;

        public new IFirmwareUpdateManager FirmwareUpdateManager { get => base.FirmwareUpdateManager; }

        public new IMaintenanceManager MaintenanceManager { get => base.MaintenanceManager; }
    }
}
