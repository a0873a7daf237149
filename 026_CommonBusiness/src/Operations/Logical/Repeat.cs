/*
 * Loops a sequence back to a configured operation index a set number of times and reports progress
 * through the loop. Initialize resets the pass counter, optionally takes the repeat count from an
 * integer parameter, and starts the timing used for estimates. Each Run counts a pass and returns
 * the repeat index until the count exceeds NumRepeats. It then returns NextOperationIndex and
 * resets the counter. Cancel and Uninitialize also reset the counter and clear progress.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;

using System;
using System.Threading;
using System.Threading.Tasks;

using ValueType = Common.Services.ValueType;

namespace Common.Business.Operations.Logical
{
    public class Repeat : Operation, IRepeat, IGenericProgressSource
    {
        #region FIELDS
        /// <summary>
        /// Number of Run calls since the last reset; 0 means no pass yet.
        /// </summary>
        private int _runCount;

        private readonly int _repeatOperationIndex;
        private readonly ParameterIDs _parameterType;
        private readonly bool _useParameter;
        /// <summary>
        /// Time of the previous progress update; the gap since then serves as the duration of one
        /// pass when estimating the finish time.
        /// </summary>
        private DateTime _lastPassTimestamp;
        #endregion

        #region CONSTRUCTOR
        public Repeat(IRepeatConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.Repeat, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");

            _repeatOperationIndex = configuration.RepeatOperationIndex;
            NumRepeats = configuration.NumRepeats;
            _useParameter = configuration.UseParameter;
            _parameterType = configuration.Parameter;
            IsUpdateProgress = configuration.IsUpdateProgress;
        }
        #endregion

        #region PROPS
        public int NumRepeats { get; set; }

        public bool IsUpdateProgress { get; set; }
        #endregion

        #region CMethod
        public event EventHandler<GenericProgressEventArgs> GenericProgressEvent;

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            // Reset before progress is reported, so the first progress event describes the zero
            // state.
            _runCount = 0;
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, errorStatus);

            if (_useParameter && (_parameterType != ParameterIDs.NONE))
            {
                SetParameterRepeat();
            }

            _lastPassTimestamp = DateTime.Now;
            UpdateProgress();
        }
                
        public override void Uninitialize(bool cancelled)
        {
            _runCount = 0;
            ClearProgress();

            base.Uninitialize(cancelled);
        }

        private void SetParameterRepeat()
        {
            var param = ParameterManager.GetParameter(_parameterType, false);
            // Only an integer parameter overrides NumRepeats; a parameter of any other type leaves
            // the configured value.
            if (param.ValueType != ValueType.Integer)
                return;

            NumRepeats = 0;
            switch (param.ValueType)
            {
                case ValueType.Integer:
                    var repeats = ParameterManager.GetIntegerValue(_parameterType, false);
                    // A negative parameter value is clamped to 0, which makes the first Run leave
                    // the loop.
                    NumRepeats = (repeats >= 0 ? repeats : 0);
                    break;
            }
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Warn, $"Running operation {DisplayName}; runCount = {_runCount}, totalRepeats = {NumRepeats}, " +
                $"useParameter = {_useParameter}, parameter = {_parameterType}");

            // Counted before the check: with NumRepeats 2, runs 1 and 2 return the repeat index
            // and run 3 leaves the loop.
            _runCount++;
            UpdateProgress();

            var nextOperationIndex = _repeatOperationIndex;
            if (_runCount > NumRepeats)
            {
                ClearProgress();
                nextOperationIndex = NextOperationIndex;
                _runCount = 0; // Reset for next time - Repeat is a transient object that is held through state changes
            }

            // Throws if cancellation was already requested; the counter has already advanced by
            // then.
            await Task.Delay(0, cancellationToken);

            return new OperationResult(true, nextOperationIndex);
        }

        public override void Cancel(CancellationToken cancellationToken, bool userCancel = false, bool runPrintJobCancel = false, bool timeoutCancel = false)
        {
            _runCount = 0;
            ClearProgress();
            base.Cancel(cancellationToken, userCancel, runPrintJobCancel, timeoutCancel);
        }
        #endregion

        #region private functions

        private void UpdateProgress()
        {
            // Measured before the timestamp is replaced, so it is the time taken by the pass just
            // finished.
            var estimate = DateTime.Now - _lastPassTimestamp;
            _lastPassTimestamp = DateTime.Now;

            if (IsUpdateProgress)
            {
                if (_runCount == 0)
                {
                    // At count 0 it reports no progress, with a time one second in the past.
                    GenericProgressEvent.RaiseEvent(this, new GenericProgressEventArgs(0, 0, DateTime.Now - TimeSpan.FromSeconds(1)));
                }
                else
                {
                    // The total is NumRepeats + 1. For example, NumRepeats 2 at run 1 gives 1 of
                    // 3, which is 33 percent, with the finish estimated at 2 times the last pass
                    // duration from now.
                    uint total = (uint)(NumRepeats < 0 ? 1 : NumRepeats + 1);
                    uint current = (uint)(_runCount < 0 ? 0 : _runCount);

                    if (current > total)
                        current = total;

                    GenericProgressEvent.RaiseEvent(this, new GenericProgressEventArgs(current, (int)(current * 100 / total), DateTime.Now + TimeSpan.FromTicks((total - current) * estimate.Ticks)));
                }
            }
        }

        private void ClearProgress()
        {
            _lastPassTimestamp = DateTime.Now;
            if (IsUpdateProgress)
            {
                // Clears progress by sending count 0 with percent -1.
                GenericProgressEvent.RaiseEvent(this, new GenericProgressEventArgs(0, -1, DateTime.Now));
            }
        }
        #endregion
    }

}
