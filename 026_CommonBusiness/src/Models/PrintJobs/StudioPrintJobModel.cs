/*
 * Streams print slices from _quavaVioWrapper into the base slice job, one request at a time.
 * RequestSlice starts _sliceTimer and asks the wrapper for the next slice. A background loop
 * started by Initialize waits on SliceArrivedEvent, reads the slice, stops the timer, updates the
 * running average, marks the request Success and queues the slice. If the timer fires first, the
 * status becomes Failure, and the next RequestSlice call cancels the token and wakes the loop so
 * it exits. The timer handler and the loop change _requestingSlice and _currentSliceRequestStatus
 * under RequestSliceLock, and Cancel and Dispose also cancel the token and set the event, since
 * the loop otherwise stays blocked in WaitOne.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Wrappers;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Helpers;
using Timer = System.Timers.Timer;
using UnifiedLogger=Common.UniLogger.Logging.UnifiedLogger;

namespace Common.Business.Models.PrintJobs
{
    public class StudioPrintJobModel : SlicePrintJobModel
    {
        private readonly IMachineConfiguration _machineConfiguration;

        /// <summary>
        /// Time the latest slice request was raised; the loop subtracts it from the arrival time to
        /// measure how long the slice took.
        /// </summary>
        private DateTime _lastSliceRequestTime;
        /// <summary>
        /// True from a successful RaiseSliceRequest until the requested slice arrives, a read fails
        /// or the timer fires; while it is set, RequestSlice raises no new request.
        /// </summary>
        private bool _requestingSlice;

        /// <summary>
        /// Running mean of measured slice times in seconds, each rounded to two decimals before
        /// averaging; only requested slices count, and _numOfSlicesReceived is its divisor.
        /// </summary>
        private double _averageSliceDuration;
        private int _numOfSlicesReceived;

        private SaferTimer _sliceTimer;

        /// <summary>
        /// None at start, Success after a requested slice arrives, Failure after a timeout;
        /// Requesting is set only when a request is already outstanding, and once it is Failure the
        /// next RequestSlice stops the loop.
        /// </summary>
        private SliceRequestStatus _currentSliceRequestStatus;

        /// <summary>
        /// Cancelled to stop the listening loop; each cancel in this class is followed by setting
        /// SliceArrivedEvent so a loop blocked in WaitOne wakes up and sees it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private IQuavaVioWrapper _quavaVioWrapper;

        public StudioPrintJobModel(
            ISlice2TravelsWrapper slice2TravelsWrapper,
            IParameterManager parameterManager,
            PrintJobMetadata printJobMetadata,
            IPrinter printer,
            IPrintController printController,
            PrintJobData printJobData,
            IPrintJobRepository repository,
            int travelBufferSize,
            uint jobId,
            string jobName,
            string owner,
            IErrorHandler errorHandler,
            bool travelDataAnalysisOn,
            bool travelCrcValidationOn,
            IJobQueueManager jobQueueManager,
            bool flexMode,
            bool isToughLoaded,
            IMachineConfiguration machineConfiguration,
            IQuavaVioWrapper quavaVioWrapper,
            IPrintManager printManager)
            : base(
                slice2TravelsWrapper,
                parameterManager,
                printJobMetadata,
                printer,
                printController,
                printJobData,
                repository,
                travelBufferSize,
                jobId,
                jobName,
                owner,
                errorHandler,
                travelDataAnalysisOn,
                travelCrcValidationOn,
                jobQueueManager,
                flexMode,
                isToughLoaded,
                machineConfiguration,
                printManager)
        {
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));
            if (quavaVioWrapper == null) throw new ArgumentNullException(nameof(quavaVioWrapper));

            const uint milliseconds = 1000;

            // The parameter is in seconds, so a value of 30 gives an Interval of 30000 ms; the
            // timer is started per request in RequestSlice and stopped when that slice arrives.
            _sliceTimer = new SaferTimer(false)
            {
                Interval = ParameterManager.GetIntegerValue(ParameterIDs.GCDaemonSliceTimeoutSeconds) * milliseconds
            };
            _sliceTimer.Elapsed += SliceTimerElapsed;

            _machineConfiguration = machineConfiguration;

            _currentSliceRequestStatus = SliceRequestStatus.None;

            _cancellationTokenSource = new CancellationTokenSource();

            _quavaVioWrapper = quavaVioWrapper;
        }

        /// <summary>
        /// Runs when no requested slice arrived within the timeout. Clearing _requestingSlice under
        /// the lock means a slice that arrives afterwards is treated as unrequested, and the
        /// Failure status makes the next RequestSlice end the loop.
        /// </summary>
        private void SliceTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "Slice timeout");
            _sliceTimer.Stop();
            lock (RequestSliceLock)
            {
                _requestingSlice = false;
                _currentSliceRequestStatus = SliceRequestStatus.Failure;
            }
        }

        public override void Initialize()
        {
            _lastSliceRequestTime = DateTime.Now;

            base.Initialize();

            Logger.Log(LogLevel.Info, "SliceEvent: Starting ListenToSliceArrived()");

            // Task.Run only uses the token to skip starting a task that is already cancelled, so a
            // running loop is stopped by its own token checks plus setting SliceArrivedEvent.
            Task.Run(() => ListenToSliceArrived(), _cancellationTokenSource.Token);
        }

        public override void Cancel()
        {
            Logger.Log(LogLevel.Info, "Cancel called and stop slice timer");
            // Stopped first so a timeout cannot set Failure while the job is being torn down.
            _sliceTimer?.Stop();
            
            // A CancelReason of 0 reports a successful completion to the wrapper; any other value
            // reports a failed one.
            _quavaVioWrapper.StopPrintJob(CurrentSliceId, CancelReason == 0 ? StudioError.PrintJobCompleteSuccess : StudioError.PrintJobCompleteFail);
            _quavaVioWrapper.ClearPrintJobData();

            // Cancel comes before Set so the woken loop sees the request on its post-wait check
            // and exits instead of reading a slice.
            _cancellationTokenSource.Cancel();
            _quavaVioWrapper.SliceArrivedEvent.Set();

            base.Cancel();
        }

        public override void StopTimer()
        {
            Logger.Log(LogLevel.Info, "Stop timer.");
            _sliceTimer?.Stop();
        }
        
        public void PrintAverageSliceDuration()
        {
            Logger.Log(LogLevel.Info, $"Print job summary - Average processing slice duration: {_averageSliceDuration}s).");
        }

        protected override void HandleTravelComplete(int travelsCompletedThisSlice, int travelsInCurrentSlice, int currentSliceId)
        {
            _quavaVioWrapper.TravelComplete(travelsCompletedThisSlice, travelsInCurrentSlice, currentSliceId);
        }

        protected override void HandleSliceCompleted(int sliceId, uint numOfSkippedSlices)
        {
            // Marks the completed slice and each skipped slice after it; for example, sliceId 5
            // with 2 skipped calls SetLastSliceId for 5, 6 and 7.
            for (var id = sliceId; id <= (sliceId + numOfSkippedSlices); id++)
                _quavaVioWrapper.SetLastSliceId(id);

            base.HandleSliceCompleted(sliceId, numOfSkippedSlices);
        }

        /// <summary>
        /// Empty override, so no completion step runs here; the wrapper is told of completion in
        /// Dispose when IsJobComplete.
        /// </summary>
        protected override void HandleJobCompleted()
        {
        }

        protected override int CalculateSwathCount(int travelsInCurrentSlice)
        {
            // Travels are divided by the wrapper's travels per swath and rounded down, with 1 as
            // both the floor and the fallback for a zero divisor; for example, 10 travels at 4 per
            // swath give 2, and 3 travels give 1.
            var swathCount = 1;

            if (_quavaVioWrapper.GetNumTravelsPerSwath() != 0)
                swathCount = Math.Max((int)Math.Floor((double) travelsInCurrentSlice / _quavaVioWrapper.GetNumTravelsPerSwath()), 1);

            return swathCount;
        }

        protected override SliceRequestStatus RequestSlice()
        {
            // Only one request may be outstanding, so repeat calls report Requesting without
            // raising another.
            if (_requestingSlice)
            {
                _currentSliceRequestStatus = SliceRequestStatus.Requesting;
                Logger.Log(LogLevel.Info, "Not requesting next slice, request already in progress.");
                return _currentSliceRequestStatus;
            }

            // A timeout recorded by SliceTimerElapsed ends the stream: the loop is cancelled and
            // woken, and Failure is returned.
            if (_currentSliceRequestStatus == SliceRequestStatus.Failure)
            {
                _cancellationTokenSource.Cancel();
                _quavaVioWrapper.SliceArrivedEvent.Set();
                return _currentSliceRequestStatus;
            }

            Logger.Log(LogLevel.Info, "Start timer for requesting next slice");
            // Timing starts here and ends either in the loop, when the requested slice arrives, or
            // in SliceTimerElapsed.
            _sliceTimer.Start();

            _lastSliceRequestTime = DateTime.Now;
            // A false result leaves no request pending. With the slice stream open that counts as
            // failure; with it closed, the current status is returned unchanged.
            _requestingSlice = _quavaVioWrapper.RaiseSliceRequest();

            if (_quavaVioWrapper.SliceStreamOpened && !_requestingSlice)
            {
                Logger.Log(LogLevel.Error, "GetNewSlice failed");
                _cancellationTokenSource.Cancel();
                _quavaVioWrapper.SliceArrivedEvent.Set();
                return SliceRequestStatus.Failure;
            }

            return _currentSliceRequestStatus;
        }

        protected override void Dispose(bool disposing)
        {
            // The wrapper is told the job completed whenever IsJobComplete holds, even when
            // disposing is false.
            if (IsJobComplete)
            {
                _quavaVioWrapper?.PrintJobComplete();
            }
            if (disposing)
            {
                if (_quavaVioWrapper != null)
                {
                    // The token is cancelled before the event is set, and the wrapper field is
                    // cleared only after the loop has been woken through it.
                    _quavaVioWrapper.ClearPrintJobData();

                    _cancellationTokenSource?.Cancel();
                    _cancellationTokenSource?.Dispose();
                    _cancellationTokenSource = null;
                    _quavaVioWrapper.SliceArrivedEvent.Set();
                    _quavaVioWrapper = null;
                }

                if (_sliceTimer != null)
                {
                    Logger.Log(LogLevel.Info, "Dispose slice timer.");
                    // Unsubscribed before disposal so this instance receives no further timeout
                    // callbacks.
                    _sliceTimer.Elapsed -= SliceTimerElapsed;
                    _sliceTimer.Dispose();
                    _sliceTimer = null;
                }
            }
            base.Dispose(disposing);
        }

        private void ListenToSliceArrived()
        {
            // The field is copied once because Dispose sets it to null; a null value here means
            // the job was disposed before the task ran.
            var token = _cancellationTokenSource;
            if (token == null)
            {
                Logger.Log(LogLevel.Error, "Attempt to start a task with a cancelled token. not starting the task");
                return;
            }

            while (!token.IsCancellationRequested && !IsJobComplete)
            {
                // Blocks until the wrapper signals a slice, or until Cancel, RequestSlice or
                // Dispose sets the event to stop the loop.
                _quavaVioWrapper.SliceArrivedEvent.WaitOne();

                // Checked again after waking, because a stop signal uses the same event as a slice
                // arrival.
                if (token.IsCancellationRequested || IsJobComplete)
                {
                    break;
                }

                Logger.Log(LogLevel.Info, "SliceEvent: ListenToSliceArrived() woke up");

                var success = false;
                var incomingSlice = _quavaVioWrapper.GetArrivedSlice(out success);

                lock (RequestSliceLock)
                {
                    // A failed read drops the outstanding request so the next RequestSlice can
                    // raise a new one.
                    if (!success)
                    {
                        Logger.Log(LogLevel.Error, "Unknown error occured while trying to read slice from quavaVioWrapper");
                        _requestingSlice = false;
                        continue;
                    }
                    
                    // Slices that arrive with no request outstanding, such as the first one, are
                    // queued without timing or status changes.
                    if (!_requestingSlice)
                    {
                        Logger.Log(LogLevel.Info,$"Received slice {incomingSlice.SliceNum} of {TotalSlices} that was not requested from ZalneVik (it can be the first slice).");
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, "Stop timer for requesting next slice");
                        _sliceTimer.Stop();

                        var sliceTimeOnDaemon = DateTime.Now - _lastSliceRequestTime;
                        Logger.Log(LogLevel.Info, $"Received slice {incomingSlice.SliceNum} of {TotalSlices} (took {Math.Round(sliceTimeOnDaemon.TotalSeconds, 2)}s).");
                        UnifiedLogger.Log(LogLevel.Info, $"Received slice {incomingSlice.SliceNum} of {TotalSlices} (took {Math.Round(sliceTimeOnDaemon.TotalSeconds, 2)}s).");
                        _numOfSlicesReceived++;
                        // Incremental mean: an average of 2.0 s over 2 slices and a third slice of
                        // 3.5 s give (2.0 × 2 + 3.5) / 3 = 2.5 s.
                        _averageSliceDuration = ((_averageSliceDuration * (_numOfSlicesReceived - 1)) + Math.Round(sliceTimeOnDaemon.TotalSeconds, 2))/ _numOfSlicesReceived;
                        _currentSliceRequestStatus = SliceRequestStatus.Success;
                        _requestingSlice = false;
                    }
                    
                    AddSliceToQueue(incomingSlice);
                    // Set only after the slice is in the queue, so whatever waits on
                    // _sliceAddedToQueueEvent finds it there.
                    _sliceAddedToQueueEvent.Set();
                }
            }
            Logger.Log(LogLevel.Info, "SliceEvent: ListenToSliceArrived() terminates");
        }

        public override void StopPrintCommand()
        {
            _quavaVioWrapper.StopPrintCommand();
        }
    }
}
