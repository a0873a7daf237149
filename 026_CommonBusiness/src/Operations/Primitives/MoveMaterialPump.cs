/*
 * Moves the material pumps through the pump manager, using a mode, action and pump state fixed by
 * configuration. The axis primitives only start a printer command and keep its id. Here DoWork
 * awaits the manager call itself, so the step ends when that call returns or throws. Failures are
 * logged and reported as false instead of propagating.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Utilities;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.DataAccess;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class MoveMaterialPump : Primitive, IMoveMaterialPump
    {
        /// <summary>
        /// Read from the machine configuration at construction, next to the channel count below.
        /// </summary>
        private int _numberOfMaterialPumps;
        private int _numberOfChannels;
        private readonly IMaterialPumpManager _materialPumpManager;

        public MoveMaterialPump(IMoveMaterialPumpConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager, IMaterialPumpManager materialPumpManager)
            : base(OperationPrimitive.MoveMaterialPump, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            // The parameter manager is needed here because its MachineConfiguration supplies the
            // pump and channel counts.
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (materialPumpManager == null) throw new ArgumentNullException(nameof(materialPumpManager));

            _materialPumpManager = materialPumpManager;

            PumpState = configuration.PumpState;
            Mode = configuration.Mode;
            Action = configuration.Action;
            _numberOfMaterialPumps = parameterManager.MachineConfiguration.NumOfMaterialPumps;
            _numberOfChannels = parameterManager.MachineConfiguration.NumberOfChannels;
        }

        /// <summary>
        /// These three settings are set only in the constructor, so every run of an instance sends
        /// the same request.
        /// </summary>
        public MaterialPumpState PumpState { get; private set; }
        public MoveMaterialPumpMode Mode { get; private set; }
        public MoveMaterialPumpAction Action { get; private set; }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running {this.DisplayName}: Mode = {Mode}, Action = {Action}, PumpState = {PumpState}");
                // Task.Run moves the synchronous manager call to a worker thread. If the token is
                // cancelled before it starts, the call is skipped and the catch returns false.
                await Task.Run(() =>
                {
                    _materialPumpManager.MoveMaterialPump(Mode, Action, PumpState);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
                Logger.Log(ex);
                return false;
            }
            
            return true;
        }
    }
}
