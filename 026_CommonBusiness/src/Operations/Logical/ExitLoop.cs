/*
 * Decides, each time it runs inside a sequence loop, whether the loop should end. It selects the
 * NotOk branch to keep looping and the Ok branch to exit. Only one test is active per run, chosen
 * in this order: a wall-clock limit taken from three waste-time parameters, then an iteration
 * count, then a configured timeout. Initialize clears the counters and the start time between
 * sequence runs. Set must supply the error accessor before an exit can record an error. On exit,
 * RaiseExitError either reports a fatal error when the state machine can handle one, or stores the
 * configured error for the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using System.Linq;

namespace Common.Business.Operations.Logical
{
    public class ExitLoop : ConditionalOperation, IExitLoop, IErrorAccessorSet
    {
        /// <summary>
        /// Counts Run calls since the last exit or Initialize; EvaluateIterations resets it to 0 on
        /// exit.
        /// </summary>
        private int _accumulatedIterations;
        /// <summary>
        /// DateTime.MinValue means no start time is held yet, and both time checks use it as that
        /// marker.
        /// </summary>
        private DateTime _startTime;
        private bool _isIterations;
        private bool _isTimeout;
        private string _sequence;
        private IErrorAccessor _errorAccessor;

        private readonly IParameterManager _parameterManager;
        /// <summary>
        /// -1 means the waste-time limit has not been read for the current loop; otherwise it holds
        /// the limit in seconds.
        /// </summary>
        private int _maxParameterValue;
        private readonly ITelnedexSolvatoFsm _systemDirector;
        private readonly IErrorHandler _errorHandler;

        public ExitLoop(IExitLoopConfiguration configuration, IErrorHandler errorHandler,
            IParameterManager parameterManager, ITelnedexSolvatoFsm systemDirector)
            : base(OperationPrimitive.ExitLoop, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
            {
                throw new ArgumentOutOfRangeException("configuration");
            }
            if (parameterManager == null)
            {
                throw new ArgumentNullException("parameterManager");
            }
            if (systemDirector == null)
            {
                throw new ArgumentNullException("systemDirector");
            }
            if (errorHandler == null)
            {
                throw new ArgumentNullException("errorHandler");
            }

            Iterations = configuration.Iterations;
            Timeout = configuration.Timeout;
            // -1 or below disables the iteration test, and 0 makes the first run exit.
            _isIterations = Iterations > -1;
            // TimeSpan.Zero disables the timeout test.
            _isTimeout = Timeout != TimeSpan.Zero;

            IsWastePumpTimeoutPressed = configuration.IsWastePumpTimeoutPressed;

            _parameterManager = parameterManager;
            _systemDirector = systemDirector;
            _errorHandler = errorHandler;

            BypassFatalError = configuration.BypassFatalError;
			
			// An unknown code and code 0 both fall back to the default loop-exit error. ErrorCode
			// is captured once below, so later assignments to Error do not change it.
			Error = CycloneErrorsAlerts.Errors.FirstOrDefault(i => i.Code == configuration.ErrorCode);
            if (Error == null || Error.Code == 0)
            {
                Error = CycloneErrorsAlerts.SequenceLoopExitError;
            }
            ErrorCode = Error.Code;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Trace, "Running operation " + DisplayName);
            // Awaiting a zero delay throws when the token is already cancelled, so a cancelled run
            // stops before any test is evaluated.
            await Task.Delay(0, cancellationToken);

            // Only the first enabled test runs. With none enabled, NextOperationIndex keeps
            // whatever value it already had.
            if (IsWastePumpTimeoutPressed)
            {
                EvaluateWetWastePumpTime();
            }
            else if (_isIterations)
            {
                EvaluateIterations();
            }
            else if (_isTimeout)
            {
                EvaluateTime();
            }

            // The result always reports success; the loop decision travels only in
            // NextOperationIndex.
            return new OperationResult(true, NextOperationIndex);
        }

        [Units(Units.TimeSpan)]
        public TimeSpan Timeout
        { get; set; }

        public int Iterations
        { get; set; }

        public bool IsWastePumpTimeoutPressed
        { get; set; }

        public uint ErrorCode { get; }

        public Error Error { get; set; }

        public bool BypassFatalError { get; }

        public override void Initialize(string sequenceName, Guid guid,
            CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            // Reset input options
            _isIterations = Iterations > -1;
            _isTimeout = Timeout != TimeSpan.Zero;

            // Clearing the start time and the cached waste limit makes the next run restart both
            // timers instead of measuring from a previous sequence.
            _startTime = DateTime.MinValue;
            // Used only in the exit log messages.
            _sequence = sequenceName;
            // Reset accumulated iterations
            _accumulatedIterations = 0;
            _maxParameterValue = -1;
        }

        public void Set(IErrorAccessor errorAccessor)
        {
            if (errorAccessor == null)
            {
                throw new ArgumentNullException("errorAccessor");
            }
            _errorAccessor = errorAccessor;
        }

        /// <summary>
        /// With Iterations = 3, calls one to three leave the NotOk branch selected, and the fourth
        /// call reaches 4 &gt; 3 and exits. The counter then restarts at 0, so the next pass
        /// through the loop allows three more runs.
        /// </summary>
        private void EvaluateIterations()
        {
            // default no exit
            NextOperationIndex = NotOkOperationIndex;

            // increment accumulated iterations
            if (++_accumulatedIterations > Iterations)
            {
                // Exit. Go to OkOperation
                NextOperationIndex = OkOperationIndex;
                RaiseExitError();
                Logger.Log(LogLevel.Debug, "Exiting loop in " + _sequence + " because the iteration limit was exceeded ");
                _accumulatedIterations = 0;
            }
        }

        /// <summary>
        /// The first call only records the start time and never exits. Each later call exits once
        /// the elapsed local time is strictly greater than Timeout, then clears the start time for
        /// the next loop.
        /// </summary>
        private void EvaluateTime()
        {
            NextOperationIndex = NotOkOperationIndex;

            if (_startTime == DateTime.MinValue)
            {
                // Acquire start time
                _startTime = DateTime.Now;
            }
            else if (DateTime.Now - _startTime > Timeout)
            {
                // Exit. Go to OkOperation
                NextOperationIndex = OkOperationIndex;
                RaiseExitError();
                Logger.Log(LogLevel.Debug, "Exiting loop in " + _sequence + " because it timed out");
                _startTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Times like EvaluateTime, but the limit is the largest of three integer parameters read
        /// as seconds; for example 30, 45 and 20 give a 45-second limit. The value is read once per
        /// loop and cached until exit or Initialize.
        /// </summary>
        private void EvaluateWetWastePumpTime()
        {
            NextOperationIndex = NotOkOperationIndex;

            // acquire the longest of the retried waste times
            if (_maxParameterValue == -1)
            {
                _maxParameterValue = Math.Max(_parameterManager.GetIntegerValue(ParameterIDs.VallajeLavaRetriedWasteTime, false),
                    _parameterManager.GetIntegerValue(ParameterIDs.PurgeLinesPresoftenerLavaRetriedWasteTime, false));
                _maxParameterValue = Math.Max(_maxParameterValue,
                    _parameterManager.GetIntegerValue(ParameterIDs.HeadClearRetryWasteTime, false));
            }

            if (_startTime == DateTime.MinValue)
            {
                // Acquire start time
                _startTime = DateTime.Now;
            }
            else if (DateTime.Now - _startTime > TimeSpan.FromSeconds(_maxParameterValue))
            {
                // Exit. Go to OkOperation
                NextOperationIndex = OkOperationIndex;
                RaiseExitError();
                Logger.Log(LogLevel.Debug, "Exiting loop in " + _sequence + " because it timed out");
                _startTime = DateTime.MinValue;
                // Resetting to -1 makes the next loop read the parameters again.
                _maxParameterValue = -1;
            }
        }

        private void RaiseExitError()
        {
            // The fatal path is taken only when bypass is off and the state machine's current
            // properties include the CanHandleError flag. Otherwise the configured error is stored
            // on the accessor, so the caller can see why the loop ended early, unless its code is
            // 0 or equals the None error's code.
            if (!BypassFatalError && (_systemDirector.CurrentProperties & TelnedexSolvatoStateProperty.CanHandleError) != 0)
            {
                _errorHandler.OnFatalError(this, null);
            }
            else if (Error.Code != 0)
            {
                if(Error.Code != CycloneErrorsAlerts.None.Code)
                    _errorAccessor.ErrorThrownOnEarlyExit = Error;
            }
        }
    }
}
