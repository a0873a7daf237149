/*
 * Drives the material manager's bay-selection mode from the configured Mode and Action. The two
 * selection modes share the Action handling: Reset starts static selection over all bays or over
 * the current print's bays, and Next advances the counter. ExitSelectionMode leaves selection mode
 * and ignores Action. After every run, cancelled or not, Uninitialize calls
 * ExitBaySelectionMode(false).
 */
namespace Common.Business.Operations.Primitives
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Business.Interfaces;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Operations;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    public class SetActiveCartridge : Primitive, ISetActiveCartridge
    {
        private readonly IMaterialManager _materialManager;

        /// <summary>
        /// Mode and Action are both fixed at construction from configuration.
        /// </summary>
        public SetActiveCartridgeMode Mode { get; }
        public SetActiveCartridgeAction Action { get; }

        public SetActiveCartridge(ISetActiveCartridgeConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
            IParameterManager parameterManager, IMaterialManager materialManager)
            : base(OperationPrimitive.SetActiveCartridge, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));
            
            _materialManager = materialManager;
            Mode = configuration.Mode;
            Action = configuration.Action;
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData,
            IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);
        }

        public override void Uninitialize(bool cancelled)
        {
            base.Uninitialize(cancelled);
            // Runs even when the run's own mode was ExitSelectionMode. In that case one run calls
            // ExitBaySelectionMode twice, first with no argument and then with false.
            _materialManager.ExitBaySelectionMode(false);
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, $"Running {DisplayName}: Mode = {Mode}, Action = {Action}");
                // Exceptions from the manager and cancellation of the task are logged and return
                // false.
                await Task.Run(() =>
                {
                    switch (Mode)
                    {
                        // Both selection modes share the action switch. Only Reset depends on the
                        // mode; Next behaves the same for both.
                        case SetActiveCartridgeMode.AllModeSelection:
                        case SetActiveCartridgeMode.CurrentPrintSelection:
                            {
                                switch (Action)
                                {
                                    case SetActiveCartridgeAction.Reset:
                                        if (Mode == SetActiveCartridgeMode.AllModeSelection)
                                            _materialManager.StartStaticAllBaySelectionMode();
                                        else
                                            _materialManager.StartStaticCurrentPrintBaySelectionMode();
                                        break;
                                    case SetActiveCartridgeAction.Next:
                                        _materialManager.NextCounterForStaticBaySelectionMode();
                                        break;
                                    // An unsupported action is only logged, and DoWork still
                                    // returns true.
                                    default:
                                        Logger.Log(LogLevel.Error, $"{DisplayName}: no support for Mode = {Mode}, Action = {Action}");
                                        break;
                                }

                                break;
                            }
                        case SetActiveCartridgeMode.ExitSelectionMode:
                            {
                                _materialManager.ExitBaySelectionMode();
                                break;
                            }
                        // An unsupported mode is only logged as well, and the result is still
                        // true.
                        default:
                            Logger.Log(LogLevel.Error, $"{DisplayName}: no support for Mode = {Mode}");
                            break;
                    }
                }, cancellationToken);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
                Logger.Log(e);
                return false;
            }

            return true;
        }
       
    }
}
