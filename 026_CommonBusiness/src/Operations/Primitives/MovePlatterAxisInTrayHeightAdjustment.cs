/*
 * Moves the platter axis to a tray height adjustment position that comes from the print manager
 * when the step starts, not from configuration. Only Speed is configured. The print manager can
 * also stop the move: if PlatterMovementCancelled is already set at start, no move is sent. While
 * the handler is subscribed, any change notification for that property aborts the platter axis.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class MovePlatterAxisInTrayHeightAdjustment : AsyncPrimitive, IMovePlatterAxisInTrayHeightAdjustment
    {
        private readonly IPrintManager _printManager;

        public MovePlatterAxisInTrayHeightAdjustment(IMovePlatterAxisInTrayHeightAdjustmentConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager,IPrintManager printManager)
            : base(OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            Speed = configuration.Speed;
            _printManager = printManager;
        }

        [Units(Units.MillimetersPerSecond)]
        public int Speed { get; }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "Running " + DisplayName + " ");
                await Task.Run(() =>
                {
                    // Checked inside the worker task at start. When set, the step records
                    // AsyncIdForSyncCmd instead of a printer move id.
                    if (!_printManager.PlatterMovementCancelled)
                    {
                        // The target is read at this moment, so the latest
                        // PlatterPositionTrayHeightAdjustment is the one used.
                        AsyncId = Printer.MoveAxisAsync(Axis.Platter_Z, _printManager.PlatterPositionTrayHeightAdjustment, Speed);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Debug, $"printManager.PlatterMovementCancelled = true. So MoveAxisAsync will not be started.");
                        AsyncId = AsyncIdForSyncCmd;
                    }
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting " + DisplayName);
                Logger.Log(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the print manager handler on top of the base subscriptions. UnSubscribe removes the
        /// same handler, so aborts happen only between these two calls.
        /// </summary>
        protected override void Subscribe()
        {
            base.Subscribe();
            _printManager.PropertyChanged += OnPrintManagerPropertyChanged;
        }

        protected override void UnSubscribe()
        {
            base.UnSubscribe();
            _printManager.PropertyChanged -= OnPrintManagerPropertyChanged;
        }

        private void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the property name is compared, not its new value, so any change notification
            // for it aborts Platter_Z.
            if (e.PropertyName == nameof(IPrintManager.PlatterMovementCancelled))
            {
                Logger.Log(LogLevel.Debug, $"Received {nameof(IPrintManager.PlatterMovementCancelled)} command");
                // Aborts just the platter axis, the only axis DoStart moves.
                this.Printer.AbortMoveAxis(Axis.Platter_Z);
            }
        }
    }

}
