/*
 * Adjusts alert popups in one of two ways, chosen by TurnOffPopupForEnabledChannel. When the flag
 * is off, the popupable flag is set to IsErrorPopupable on each current alert whose code matches
 * the error given to Initialize. When the flag is on, popupable cartridge alerts are cleared from
 * the popup if every channel they map to is usable. Initialize only records the error code, which
 * is null when no error status is passed. Alerts to clear are gathered first and cleared after the
 * scan, so CurrentAlerts is not changed while it is being enumerated.
 */
namespace Common.Business.Operations.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Business.Interfaces;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Operations;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services;
    using Common.Services.Interfaces;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;
    using Jaldetia.Common.Utilities.TypeExtension;

    public class SetErrorPopupable : Primitive, ISetErrorPopupable
    {
        private readonly IAlertManager _alertManager;
        /// <summary>
        /// Null when Initialize received no error status. It is overwritten on every Initialize.
        /// </summary>
        private uint? _errorCode;
        private readonly IMaterialManager _materialManager;
        public bool IsErrorPopupable { get; set; }
        public bool TurnOffPopupForEnabledChannel { get; set; }

        public SetErrorPopupable(ISetErrorPopupableConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager,
            IAlertManager alertManager, IMaterialManager materialManager)
            : base(OperationPrimitive.SetErrorPopupable, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (alertManager == null) throw new ArgumentNullException(nameof(alertManager));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));

            _alertManager = alertManager;
            _materialManager = materialManager;
            IsErrorPopupable = configuration.IsErrorPopupable;
            TurnOffPopupForEnabledChannel = configuration.TurnOffPopupForEnabledChannel;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Trace, $"Running {DisplayName}  : " +
                $"{IsErrorPopupable}, TurnOffPopupForEnabledChannel = {TurnOffPopupForEnabledChannel}");

            await Task.Delay(0, cancellationToken);

            // With no triggering error the code-based branch is skipped; the channel-based clearing
            // never uses the code and still runs.
            if (_errorCode == null && !TurnOffPopupForEnabledChannel)
            {
                Logger.Log(LogLevel.Trace, $"_errorCode is null.");
                return true;
            }

            var alertsToRemove = new List<IAlert>();

            foreach (var error in _alertManager.CurrentAlerts)
            {
                if (!TurnOffPopupForEnabledChannel)
                {
                    // In this branch the early return guarantees _errorCode is not null. The
                    // comparison uses C#'s lifted operator between uint and uint?.
                    if (error.Code == _errorCode)
                    {
                        // Applied per code, so every current alert carrying that code is matched
                        // in turn.
                        _alertManager.SetAlertPopupable(error.Code, IsErrorPopupable);
                        Logger.Log(LogLevel.Trace, $"Popupable Alert = {error.Code}, " +
                        $"ErrorPopupable = {error.ErrorPopupable}, Description = {error.Description}");
                    }
                    else
                    {
                        Logger.Log(LogLevel.Trace, $"Alert = {error.Code}, Description = {error.Description}");
                    }
                }
                else
                {
                    // Only cartridge alerts that are currently popupable are considered.
                    if (_materialManager.IsCartridgeError(error.Code) && error.ErrorPopupable)
                    {
                        var channels = _materialManager.GetChannelFromErrorCode(error.Code);

                        // All returns true for an empty sequence. A cartridge alert that maps to
                        // no channels is therefore cleared as well.
                        if (channels.All(x => _materialManager.IsChannelUsable(x)))
                        {
                            alertsToRemove.Add(error);
                        }
                    }
                }
            }

            foreach (var alert in alertsToRemove)
            {
                // Clears through the popup source; the alert codes come from the list gathered
                // above.
                _alertManager.ClearAlert(alert.Code, false, Common.Services.Errors.Alert.ClearSource.Popup);
            }


            return true;
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            _errorCode = errorStatus?.ErrorCode;
        }
    }
}
