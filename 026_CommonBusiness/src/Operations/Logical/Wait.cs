/*
 * Operation that pauses a sequence for a timeout and ends early when Cancel is called during the
 * wait or the token is cancelled. The timeout comes from configuration, and Initialize can replace
 * it with a parameter value converted by its units. Run hands the blocking wait to a pool thread,
 * and Cancel signals the shared event only while _isWaiting is true. The wait's finally block
 * clears that flag and resets the event so the next run starts clean.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Logical
{
    public class Wait : Operation, IWait, ILogical, IOperation
    {
        /// <summary>
        /// Not readonly because SetParameterTime can replace it. A replacement stays in effect for
        /// later runs, and the configured value is not restored.
        /// </summary>
        TimeSpan _timeout;
        /// <summary>
        /// Manual-reset event used only to end a wait early; it starts unsignaled and is reset
        /// after each wait.
        /// </summary>
        readonly ManualResetEventSlim _operationCompleteEvent;
        readonly ParameterIDs _parameterType;
        readonly bool _useParameter;

        /// <summary>
        /// True only while the pool thread is inside the wait, so a Cancel at any other time does
        /// not leave the event set and skip the next wait.
        /// </summary>
        private bool _isWaiting;

        public WaitResponse ExpectedResponse { get; set; }

        /// <summary>
        /// Does nothing in this class; because it is virtual, subclasses can react to a
        /// WaitResponse.
        /// </summary>
        public virtual void HandleResponse(WaitResponse response)
        {
            
        }

        public Wait(OperationPrimitive primitive, IParameterWaitConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(primitive, configuration, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException("configuration");

            _timeout = configuration.Timeout;
            _useParameter = configuration.UseParameter;
            _parameterType = configuration.Parameter;
            _operationCompleteEvent = new ManualResetEventSlim(false);
            _isWaiting = false;
        }


        #region IOperation interface implementation

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Trace, $"Running operation {DisplayName}; timeout = {_timeout.TotalMilliseconds} ms " +
                        $", useParameter = {_useParameter}, parameter = {_parameterType}");
            
            // The blocking wait runs on a pool thread. If the token is already cancelled, Task.Run
            // does not start it and the await throws; otherwise Run returns success after the
            // wait.
            await Task.Run(() =>
            {
                WaitForOperationComplete(_timeout, cancellationToken);
            }, cancellationToken);

            return new OperationResult(true, NextOperationIndex);
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);
            _isWaiting = false;
            // The timeout is replaced only when the parameter is enabled and not INVALID;
            // otherwise the last timeout stays.
            if (_useParameter && (_parameterType != ParameterIDs.INVALID))
            {
                SetParameterTime();

            }
        }

        public override void Cancel(CancellationToken token, bool userCancel, bool runPrintJobCancel = false, bool timeoutCancel = false)
        {
            // Signals the event only while a wait is in progress, which makes that wait return
            // before its timeout. With no wait running it does nothing.
            if (_isWaiting)
                _operationCompleteEvent.Set();
        }

        #endregion

        void WaitForOperationComplete(TimeSpan timeout, CancellationToken cancellationToken)
        {
            try
            {
                _isWaiting = true;
                // Returns when the event is set or the timeout passes. A cancelled token throws
                // OperationCanceledException, which the catch logs and swallows so Run still
                // succeeds.
                _operationCompleteEvent.Wait(timeout, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log("Exception caught while waiting for wait operation to time out" + DisplayName);
                Logger.Log(ex);
            }
            finally
            {
                _isWaiting = false;
                // Resetting in finally clears a signal left by Cancel, so the next run waits its
                // full time again.
                _operationCompleteEvent.Reset();
            }

            if (cancellationToken.IsCancellationRequested)
                Logger.Log(LogLevel.Trace, "Operation cancelled while waiting for wait operation to time out" + DisplayName);
        }


        void SetParameterTime()
        {
            if (_useParameter)
            {
                var time = ParameterManager.GetParameter(_parameterType, false);
                if (time == null)
                    return;
                // Units other than these four leave the current timeout unchanged, so the switch's
                // default case is never reached and MinValue is never assigned.
                if ((int)time.Units != (int)Units.Msec_x_1000
                    && (int)time.Units != (int)Units.Msec
                    && (int)time.Units != (int)Units.Sec
                    && (int)time.Units != (int)Units.Hours)
                {
                    return;
                }
                // The value comes back boxed and is unboxed by unit: an int for the first three
                // units and a float for Hours, since unboxing needs the exact type.
                object timeValue = ParameterManager.GetValue(_parameterType, false);

                var newTimeout = TimeSpan.MinValue;
                try
                {
                    switch ((int)time.Units)
                    {
                        case (int)Units.Msec_x_1000:
                            // Uses integer division, so 2500 becomes 2 ms, whereas
                            // UpdateFromParameter divides as float.
                            newTimeout = TimeSpan.FromMilliseconds((int)timeValue / 1000);
                            break;
                        case (int)Units.Msec:
                            newTimeout = TimeSpan.FromMilliseconds((int)timeValue);
                            break;
                        case (int)Units.Sec:
                            newTimeout = TimeSpan.FromSeconds((int)timeValue);
                            break;
                        case (int)Units.Hours:
                            // Hours is read as a float, so 0.5 gives 30 minutes.
                            newTimeout = TimeSpan.FromHours((float)timeValue);
                            break;
                        default:
                            break;
                    }
                }
                catch (OverflowException)
                {
                    // A value too large for TimeSpan, such as a huge number of hours, keeps the
                    // current timeout.
                    newTimeout = _timeout;
                }
                
                _timeout = newTimeout;
            }
        }
    }
}
