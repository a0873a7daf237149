/*
 * Base class for print jobs that stream travels to the printer's main board while tracking
 * progress and status. Derived classes supply the travels through the abstract queue methods.
 * SendTravelsToMainBoard fills the board up to twice _travelBufferSize, and TravelComplete counts
 * each finished travel and refills once fewer than _travelBufferSize remain. TravelLock guards the
 * shared in-flight count together with the derived queue. Every status change notifies listeners
 * and, once Start has created the repository record, is written to the repository. Start also sets
 * the start time that UpdateDuration and Complete measure from.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Printer;
using Common.Hardware.Resources;
using Common.Utilities;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;
using Common.Services;
using Common.Services.Interfaces;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Helpers;

namespace Common.Business.Models.PrintJobs
{
    public abstract class PrintJobModel : DisposableModelBase, IPrintJobModel
    {
        protected readonly IPrinter _printer;
        protected readonly IPrintController PrintController;
        protected readonly IParameterManager ParameterManager;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IPrintJobRepository _repository;
        protected readonly IJobQueueManager _jobQueueManager;

        protected readonly RollingAverage RollingAverage;
        /// <summary>
        /// Holds the drops for each travel, keyed by travel id and filled by derived classes.
        /// GetDropsForTravel removes each entry as it is read.
        /// </summary>
        protected readonly ConcurrentDictionary<int, int[]> PendingTravels;
        
        #region Private members

        private int _travelsComplete;
        private int _currentSwathsPerSlice;
        private double _percentComplete;
        private PrintJob _printJob;
        private PrintJobStatus _status;
        private int _durationSeconds;
        private DateTime _startTime;
        private string _endTime;
        private int _timeRemaining;

        /// <summary>
        /// Set to half the buffer size given to the constructor. The board is filled up to twice
        /// this value and refilled only after its count drops below it.
        /// </summary>
        private readonly int _travelBufferSize;
        protected readonly object TravelLock;

        /// <summary>
        /// Counts travels that have been sent to the board but not yet reported complete. It is
        /// changed through Interlocked, read under TravelLock, and also serves as the starting
        /// index for the next batch request.
        /// </summary>
        protected int TravelsInMainBoard;

        private int _lastPrintedTravelId;
        /// <summary>
        /// When positive, this offset minus one is added to LastPrintedTravelId for display.
        /// </summary>
        protected int TravelIdOffset;
        protected float ZAxisMoveMicrons;
        protected bool TravelDataAnalysisOn;
        protected bool IsPrepared;

        #endregion

        #region Abstract functions - must implement in derived classes

        /// <summary>
        /// Returns up to maxNumberOfTravels travel tokens, each carrying an id field.
        /// SendTravelsToMainBoard logs an error when the ids in a batch are not one contiguous
        /// ascending run.
        /// </summary>
        protected abstract Queue<JToken> GetTravelsToBeSentToMainBoard(int startingFromTravelIndex, int maxNumberOfTravels);
        protected abstract void RemoveCompletedTravelFromQueue(int travelId);
        protected abstract bool AreThereMoreTravelsToBeSentToMainBoard(int startingFromTravelIndex);
        public abstract void PrepareTravels(int startTravelId, int startSliceId = 0);
        public abstract void PrinterReady();

        public abstract bool IsNeedInJobMaintenanceAfterPedestalCompleted();
        public abstract bool IsNearInJobMaintenanceAfterPedestal();
        #endregion

        #region Progress functions - must implement in derived classes

        protected abstract void UpdatePercentComplete();
        public abstract bool IsNearJobEnd();
        protected abstract void UpdatTimeRemaining();
        public abstract bool AnyTravelsInQueue { get; }

        #endregion

        /// <summary>
        /// Reached through the TravelDataReadyAction subscription made in the constructor. It does
        /// nothing unless TravelDataAnalysisOn is set.
        /// </summary>
        private void OnTravelFireReady(TravelDataReadyEventArgs e)
        {
            if (TravelDataAnalysisOn)
            {
                var analyzeTravelFires = new TravelFireAnalysis(e.TravelId, e.TravelData, _machineConfiguration.NumberOfChannels, _machineConfiguration.NumberOfNozzles);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for any null dependency, and also for a job name or owner
        /// that is empty or only whitespace.
        /// </summary>
        protected PrintJobModel(IPrinter printer, IPrintController printController, IParameterManager parameterManager, PrintJobData printJobData,
            IPrintJobRepository repository, int travelBufferSize, uint jobId, string jobName, string owner, IJobQueueManager jobQueueManager, IMachineConfiguration machineConfiguration)
        {
            if (printer == null) throw new ArgumentNullException(nameof(printer));
            if (printController == null) throw new ArgumentNullException(nameof(printController));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (printJobData == null) throw new ArgumentNullException(nameof(printJobData));
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            if (string.IsNullOrWhiteSpace(jobName)) throw new ArgumentNullException(nameof(jobName));
            if (string.IsNullOrWhiteSpace(owner)) throw new ArgumentNullException(nameof(owner));
            if (jobQueueManager == null) throw new ArgumentNullException(nameof(jobQueueManager));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));

            JobId = jobId;
            JobName = jobName;
            Owner = owner;
            _printer = printer;
            PrintController = printController;
            ParameterManager = parameterManager;
            PrintJobData = printJobData;
            _repository = repository;
            RollingAverage = new RollingAverage(10);
            // Uses integer halving: a size of 20 gives 10, and so does 21, so the board never
            // holds more than 20 travels in either case.
            _travelBufferSize = travelBufferSize / 2;
            TravelLock = new object();

            PendingTravels = new ConcurrentDictionary<int, int[]>();

            _currentSwathsPerSlice = 1;
            // Dispose removes this handler. Until then, the controller's delegate keeps this model
            // reachable.
            PrintController.TravelDataReadyAction += OnTravelFireReady;
            _jobQueueManager = jobQueueManager;
            _machineConfiguration = machineConfiguration;
            CancelReason = 0;
        }

        public virtual void Initialize()
        {
            IsInitialized = true;
        }

        public void Uninitialize()
        {
            IsInitialized = false;
        }
    
        public uint CancelReason { get; set; } = 0;
        public bool IsInitialized { get; private set; }

        public uint JobId { get; }
        public string JobName { get; }
        public string Owner { get; }

        public int DurationSeconds
        {
            get => _durationSeconds;
            private set
            {
                if (value == _durationSeconds)
                    return;
                _durationSeconds = value;
                NotifyPropertyChanged();
            }
        }

        public PrintJobStatus Status
        {
            get => _status;
            // Only a real change notifies, logs and persists. Setting the current status again
            // does nothing.
            private set
            {
                if (value == _status)
                    return;
                _status = value;
                NotifyPropertyChanged();
                Logger.Log(LogLevel.Info, $"Print job status changed to {_status}");

                UpdatePrintJob(_status);
            }
        }

        /// <summary>
        /// Returns the round-trip ISO 8601 text of the local start time. Before Start, it formats
        /// DateTime's default value.
        /// </summary>
        public string StartTime => _startTime.ToString("o");

        public string EndTime
        {
            get => _endTime;
            private set
            {
                if (value == _endTime)
                    return;
                _endTime = value;
                NotifyPropertyChanged();
            }
        }

        public int TimeRemaining
        {
            get => _timeRemaining;
            protected set
            {
                if (value == _timeRemaining)
                    return;
                _timeRemaining = value;
                NotifyPropertyChanged();
            }
        }

        public virtual int CurrentSliceId => -1;
        public virtual int UnprintedTravelsInCurrentSlice => 0;
     
        public void ResetTravelsInMainBoard()
        {
            Logger.Log(LogLevel.Info, "reset : TravelsInMainBoard ");
            // The atomic exchange keeps this reset consistent with the Interlocked increments and
            // decrements made on other threads.
            System.Threading.Interlocked.Exchange(ref TravelsInMainBoard, 0);
            Logger.Log(LogLevel.Info, $"TravelsInMainBoard is: {TravelsInMainBoard}");
        }

        public virtual void UpdateMaterialToHeadMap(int numMaterials, int[] materialToHeadMap)
        {
        }
        /// <summary>
        /// Prepares travels from the given travel and slice, then blocks until the first batch has
        /// been handed to the printer.
        /// </summary>
        public void SetupTravels(int travelId = 0, int sliceId = 0)
        {
            Logger.Log($"Calling PrepareTravels(), PrintJobStatus = {Status}");
            PrepareTravels(travelId, sliceId);
            Logger.Log("Sending travels to MainBoard");
            SendTravelsToMainBoard().Wait();
        }

        public PrintJobData PrintJobData { get; protected set; }

        #region Events

        public event Action<uint> SliceComplete;

        #endregion

        #region IPrintJob implementation

        [JsonIgnore]
        public int TravelsComplete
        {
            get => _travelsComplete;
            protected set
            {
                if (value == _travelsComplete)
                    return;
                _travelsComplete = value;
                NotifyPropertyChanged();
            }
        }

        [JsonIgnore]
        public int CurrentSwathsPerSlice
        {
            get => _currentSwathsPerSlice;
            protected set
            {
                if (value == _currentSwathsPerSlice)
                    return;
                _currentSwathsPerSlice = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stores the first-layer position inside PrintJobData and reads 0 when none is set. A
        /// write within three-digit precision of the current value is ignored and raises no
        /// notification.
        /// </summary>
        public float PlatterPositionMicrons
        {
            get => PrintJobData.FirstLayerPlatterPositionMicrons.GetValueOrDefault();
            set
            {
                if (value.Equals3DigitPrecision(PlatterPositionMicrons))
                {
                    return;
                }

                PrintJobData.FirstLayerPlatterPositionMicrons = value;
                NotifyPropertyChanged();
            }
        }

        public int LastPrintedTravelId
        {
            get => _lastPrintedTravelId;
            protected set
            {
                if (value == _lastPrintedTravelId)
                    return;
                _lastPrintedTravelId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Adds the offset minus one only when the offset is positive. Offset 5 with last printed
        /// travel 3 shows 7, and offset 0 or 1 shows 3.
        /// </summary>
        public int LastPrintedTravelIdForDisplay => LastPrintedTravelId + (TravelIdOffset > 0 ? (TravelIdOffset - 1) : 0);
  
        public double PercentComplete
        {
            get => _percentComplete;
            protected set
            {
                // Changes within five-digit precision are dropped, so small progress updates don't
                // raise a notification.
                if (value.Equals5DigitPrecision(_percentComplete))
                {
                    return;
                }

                _percentComplete = value;
                NotifyPropertyChanged();
            }
        }

        public float ZAxisIncrementMicrons => ZAxisMoveMicrons;
        public float ZAxisDifferenceFromStartSlicePosition { get; protected set; }

        public virtual void CheckIfJobShouldBeCompletedWhenPrintingStarted()
        {
        }

        public virtual void CheckIfEmptySlicesShouldBeCompletedWhenPrintingStarted()
        {
        }

        public virtual void CheckIfPlannedStopIsNeededWhenPrintingStarted()
        {
        }

        /// <summary>
        /// A travel's drops can be fetched only once because the entry is removed. A repeat or
        /// unknown id logs a warning and returns null.
        /// </summary>
        public int[] GetDropsForTravel(int travelId)
        {
            if (!PendingTravels.TryRemove(travelId, out int[] drops))
            {
                Logger.Log(LogLevel.Warning, $"Unexpected travel id {travelId}");
                return null;
            }

            return drops;
        }

        public virtual bool GetPrintTravelData(int travelId, ref PrintTravelData info)
        {
            return false;
        }

        /// <summary>
        /// Called for each travel the board reports as printed. The display values update outside
        /// the lock. The in-flight decrement, the queue removal and the more-to-send check happen
        /// together under TravelLock, so a concurrent send cannot interleave with them.
        /// </summary>
        public virtual void TravelComplete(int travelId)
        {
            if(TravelsInMainBoard == 0) 
            {
                Logger.Log(LogLevel.Error, "FW printed more travels than it was sent!!!") ;
            }
            LastPrintedTravelId = travelId;
            TravelsComplete++;

            bool isMoreTravelsToBeSent = false;
            int travelsinmain = 0;
            lock (TravelLock)
            {
                System.Threading.Interlocked.Decrement(ref TravelsInMainBoard);
                travelsinmain = TravelsInMainBoard;
                RemoveCompletedTravelFromQueue(travelId);
                isMoreTravelsToBeSent = AreThereMoreTravelsToBeSentToMainBoard(travelsinmain);
            }

            // A refill happens only below the half mark. With _travelBufferSize 10 and 11 travels
            // in the board, one completion leaves 10 and sends nothing, and the next leaves 9 and
            // sends up to 11. The send task is not awaited.
            if (travelsinmain < _travelBufferSize &&  isMoreTravelsToBeSent)
            {
                SendTravelsToMainBoard();
            }
        }

        public virtual void StopTimer()
        {
        }

        protected virtual void UpdateRollingAverage()
        {
            // Progress, then duration, then time remaining are recomputed, in that order.
            UpdatePercentComplete();
            UpdateDuration();
            UpdatTimeRemaining();
        }

        public virtual void Start()
        {
            // The repository record is created before the status becomes Printing, so that first
            // status change is persisted.
            _printJob = SetupPrintJob();
            _startTime = DateTime.Now;
            NotifyPropertyChanged("StartTime", "Start");
            Status = PrintJobStatus.Printing;
        }

        protected void RaiseSliceComplete(uint numOfSkippedSlices = 0)
        {
            SliceComplete.RaiseEvent(numOfSkippedSlices);
        }

        public virtual void Pause()
        {
            Logger.Log(LogLevel.Info, $"Pause - PrintJobStatus = {Status}");
            Status = PrintJobStatus.Paused;
        }

        public void Resume()
        {
            Status = PrintJobStatus.Printing;
        }

        protected void Complete()
        {
            // End time and duration are set before the status changes to Completed. The duration
            // is truncated to whole seconds, so 90.8 s gives 90.
            var now = DateTime.Now;
            EndTime = now.ToString("o");
            DurationSeconds = (int)(now - _startTime).TotalSeconds;
            Status = PrintJobStatus.Completed;
        }

        public virtual void Cancel()
        {
            // The motion plan is ended at the last printed travel before the status becomes
            // Canceled.
            MotionPlanEnd(LastPrintedTravelId);
            Status = PrintJobStatus.Canceled;
        }

        public void Error()
        {
            Status = PrintJobStatus.Failed;
        }

        #endregion

        private PrintJob SetupPrintJob()
        {
            // The record starts as Preparing, and the next status change overwrites that. Its
            // Start value is built by using DateTime.UtcNow's file-time value as ticks.
            return _repository.AddPrintJob(new PrintJob
            {
                Start = new DateTime(DateTime.UtcNow.ToFileTimeUtc()),
                Status = "Preparing"
            });
        }

        /// <summary>
        /// Does nothing before Start has created the record. The status is stored by its enum name,
        /// and Completed, Canceled and Failed also stamp the end time in the same way as Start.
        /// </summary>
        private void UpdatePrintJob(PrintJobStatus status)
        {
            if (_printJob == null)
                return;

            _printJob.Status = Enum.GetName(typeof(PrintJobStatus), status);
            if (status == PrintJobStatus.Completed
                || status == PrintJobStatus.Canceled
                || status == PrintJobStatus.Failed)
            {
                _printJob.End = new DateTime(DateTime.UtcNow.ToFileTimeUtc());
            }

            _repository.UpdatePrintJob(_printJob);
        }

        protected void UpdateDuration()
        {
            DurationSeconds = (int)(DateTime.Now - _startTime).TotalSeconds;
        }

        /// <summary>
        /// Runs on a worker thread while holding TravelLock. The capacity is twice
        /// _travelBufferSize minus the travels already in the board, for example 20 - 12 = 8, and
        /// the derived class is asked for that many, starting at the in-flight count. The count
        /// only grows when AppendTravels reports success.
        /// </summary>
        protected Task SendTravelsToMainBoard()
        {
            return Task.Run(() =>
            {
                lock (TravelLock)
                {
                    int numOfTravelsCanBeSent = _travelBufferSize * 2 - TravelsInMainBoard;

                    var sliceTravels = GetTravelsToBeSentToMainBoard(TravelsInMainBoard, numOfTravelsCanBeSent);

                    var travelSendCount = sliceTravels.Count;

                    var travelList = new TravelList();
                    for (var i = 0; i < numOfTravelsCanBeSent && i < travelSendCount; i++)
                    {
                        travelList.Add(sliceTravels.Dequeue());
                    }

                    if (travelList.Any())
                    {
                        var firstTravelId = (int)travelList.First["id"];
                        var lastTravelId = (int)travelList.Last["id"];

                        // Ids 5 through 9 with five items pass this check. A gap or a duplicate
                        // makes the span differ from the count and is logged as an error, but the
                        // batch is still sent.
                        if ((lastTravelId - firstTravelId + 1) != travelList.Count)
                        {
                            Logger.Log(LogLevel.Error, "TRAVEL QUEUE CORRUPTED - MAY CAUSE DATA SHIFT");
                        }
                        Logger.Log($"TravelsInMainBoard = {TravelsInMainBoard}");
                        Logger.Log($"Sending {travelList.Count} travels to the printer. ({firstTravelId} - {lastTravelId})");
                        if(_printer.AppendTravels(travelList))
                            System.Threading.Interlocked.Add(ref TravelsInMainBoard, travelList.Count);
                    }
                    else if (TravelsInMainBoard == 0)
                    {
                        Logger.Log("No more travels to send to the printer.");
                    }
                }
            });
        }

        public void MotionPlanEnd(int lastTravelId)
        {
            Logger.Log(LogLevel.Info, $"Sending MotionPlanEnd for travel {lastTravelId}");
            // The slack clearance parameter becomes the end distance, in millimeters, passed with
            // the last travel id.
            var endDistanceMillimeters = ParameterManager.GetFloatValue(ParameterIDs.CaretakerBufferSlackClearance);
            _printer.MotionPlanEnd(lastTravelId, endDistanceMillimeters);
        }

        /// <summary>
        /// Declared with new, so it hides the base Dispose instead of overriding it. The handler is
        /// unsubscribed only when Dispose is called through this type or a derived type.
        /// </summary>
        public new void Dispose()
        {
            PrintController.TravelDataReadyAction -= OnTravelFireReady;
            base.Dispose();
        }
    }
}
