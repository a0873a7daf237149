/*
 * Builds business-layer objects that need values from the hardware configuration given at
 * construction. The log message queue is created with a fixed argument of 200. The application
 * manager is created by forwarding the caller's managers in order while inserting the door
 * configurations and printer hardware type taken from that stored configuration, so callers never
 * supply them.
 */
using Cyclone.Business.Interfaces.Factories;
using Cyclone.Business.Interfaces.Managers;
using Cyclone.Business.Managers;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware.Configuration;
using Common.Services.Interfaces.Configurations;
using Common.Services.Interfaces.Errors;
using Common.Services.Interfaces.Errors.Factories;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using System;
using Common.Business.Interfaces.Sync;
using Common.Services.Interfaces.Factories;
using Common.Services.Interfaces.Services;

namespace Cyclone.Business.Factories
{
    public class CycloneModelFactory : ICycloneModelFactory
    {
        private readonly IHardwareConfiguration _hardwareConfiguration;

        public CycloneModelFactory(IHardwareConfiguration hardwareConfiguration)
        {
            // Rejecting null here keeps later factory calls from failing when they read door and
            // hardware-type values from it.
            if(hardwareConfiguration == null) throw new ArgumentNullException(nameof(hardwareConfiguration));
            _hardwareConfiguration = hardwareConfiguration;
        }

        /// <summary>
        /// Each call returns a new queue, so callers do not share one.
        /// </summary>
        public IDataQueue<string> CreateLogMessageQueue()
            => new DataQueue<string>(200);

        /// <summary>
        /// Argument order must match the CycloneApplicationManager constructor: door configurations
        /// go between the heater manager and the password manager, and the hardware type goes
        /// between the system director and the error handler.
        /// </summary>
        public ICycloneApplicationManager CreateCycloneApplicationManager(
            IStateMachine stateMachine,
            IPrintManager printManager,
            IFirmwareUpdateManager firmwareUpdateManager,
            IMaintenanceManager maintenanceManager,
            IInJobMaintenanceManager inJobMaintenanceManager,
            IHeaterManager heaterManager,
            IPasswordManager passwordManager,
            IErrorManager errorManager,
            IParameterManager parameterManager,
            IConfigurationZipper configurationZipper,
            ICentralStateChanger centralStateChanger,
            ITelnedexSolvatoFsm systemDirector,
            IErrorHandler errorHandler,
            IAlertIndicationManager alertIndicationManager)
            => new CycloneApplicationManager(
                stateMachine,
                printManager,
                firmwareUpdateManager,
                maintenanceManager,
                inJobMaintenanceManager,
                heaterManager,
                _hardwareConfiguration.DoorConfigurations,
                passwordManager,
                errorManager,
                parameterManager,
                configurationZipper,
                centralStateChanger,
                systemDirector,
                _hardwareConfiguration.PrinterHardwareType,
                errorHandler,
                alertIndicationManager);
    }
}
