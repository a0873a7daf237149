/*
 * Starts a wet waste pump on the printer as an asynchronous primitive. The constructor copies pump
 * id, state, speed, duty-cycle flag and both timeouts from configuration, and leaves defaults when
 * the configuration is null. DoStart turns state and speed into an activation mode, issues the
 * pump command on a pool thread, and stores the returned id in AsyncId. Any exception makes it
 * return false, including an unmapped speed or a cancellation before the task starts.
 */
using System;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class WetWastePump : AsyncPrimitive, IWetWastePump
    {
        #region Fields

        private readonly IWetWasteManager _wetWasteManager;
        #endregion
        #region Constructors

        public WetWastePump(IWetWastePumpConfiguration configuration,
            IPrinter printer,
                IErrorHandler errorHandler,
                IParameterManager parameterManager,
            IWetWasteManager wetWasteManager)
            : base(OperationPrimitive.WetWastePump, configuration, printer, errorHandler, parameterManager)
        {
            if (wetWasteManager == null)
                throw new ArgumentNullException("wetWasteManager");

            _wetWasteManager = wetWasteManager;
            if (configuration != null)
            {
                WetWastePumpState = configuration.WetWastePumpState;
                WetWasteSpeed = configuration.WetWasteSpeed;
                EnableDutyCycle = configuration.EnableDutyCycle;
                // Timeout is an inherited property; the pump command below receives only
                // PumpTimeout.
                Timeout = configuration.Timeout;
                WetWastePumpId = configuration.WetWastePumpId;
                PumpTimeout = configuration.PumpTimeout;
            }
        }

        #endregion
        #region IWetWastePump Members

        public WetWastePumpId WetWastePumpId { get; set; }
        public WetWastePumpState WetWastePumpState { get; set; }
        public WetWastePumpSpeed WetWasteSpeed { get; set; }
        public bool EnableDutyCycle { get; set; }
        public TimeSpan PumpTimeout { get; set; }

        #endregion
        #region Methods

        protected override async Task<bool> DoStart(System.Threading.CancellationToken cancellationToken)
        {
            // Captured in a local before the lambda runs on another thread.
            var printer = Printer;
            #region Error Handling

            try
            {
                await Task.Run(() =>
                {
                    // Computed inside the task so that an unknown speed is caught by the handler
                    // below.
                    var activationMode = GetWetWasteActivationMode();
                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug
                        , $"Wet Waste Pump : ActivationMode: {activationMode}, Pump Id: {WetWastePumpId}, Pump timeout {(int)PumpTimeout.TotalMilliseconds} ms, EnableDutyCycle: {EnableDutyCycle}");
                    // Mode and pump id are sent as their integer values, and the id the printer
                    // returns is kept in AsyncId.
                    AsyncId = printer.WetWastePump((int)activationMode, (int)WetWastePumpId, PumpTimeout, EnableDutyCycle);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                // Reached for printer failures, mapping failures and cancellation alike; each of
                // them returns false.
                Logger.Log(LogLevel.Error, "Exception thrown starting " + DisplayName);
                Logger.Log(ex);
                return false;
            }

            #endregion
            return true;
        }

        /// <summary>
        /// Off means Stop whatever the speed. Otherwise each of the three speeds maps to the
        /// activation mode of the same name.
        /// </summary>
        private WetWastePumpActivationMode GetWetWasteActivationMode()
        {
            WetWastePumpActivationMode activationMode;
            if (WetWastePumpState == WetWastePumpState.Off)
                activationMode = WetWastePumpActivationMode.Stop;
            else
                switch (WetWasteSpeed)
                {
                    case WetWastePumpSpeed.NormalSpeed:
                        activationMode = WetWastePumpActivationMode.NormalSpeed;
                        break;
                    case WetWastePumpSpeed.HighSpeed:
                        activationMode = WetWastePumpActivationMode.HighSpeed;
                        break;
                    case WetWastePumpSpeed.BackSpeed:
                        activationMode = WetWastePumpActivationMode.BackSpeed;
                        break;
                    default:
                        // Any other speed value throws, and DoStart turns that into false.
                        throw new ArgumentNullException("WetWasteSpeed");
                }
            return activationMode;
        }

        #endregion
    }
}
