/*
 * Turns a print job's slices into a queue of travels and feeds those travels to the print
 * hardware. A slice task keeps up to five slices queued through the abstract RequestSlice. A
 * travel task dequeues each slice and converts it with the native Slice2Travels wrapper. The
 * resulting travels go to the main board as JSON tokens and to the print controller as binary
 * buffers. TravelComplete callbacks advance slice, percent and time-remaining state, finish runs
 * of empty or air-pixel slices, and start planned or error stops once the travel queue drains.
 * PrepareTravels starts both tasks, and Cancel or Dispose wakes them so they can exit.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Wrappers;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.JobSensors;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using MTConnectCycloneAdapter;
using static MTConnectCycloneAdapter.MTConnectCommon;
using Common.UniLogger.Logging;
using System.Collections;

namespace Common.Business.Models.PrintJobs
{
    /// <summary>
    /// Derived classes supply RequestSlice and CalculateSwathCount and feed slices back through
    /// AddSliceToQueue. They may hook HandleTravelComplete, HandleSliceCompleted,
    /// HandleJobCompleted and StopPrintCommand. The two background tasks are created in the
    /// constructor but are not started until the first PrepareTravels call.
    /// </summary>
    public abstract class SlicePrintJobModel : PrintJobModel
    {
        #region Fields and Constants

        /// <summary>
        /// IsNearJobEnd reports true once fewer than this many slices remain after the current
        /// slice.
        /// </summary>
        private const int NumOfSlicesJobEnDThreshold = 10;

        private readonly int _headBoardChannelCount;
        /// <summary>
        /// Byte offset inside each travel's binary data where UpdateTravelIdOnBinData writes the
        /// four bytes of the travel ID.
        /// </summary>
        private const int IdOffset = 12;
        /// <summary>
        /// Number of bytes placed between the first copy of a travel and its second copy in the
        /// buffer sent to the print controller. Each of these bytes is filled with 3.
        /// </summary>
        private const int TravelCopyOffset = 24;
        /// <summary>
        /// Offset, counted from the end of the gap, at which the four identifier bytes are written.
        /// They land inside the second copy.
        /// </summary>
        private const int TravelCopyIdentifierOffset = 8;
        private const uint TravelCopyIdentifier = 0xDEADBEEF;
        /// <summary>
        /// Set to 48 in the constructor. FillTravelQueue converts another slice only while the
        /// travel queue holds this many travels or fewer.
        /// </summary>
        private readonly int _minTravelQueueSize;
        private const int InitialSliceQueueSize = 5;
        private const int MaxTravelsInSlice = 12;
        /// <summary>
        /// FillTravelQueue stops converting slices while more than this many empty or air-pixel
        /// slices are waiting to be completed.
        /// </summary>
        private const int MaxEmptySlicesDataListSize = 10;
        /// <summary>
        /// A first slice whose number is within this distance of the expected slice ID is still
        /// accepted. For example, expected 40 and received 42 passes, but 44 raises a slice ID
        /// mismatch.
        /// </summary>
        private const int SliceIdTolerance = 3;
        /// <summary>
        /// Empty slices are tolerated only among this many final slices of the model. With 200
        /// slices, empty slices 185 to 199 are accepted and an empty slice 184 stops the job.
        /// </summary>
        private const int NumberOfAcceptedLastEmptySlicesInModel = 15;

        private readonly ISlice2TravelsWrapper _slice2TravelsWrapper;
        private readonly IParameterManager _parameterManager;
        private readonly PrintJobMetadata _printJobMetadata;
        /// <summary>
        /// Travels that have been created but not yet reported printed, in ID order. The main board
        /// window, the print-controller sender, resume rebuilding and completion lookups all read
        /// it, mostly under TravelLock.
        /// </summary>
        private readonly ConcurrentQueue<Travel> _travelsConcurrentQueue;

        private int _maxTravelsSize;
        private int _travelId;

        private DateTime _lastSliceTime;
        protected readonly IErrorHandler ErrorHandler;
        /// <summary>
        /// Highest travel ID handed to the print controller. SendTravelsToPrintController always
        /// asks for the ID after this one, and PrinterReady resets it to LastPrintedTravelId.
        /// </summary>
        private int _lastTravelIdSentToPrintController;

        private readonly object _printControllerLock = new object();
        /// <summary>
        /// Guarded by _printControllerLock so that only one sender task writes travels to the print
        /// controller at a time.
        /// </summary>
        private bool _sendingFilesToPrintController;
        private readonly bool _travelCrcValidationOn;
        private readonly ConcurrentQueue<Slice> _slicesConcurrentQueue;
        private readonly object _sliceQueueLock = new object();
        /// <summary>
        /// Maps the last travel ID of each converted slice to that slice's number. TravelComplete
        /// removes the entry when that travel prints, which is how a printed slice is detected.
        /// </summary>
        private readonly ConcurrentDictionary<int, int> _sliceEndTravelIds;

        private bool _emptySliceFoundInTheEndOfJob;
        private bool _airPixelSliceFound;
        private readonly List<(int, bool, int?)> _emptySlicesDataList;       // sliceId, isAirPixelSlice, lastSliceIdInStopSlicesItems
        private readonly object _emptySlicesDataListLock;

        // The followings variables are used to stop job in case of error ...
        private readonly object _plannedStopLock;
        /// <summary>
        /// These three flags make both background loops stop producing travels and make
        /// ProcessSlice skip every incoming slice. The error or stop itself fires only after the
        /// travel queue has drained.
        /// </summary>
        private bool _stopIsNeededDueToEmptySliceInTheMiddleOfJob;
        private bool _stopIsNeededDueToNotEmptySliceAfterAirPixelSlice;
        private bool _plannedStopIsNeeded;

        protected readonly int TotalSlices;
        private int _travelStartId;
        private int _expectedSliceId;
        private bool _isJobResumed;
        private bool _allSlicesEnqueued;
        private bool _jobComplete;
        /// <summary>
        /// Set when the last slice completes while the job is not Running.
        /// CheckIfJobShouldBeCompletedWhenPrintingStarted then completes the job later.
        /// </summary>
        private bool _completeJobNeeded;
        /// <summary>
        /// Deferred work for empty slices detected while the job was not Running.
        /// CheckIfEmptySlicesShouldBeCompletedWhenPrintingStarted and
        /// CheckIfPlannedStopIsNeededWhenPrintingStarted act on these flags.
        /// </summary>
        private bool _completeEmptySlicesNeededWhenPrintingStarted;
        private bool _checkIfPlannedStopIsNeededWhenPrintingStarted;
        /// <summary>
        /// One entry per converted slice, appended in slice order: slice number, first travel ID
        /// and travel count. TravelComplete uses it to map a travel back to its slice.
        /// </summary>
        private readonly List<SliceMetadata> _sliceMetadata;
        private readonly object _sliceMetadataLock;
        private int _currentSliceId;
        private int _startingSliceId;
        private bool _firstSlice;
        private int _slicesComplete;

        // in case of pedestal, this fields holds the pedestal complete slice object.
        private bool _sliceToTravelInitializeJobSuccessfull;
        private bool _isToughLoaded;
        /// <summary>
        /// Slice number at which the pedestal ends, or -1 for no pedestal. The companion field
        /// holds the ID of the first travel of that slice and stays 0 until ProcessSlice meets it.
        /// Because travel IDs start at 1, no travel matches it before then.
        /// </summary>
        private int _pedestalCompletionSlice;
        private int _firstTravelPedestalCompletionSlice;

        private bool _isFirstTravelAfterPedestalCompleted;

        private bool _flexPrintMode;

        /// <summary>
        /// The slice task waits on _wakeUpSliceThread and the travel task waits on
        /// _wakeUpTravelThread. _sliceAddedToQueueEvent is waited on with a 500 ms timeout while
        /// slices are being requested.
        /// </summary>
        private readonly AutoResetEvent _wakeUpSliceThread;
        private readonly AutoResetEvent _wakeUpTravelThread;
        protected readonly AutoResetEvent _sliceAddedToQueueEvent;
        protected readonly object RequestSliceLock = new object();
        private Task _travelQueueTask;
        private Task _sliceQueueTask;
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Z movement still owed for the slice being converted. It starts at the layer height, and
        /// in flex mode GetZMovementForCurrentTravel spends it across the slice's travels.
        /// </summary>
        private float _zAxisFullMoveForCurrentSlice;
        private IMachineConfiguration _machineConfiguration;
        private readonly int _numOfChannels;
        private readonly IPrintManager _printManager;
        /// <summary>
        /// Counts every empty or air-pixel slice completed, across calls. Every 20th one extends
        /// the printer's travel timeout.
        /// </summary>
        private int _airPixelSlicesPrintedCount;

        private const int NumberOfAirPixelSlicesToExtendTravelTimeout = 20;

        public enum SliceType
        {
            RegularSlice,
            EmptySlice,
            AirPixelSlice
        }
        #endregion

        public event EventHandler<PathExecutionDataChangedEventArgs> PathExecutionDataChanged;

        protected bool IsJobComplete => _jobComplete;

        #region Constructor and Initialization

        /// <summary>
        /// All dependencies except printJobMetadata are null-checked before any field is set. Both
        /// queue tasks are built here unstarted, so the object can be constructed without any slice
        /// requests being made.
        /// </summary>
        protected SlicePrintJobModel(ISlice2TravelsWrapper slice2TravelsWrapper, IParameterManager parameterManager, PrintJobMetadata printJobMetadata,
            IPrinter printer, IPrintController printController, PrintJobData printJobData, IPrintJobRepository repository, int travelBufferSize,
            uint jobId, string jobName, string owner, IErrorHandler errorHandler, bool travelDataAnalysisOn, bool travelCrcValidationOn,
            IJobQueueManager jobQueueManager, bool flexMode, bool isToughLoaded, IMachineConfiguration machineConfiguration, IPrintManager printManager) :
            base(printer, printController, parameterManager, printJobData, repository, travelBufferSize, jobId, jobName, owner, jobQueueManager, machineConfiguration)
        {
            if (slice2TravelsWrapper == null) throw new ArgumentNullException("slice2TravelsWrapper");
            if (printer == null) throw new ArgumentNullException("printer");
            if (errorHandler == null) throw new ArgumentNullException("errorHandler");
            if (machineConfiguration == null) throw new ArgumentNullException("machineConfiguration");
            if(parameterManager == null) throw new ArgumentNullException("parameterManager");
            if (printManager == null) throw new ArgumentNullException("printManager");

            _parameterManager = parameterManager;
            _printManager = printManager;
            _machineConfiguration = machineConfiguration;
            // Number of drop-count entries per travel that the native code writes. It sizes the
            // drop-count buffer and the channel loops.
            _headBoardChannelCount = _parameterManager.GetIntegerValue(ParameterIDs.NUMBER_OF_UHD_HEADBOARD_CHANNELS);
            _slice2TravelsWrapper = slice2TravelsWrapper;
            _printJobMetadata = printJobMetadata;
            _slicesConcurrentQueue = new ConcurrentQueue<Slice>();
            ErrorHandler = errorHandler;
            TravelDataAnalysisOn = travelDataAnalysisOn;
            _travelCrcValidationOn = travelCrcValidationOn;
            _travelsConcurrentQueue = new ConcurrentQueue<Travel>();
            // Travel IDs handed to the native conversion start at 1. _travelId starts at 0 and is
            // pre-incremented, so the first travel also gets ID 1. Both advance by the same travel
            // count per slice.
            _travelStartId = 1;
            TotalSlices = printJobMetadata.TotalSlices;
            _sliceMetadata = new List<SliceMetadata>();
            _sliceMetadataLock = new object();

            _sliceEndTravelIds = new ConcurrentDictionary<int, int>();

            _stopIsNeededDueToEmptySliceInTheMiddleOfJob = false;
            _stopIsNeededDueToNotEmptySliceAfterAirPixelSlice = false;
            _plannedStopIsNeeded = false;
            _emptySliceFoundInTheEndOfJob = false;
            _airPixelSliceFound = false;
            _emptySlicesDataList = new List<(int, bool, int?)>();
            _emptySlicesDataListLock = new object();
            _plannedStopLock = new object();

            _pedestalCompletionSlice = printJobMetadata.PedestalCompletionSlice;
            _firstTravelPedestalCompletionSlice = 0;
            _isFirstTravelAfterPedestalCompleted = false;

            _isToughLoaded = isToughLoaded;
            _firstSlice = true;
            _sliceToTravelInitializeJobSuccessfull = true;
            _expectedSliceId = 0;
            _isJobResumed = false;
            _minTravelQueueSize = 48; // We wish to keep the buffers almost full
            _wakeUpSliceThread = new AutoResetEvent(false);
            _wakeUpTravelThread = new AutoResetEvent(false);
            _sliceAddedToQueueEvent = new AutoResetEvent(false);
            _cancellationTokenSource = new CancellationTokenSource();
            _sliceQueueTask = CreateSliceQueueTask();
            _travelQueueTask = CreateTravelQueueTask();
            _flexPrintMode = flexMode;
            _numOfChannels = _machineConfiguration.NumberOfChannels;
        }

        /// <summary>
        /// Called before a resumed job starts. The current slice is taken as the one before the
        /// resume point: sliceId 40 gives _currentSliceId 39, and sliceId 0 stays 0. ProcessSlice
        /// later checks the first received slice against _expectedSliceId.
        /// </summary>
        public void SetResumedJob(int sliceId, bool resumedJob)
        {
            _expectedSliceId = sliceId;
            _currentSliceId = _expectedSliceId == 0 ? 0 : _expectedSliceId - 1;
            _isJobResumed = resumedJob;
            Logger.Log(LogLevel.Trace, $"Set Resumed job sliceID = {sliceId}, resumedJob= {resumedJob}, _currentSliceId = {_currentSliceId}");
        }
        /// <summary>
        /// Collects the conversion parameters. The print mode, when found, overrides tangential
        /// DPI, fire frequency, travels per swath, nozzle scattering count and the four interlace
        /// entries; otherwise those keep their zero or parameter defaults. The native InitializeJob
        /// reports back the maximum travel data size in bytes, which ProcessSlice uses to size its
        /// print-data buffer.
        /// </summary>
        public override void Initialize()
        {
            var uvPulseTimeNano = ParameterManager.GetIntegerValue(ParameterIDs.UV_PULSE_TIME_NANOSECONDS);
            var tangentialDpi = 0;
            var laserModulationFrequency = ParameterManager.GetIntegerValue(ParameterIDs.LASER_MODULATION_FREQUENCY);
            var fireFrequency = 0;
            var boundingRMin = _printJobMetadata.BoundingRMin;
            var boundingRMax = _printJobMetadata.BoundingRMax;
            var travelScaleFactor = ParameterManager.GetIntegerValue(ParameterIDs.PRINT_HEAD_SCALE_FACTOR);
            var travelsPerSwath = 0;
            var numberOfNozzlesForScattering = ParameterManager.GetIntegerValue(ParameterIDs.HP_NUMBER_OF_NOZZLES_FOR_SCATTERING);
            var uvIntensity = ParameterManager.GetFloatValue(ParameterIDs.UV_INTENSITY);
            var interlaceVector = new int[4];

            _maxTravelsSize = 0;

            var printModeParameters = ParameterManager.GetPrintMode(_printJobMetadata.PrintMode);
            if (printModeParameters != null)
            {
                tangentialDpi = printModeParameters.TangentialDPI;
                fireFrequency = printModeParameters.FireFrequency;
                travelsPerSwath = printModeParameters.TravelsPerSwath;
                numberOfNozzlesForScattering = printModeParameters.NumberOfNozzlesForScattering;
                interlaceVector[0] = printModeParameters.InterlaceVector0;
                interlaceVector[1] = printModeParameters.InterlaceVector1;
                interlaceVector[2] = printModeParameters.InterlaceVector2;
                interlaceVector[3] = printModeParameters.InterlaceVector3;
            }
            else
            {
                Logger.Log(LogLevel.Warning, "printModeParameters is null for mode : " + _printJobMetadata.PrintMode);
            }

            // The UV intensity from parameters is scaled by the job's own factor before being
            // passed to the native side.
            uvIntensity *= PrintJobData.UvIntensityFactor;

            try
            {
                _sliceToTravelInitializeJobSuccessfull = true;
                // On a false return the error is mapped and raised, the success flag is cleared,
                // and the method returns without calling base.Initialize. An exception is only
                // logged, so base.Initialize still runs in that case.
                if (!_slice2TravelsWrapper.InitializeJob(uvPulseTimeNano, tangentialDpi, laserModulationFrequency,
                    fireFrequency, boundingRMin, boundingRMax, travelScaleFactor, travelsPerSwath,
                    numberOfNozzlesForScattering, uvIntensity,interlaceVector, ref _maxTravelsSize))
                {
                    Logger.Log(LogLevel.Error, $"Failed to initialize Slice2Travels job");
                    RaiseSliceToTravelError(_slice2TravelsWrapper.Slice2TravelsWrapperInitializeJobError());
                    _sliceToTravelInitializeJobSuccessfull = false;
                    return;
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }

            Logger.Log(LogLevel.Trace, $"Initialized slice job, max travel size: {_maxTravelsSize} bytes");

            base.Initialize();
        }

        public bool SliceToTravelInitializeJobSuccessfull()
        {
            return _sliceToTravelInitializeJobSuccessfull;
        }

        #endregion

        #region Properties

        public override int CurrentSliceId => _currentSliceId;

        /// <summary>
        /// Counts travels of the current slice still waiting in the queue. The first queued travel
        /// of that slice stores how many travels remained from it to the slice end. For example, in
        /// a 6-travel slice whose first unprinted travel was index 2, the result is 4.
        /// </summary>
        public override int UnprintedTravelsInCurrentSlice
        {
            get
            {
                Travel firstUnprintedTravelInCurrentSlice = _travelsConcurrentQueue.FirstOrDefault(i => i.SliceId == CurrentSliceId);

                if (firstUnprintedTravelInCurrentSlice != null)
                    return firstUnprintedTravelInCurrentSlice.RemainingTravelsInSlice;

                return 0;
            }
        }

        public bool FlexPrintMode
        {
            get => _flexPrintMode;
            set => _flexPrintMode = value;
        }
        #endregion

        #region Overrides from PrintJobModel

        /// <summary>
        /// Builds a window of queue entries by position, not by ID. Starting at index 3 with a
        /// maximum of 10 and 8 queued travels yields indices 3 to 7. Each entry becomes a JSON
        /// object holding ID, head and UV positions, UV intensity, Z move and drop counts.
        /// </summary>
        protected override Queue<JToken> GetTravelsToBeSentToMainBoard(int startingFromTravelIndex, int maxNumberOfTravels)
        {
            lock (TravelLock)
            {
                var travels = new Queue<JToken>();

                for (int i = startingFromTravelIndex; i < _travelsConcurrentQueue.Count && i < startingFromTravelIndex + maxNumberOfTravels; i++)
                {
                    Travel travel = _travelsConcurrentQueue.ElementAtOrDefault(i);

                    if (travel == null)
                    {
                        Logger.Log(LogLevel.Error, $"No travel with index {i} in _travelsConcurrentQueue.");
                        throw new InvalidOperationException();
                    }

                    JObject token = new JObject
                    {
                        ["id"] = travel.Id,
                        ["ph_position_microns"] = travel.PrintHeadPositionMicrons,
                        ["uv_position_microns"] = travel.UvPositionMicrons,
                        ["uv_intensity_percent"] = travel.UvIntensityPercent,
                        ["z_axis_move_microns"] = travel.ZAxisMoveMicrons,
                        ["theseDrops"] = new JArray(travel.DropCounts)
                    };

                    travels.Enqueue(token);
                }

                return travels;
            }
        }

        /// <summary>
        /// True while the given position still falls inside the travel queue, meaning more travels
        /// can be sent from that index.
        /// </summary>
        protected override bool AreThereMoreTravelsToBeSentToMainBoard(int startingFromTravelIndex)
        {
            lock (TravelLock)
            {
                if (startingFromTravelIndex < _travelsConcurrentQueue.Count)
                    return true;

                return false;
            }
        }

        public override void Start()
        {
            Logger.Log(LogLevel.Trace, "Starting print)");

            base.Start();
            // The rolling-average clock is reset after base.Start, so the first slice interval is
            // measured from the start of printing and not from construction.
            _lastSliceTime = DateTime.Now;
            SendTravelsToMainBoard();
        }

        public override void Pause()
        {
            Logger.Log(LogLevel.Trace, "Pausing print)");
            base.Pause();
        }

        public override void Cancel()
        {
            Logger.Log(LogLevel.Trace, "Canceling print");

            // The token is cancelled before the events are set. When the woken loops re-check,
            // they see the cancellation and exit instead of waiting again.
            _cancellationTokenSource.Cancel();

            // Wake up the thread waiting for slice to be processed so it can terminate.
            _wakeUpSliceThread.Set();

            // Wake up the thread waiting for room in the slice queue so it doesn't hang
            // waiting in case job gets cancelled.
            _wakeUpTravelThread.Set();

            base.Cancel();
        }

        /// <summary>
        /// The first call resets travel and slice counters and starts both queue tasks, with
        /// _slicesComplete seeded from sliceId for resumed jobs. Later calls handle a resume. If
        /// nothing is queued, both tasks are woken to fetch a new slice. Otherwise PendingTravels
        /// is rebuilt from the unprinted travels, and their IDs are checked to be consecutive.
        /// </summary>
        public override void PrepareTravels(int startTravelId, int sliceId = 0)
        {
            lock (TravelLock)
            {
                Logger.Log(LogLevel.Trace, $"resuming: {IsPrepared.ToString()}, startTravelId: {startTravelId.ToString()}, sliceId: {sliceId.ToString()}");

                if (!IsPrepared)
                {
                    _firstSlice = true;
                    LastPrintedTravelId = 0;
                    TravelIdOffset = startTravelId;
                    TravelsComplete = 0;
                    _slicesComplete = sliceId > 0 ? sliceId : 0;
                    _startingSliceId = sliceId;

                    StartQueueTasks();
                }
                else
                {
                    if (!_travelsConcurrentQueue.Any())
                    {
                        Logger.Log(LogLevel.Trace, $"No unprinted travels, requesting new slice before resuming");
                        _wakeUpSliceThread.Set();
                        _wakeUpTravelThread.Set();
                    }
                    else
                    {
                        PendingTravels.Clear();

                        int firstUnprintedTravel = _travelsConcurrentQueue.First().Id;
                        int lastUnprintedTravel = _travelsConcurrentQueue.Last().Id;
                        int expectedTravelId = firstUnprintedTravel;
                        bool noErrors = true;

                        foreach (Travel travel in _travelsConcurrentQueue)
                        {
                            int travelId = travel.Id;
                            int[] dropCounts = travel.DropCounts;

                            if (travelId != expectedTravelId)
                            {
                                Logger.Log(LogLevel.Error, $"Unprinted travels out of order! Found {travelId} when expecting {expectedTravelId}");
                                Logger.Log(LogLevel.Error, "UNPRINTED TRAVEL QUEUE CORRUPTED - MAY CAUSE DATA SHIFT");
                                noErrors = false;
                            }

                            if (!PendingTravels.TryAdd(travelId, dropCounts))
                            {
                                Logger.Log(LogLevel.Error, $"Duplicated entries found for travel = {travelId} in PendingTravels");
                            }
                            // The next expected ID follows the travel just seen, not the expected
                            // one. After a gap, later travels are therefore checked against the
                            // new sequence.
                            expectedTravelId = travelId + 1;
                        }

                        if (!noErrors)
                        {
                            Logger.Log(LogLevel.Error, "    UNPRINTED TRAVELS:");

                            foreach (Travel travel in _travelsConcurrentQueue)
                            {
                                Logger.Log(LogLevel.Error, "        " + travel.Id.ToString());
                            }
                        }

                        Logger.Log(LogLevel.Trace, $"Found {_travelsConcurrentQueue.Count} unprinted travels ({firstUnprintedTravel}-{lastUnprintedTravel})");
                    }
                }

                IsPrepared = true;
            }
        }

        /// <summary>
        /// The controller is reset, then sending resumes right after the last printed travel.
        /// Travels that were sent but not printed are sent again.
        /// </summary>
        public override void PrinterReady()
        {
            PrintController.Reset();
            _lastTravelIdSentToPrintController = LastPrintedTravelId;
            SendTravelsToPrintController();
        }

        public override void CheckIfJobShouldBeCompletedWhenPrintingStarted()
        {
            if (_completeJobNeeded)
            {
                Complete();
                Logger.Log(LogLevel.Trace, $"Job is empty and should be completed at the start of printing: All slices complete - reporting to studio API that print job is complete");
                HandleJobCompleted();
            }
        }

        /// <summary>
        /// Fills the UV intensity, the UV position under the gantry Y axis and the Z move under the
        /// itop axis, each at activation index 0. Returns false when the travel is no longer
        /// queued.
        /// </summary>
        public override bool GetPrintTravelData(int travelId, ref PrintTravelData info)
        {
            Travel travel;

            lock (TravelLock)
            {
                travel = _travelsConcurrentQueue.FirstOrDefault(t => t.Id == travelId);

                if (travel == null)
                    return false;
            }

            info.UvIntensity = travel.UvIntensityPercent;
            info.AxisActivationData[(int) Axis.gantryy][0] = travel.UvPositionMicrons;
            info.AxisActivationData[(int) Axis.itop][0] = travel.ZAxisMoveMicrons;

            return true;
        }

        /// <summary>
        /// Runs for each printed travel. The Z offset is taken from the queued travel and falls
        /// back to 0 if the travel is missing. If this was a slice's last travel, the slice is
        /// completed. The slice is then located through _sliceMetadata to update the current slice,
        /// the swath count and the derived-class hook. After TravelLock is released, pending empty
        /// slices, a planned stop, and empty-slice error stops are checked in that order.
        /// </summary>
        public override void TravelComplete(int travelId)
        {
            Logger.Log(LogLevel.Trace, $"travel {travelId} printed successfully");
            UnifiedLogger.Log($"Travel {travelId} end");

            bool sliceCompleted = false;
            int sliceIdForTravel;
            lock (TravelLock)
            {
                Travel travel = _travelsConcurrentQueue.FirstOrDefault(t => t.Id == travelId);
                if (travel != null)
                {
                    ZAxisDifferenceFromStartSlicePosition = travel.ZAxisDifferenceFromStartSlicePosition;
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"Printed travelId {travelId} is not found in travelsQueue.");
                    ZAxisDifferenceFromStartSlicePosition = 0;
                }

                base.TravelComplete(travelId);

                if (_sliceEndTravelIds.TryRemove(travelId, out sliceIdForTravel))
                {
                    sliceCompleted = true;
                }

                if (sliceCompleted)
                {
                    HandleSliceCompleted(sliceIdForTravel, 0);
                }

                SliceMetadata sliceMetadata;

                lock (_sliceMetadataLock)
                {
                    // Metadata is appended in increasing first-travel order, so the last entry
                    // starting at or before this ID is the travel's slice. With entries (5, first
                    // 1, 3 travels) and (6, first 4, 2 travels), travel 5 maps to slice 6 with 5 -
                    // 4 + 1 = 2 travels done.
                    sliceMetadata = _sliceMetadata.LastOrDefault(s => s.FirstTravelId <= travelId);
                }

                if (sliceMetadata == null)
                    throw new InvalidOperationException($"Slice metadata not found for travel ID {travelId}");

                _currentSliceId = sliceMetadata.SliceId;
                int numTravels = sliceMetadata.NumTravels;
                int travelsCompletedThisSlice = travelId - sliceMetadata.FirstTravelId + 1;

                CurrentSwathsPerSlice = CalculateSwathCount(numTravels);

                HandleTravelComplete(travelsCompletedThisSlice, numTravels, _currentSliceId);
                // True only while the last completed travel is the first travel of the pedestal
                // completion slice. IsNeedInJobMaintenanceAfterPedestalCompleted reports it.
                _isFirstTravelAfterPedestalCompleted = _firstTravelPedestalCompletionSlice == travelId;

                _printManager.UpdatePrintJobDataRecord(null, true);
            }

            CheckIfCompleteEmptySlicesNeeded(sliceCompleted, sliceIdForTravel);
            CheckIfPlannedStopIsNeeded();
            if (!_printManager.PlannedStopCompleted)
                CheckIfStopNeededDueToEmptySlices();
        }

        /// <summary>
        /// Assumes travels complete in queue order and always removes the head. If the removed ID
        /// differs from the reported ID or from LastPrintedTravelId, the mismatch is only logged.
        /// An empty queue throws.
        /// </summary>
        protected override void RemoveCompletedTravelFromQueue(int travelId)
        {
            if (!_travelsConcurrentQueue.TryDequeue(out Travel travel))
            {
                throw new InvalidOperationException();
            }
            
            if (travelId != LastPrintedTravelId || travelId != travel.Id)
                Logger.Log(LogLevel.Error, $"Mismatch between printed travelId = {travelId}, LastPrintedTravelId = {LastPrintedTravelId}, dequeue from _travelsConcurrentQueue travel Id {travel.Id}. They should be equal!");
        }

        /// <summary>
        /// Empty slices that follow a printed slice are completed once that slice's last travel
        /// prints. For example, when slice 41 finishes and slice 42 is recorded as empty, every
        /// recorded empty slice is completed.
        /// </summary>
        private void CheckIfCompleteEmptySlicesNeeded(bool sliceCompleted, int sliceId)
        {
            lock (_emptySlicesDataListLock)
            {
                if (sliceCompleted)
                {
                    int sliceIdToBeCompleted = sliceId + 1;
                    if (_emptySlicesDataList.Select(i => i.Item1).Contains(sliceIdToBeCompleted))
                        CompleteAllEmptySlicesIfExist();
                }
            }
        }

        /// <summary>
        /// Drains the recorded empty and air-pixel slices from the front. An air-pixel entry tied
        /// to a stop slice completes the whole range at once and clears the list. Any other entry
        /// completes one slice. Callers already hold the list lock; taking it again here works
        /// because Monitor locks are re-entrant.
        /// </summary>
        private void CompleteAllEmptySlicesIfExist()
        {
            lock (_emptySlicesDataListLock)
            {
                while (_emptySlicesDataList.Any())
                {
                    int sliceIdToBeCompleted = _emptySlicesDataList[0].Item1;
                    bool isAirPixelSlice = _emptySlicesDataList[0].Item2;
                    int? lastSliceIdInStopSlices = _emptySlicesDataList[0].Item3;

                    if (isAirPixelSlice && lastSliceIdInStopSlices.HasValue)
                    {
                        Logger.Log(LogLevel.Trace, $"Skip empty slices {sliceIdToBeCompleted}-{lastSliceIdInStopSlices}, isAirPixelSlice = {isAirPixelSlice}...");
                        ZAxisDifferenceFromStartSlicePosition = 0;                      // Since Pedestal does not increment it ...
                        _currentSliceId = lastSliceIdInStopSlices.Value;
                        // The skipped count is the distance to the stop slice, clamped at 0. For
                        // air-pixel slice 20 with stop slice 25, five slices are skipped,
                        // _slicesComplete rises by 6 and the current slice becomes 25. The first
                        // flag is false only when the range starts at the job's starting slice.
                        _printManager.UpdatePrintJobDataRecordForEmptySlice(sliceIdToBeCompleted != _startingSliceId, (lastSliceIdInStopSlices.Value - sliceIdToBeCompleted) >= 0 ? (uint)(lastSliceIdInStopSlices.Value - sliceIdToBeCompleted) : 0);
                        _emptySlicesDataList.Clear();                                   // ALL eventual empty and air-pixel slices are done...
                        HandleSliceCompleted(sliceIdToBeCompleted, (lastSliceIdInStopSlices.Value - sliceIdToBeCompleted) >= 0 ? (uint)(lastSliceIdInStopSlices.Value - sliceIdToBeCompleted) : 0);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Trace, $"Complete empty slice {sliceIdToBeCompleted}, isAirPixelSlice = {isAirPixelSlice}...");
                        if (isAirPixelSlice)
                        {
                            ZAxisDifferenceFromStartSlicePosition = 0;                  // Since Pedestal does not increment it ...
                            _currentSliceId = sliceIdToBeCompleted;
                            _printManager.UpdatePrintJobDataRecordForEmptySlice(sliceIdToBeCompleted != _startingSliceId, 0);
                        }
                        _emptySlicesDataList.Remove(_emptySlicesDataList[0]);
                        HandleSliceCompleted(sliceIdToBeCompleted, 0);                  // one slice completed...
                    }

                    // Counted per completed entry across all calls. The printer's travel timeout
                    // is extended on the 20th, 40th and later completions so long runs without
                    // travels do not time out.
                    if (++_airPixelSlicesPrintedCount % NumberOfAirPixelSlicesToExtendTravelTimeout == 0)
                    {
                        _printer.JobExtendTravelTimeout();
                    }

                }
            }
        }

        /// <summary>
        /// Handles empty slices that were detected before printing started. They are completed only
        /// if no travels are queued; otherwise TravelComplete completes them when the preceding
        /// slice finishes.
        /// </summary>
        public override void CheckIfEmptySlicesShouldBeCompletedWhenPrintingStarted()
        {
            if (_completeEmptySlicesNeededWhenPrintingStarted)
            {
                lock (TravelLock)
                {
                    if (!_travelsConcurrentQueue.Any())
                    {
                        lock (_emptySlicesDataListLock)
                        {
                            CompleteAllEmptySlicesIfExist();
                        }

                        CheckIfStopNeededDueToEmptySlices();
                    }
                }
            }
        }

        public override void CheckIfPlannedStopIsNeededWhenPrintingStarted()
        {
            if (_checkIfPlannedStopIsNeededWhenPrintingStarted)
            {
                CheckIfPlannedStopIsNeeded();
            }
        }

        /// <summary>
        /// _plannedStopLock keeps two callers from both issuing the stop. The stop is sent only
        /// when a planned stop was requested, has not yet been completed, and every queued travel
        /// has printed. Pending empty slices are completed first. PlannedStopCompleted is then set,
        /// so later calls do nothing.
        /// </summary>
        private void CheckIfPlannedStopIsNeeded()
        {
            lock (_plannedStopLock)
            {
                bool isNeeded = false;

                lock (TravelLock)
                {
                    if (_plannedStopIsNeeded && !_printManager.PlannedStopCompleted && !_travelsConcurrentQueue.Any())
                    {
                        CompleteAllEmptySlicesIfExist();
                        isNeeded = true;
                    }
                }

                if (isNeeded)
                {
                    Logger.Log(LogLevel.Trace, $"Stop is needed due to \"Planned stop\" request");
                    StopPrintCommand();
                    _printManager.PlannedStopCompleted = true;
                }
            }
        }

        /// <summary>
        /// Raises the error only after the last queued travel has printed, so everything converted
        /// before the bad slice still prints. When both flags are set, the
        /// empty-slice-in-the-middle error takes precedence.
        /// </summary>
        private void CheckIfStopNeededDueToEmptySlices()
        {
            lock (TravelLock)
            {
                if (_stopIsNeededDueToEmptySliceInTheMiddleOfJob && !_travelsConcurrentQueue.Any())
                {
                    Logger.Log(LogLevel.Trace, $"Stop is needed due to \"Empty Slice in the middle of job\" error");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.EmptySlicesFromStudioError.Code));
                }
                else if (_stopIsNeededDueToNotEmptySliceAfterAirPixelSlice && !_travelsConcurrentQueue.Any())
                {
                    Logger.Log(LogLevel.Trace, $"Stop is needed due to \"Received not empty slice after Air Pixels slice without Stop.\" error");
                    ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.ReceivedNotEmptySliceAfterAirPixelSliceWithoutStopError.Code));
                }
            }
        }

        protected virtual void HandleTravelComplete(int travelsCompletedThisSlice, int travelsInCurrentSlice, int currentSliceId)
        {

        }

        /// <summary>
        /// Records the seconds since the previous slice completion as one sample for the
        /// time-remaining estimate. This runs for skipped ranges as well, so the sample stays tied
        /// to real elapsed time.
        /// </summary>
        protected override void UpdateRollingAverage()
        {
            // Update this tracking in both cases even if we don't need it to keep
            // it in sync with the total actual value.
            DateTime newTime = DateTime.Now;
            RollingAverage.Add((DateTime.Now - _lastSliceTime).TotalSeconds);
            _lastSliceTime = newTime;

            base.UpdateRollingAverage();
        }

        protected override void UpdatePercentComplete()
        {
            // Percent of slices completed, rounded with Math.Round's default to-even rule. 25 of
            // 200 slices gives 12.5, which rounds to 12. Zero total slices gives 0.
            PercentComplete = TotalSlices > 0 ? Math.Round(((double)_slicesComplete / TotalSlices) * 100.0) : 0;
        }

        protected override void UpdatTimeRemaining()
        {
            // Average seconds per slice times the slices left. An average of 30 s with 50 of 200
            // slices done gives 4500 seconds.
            TimeSpan remainingTime = TimeSpan.FromSeconds(RollingAverage.Average * (TotalSlices - _slicesComplete));
            TimeRemaining = (int) remainingTime.TotalSeconds;
        }

        /// <summary>
        /// Adds the slice plus any skipped slices to the completed count. The job is complete when
        /// the last slice reached is at least TotalSlices - 1: with 100 slices, completing slice
        /// 99, or slice 95 with 4 skipped, ends the job. Completion is reported now only if
        /// Running; otherwise it is deferred through _completeJobNeeded. The travel thread is
        /// always woken because the completion may have made room for more slices.
        /// </summary>
        protected virtual void HandleSliceCompleted(int sliceId, uint numOfSkippedSlices)
        {
            _slicesComplete += (1 + (int)numOfSkippedSlices);

            UpdateRollingAverage();

            RaiseSliceComplete(numOfSkippedSlices);

            // Check for the job being complete.
            // Changed from >= on _slicesComplete because we now process
            // the slice data upon receiving it rather than following printing
            // of travels created from the slice.
            // Need to check < sliceId instead to ensure entire slice is printed.
            _jobComplete = sliceId + numOfSkippedSlices >= TotalSlices - 1;

            if (numOfSkippedSlices != 0)
            {
                Logger.Log(LogLevel.Trace, $"Slices {sliceId}-{sliceId + numOfSkippedSlices} skipped");
                UnifiedLogger.Log($"Slices {sliceId}-{sliceId + numOfSkippedSlices} skipped");
            }
            else
            {
                Logger.Log(LogLevel.Trace, $"Slice {sliceId} completed");
                UnifiedLogger.Log($"Slice {sliceId} complete");
            }


            Logger.Log(LogLevel.Trace, $"MT CONNECT: Slice {sliceId} completed, PrintJobId : {JobId}, PrintJobName : {JobName}");
            // The slice number, job ID and job name are published to the MTConnect adapter
            // singleton for every completed slice or skipped range.
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.SLICE_NUMBER, sliceId);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.JOBID, JobId);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.JOBNAME, JobName);

            if (_jobComplete)
            {
                // Send complete immediately if job was restarted
                if (Status == PrintJobStatus.Running)
                {
                    Complete();
                    Logger.Log(LogLevel.Trace, "All slices complete - reporting to studio API that print job is complete");
                    HandleJobCompleted();
                }
                else
                {
                    _completeJobNeeded = true;
                }
            }

            //inform travel thread that room opened in the slice queue
            Logger.Log(LogLevel.Trace, "HandleSliceCompleted - Waking up Travel Thread");
            _wakeUpTravelThread.Set();
        }

        protected virtual void HandleJobCompleted()
        {

        }

        #endregion

        #region Slice and Travel Processing

        /// <summary>
        /// Returns true for zero rows or columns, missing or zero-length data, or data in which
        /// every byte is zero.
        /// </summary>
        private bool IsEmptySlice(Slice slice)
        {
            // Empty slices don't have any valid data marked in the slice.
            if (slice.NumRows == 0 || slice.NumCols == 0 || slice.Data == null || slice.Data.Length == 0)
                return true;

            return slice.Data.All(i => i == 0);
        }

        /// <summary>
        /// A slice counts as empty when its data is empty or when conversion produced no travels.
        /// Such a slice becomes an air-pixel slice only if both the slice and the job have air
        /// pixels. An air-pixel slice in a job without air pixels is logged and treated as empty.
        /// </summary>
        private SliceType GetSliceType(Slice slice, bool noTravelsCreated)
        {
            if (IsEmptySlice(slice) | noTravelsCreated)
            {
                if (slice.HasAirPixels)
                {
                    if (PrintJobData.HasAirPixels)
                        return SliceType.AirPixelSlice;
                    else
                    {
                        Logger.Log(LogLevel.Error, $"Found AirPixelSlice #{slice.SliceNum} in non-AirPixelJob! => Ignore. Use it as EmptySlice.");
                        return SliceType.EmptySlice;
                    }
                }
                else
                    return SliceType.EmptySlice;
            }
            else
                return SliceType.RegularSlice;
        }

        /// <summary>
        /// Returns false only for a regular slice when no end-of-job empty slice and no air-pixel
        /// slice has been seen; the caller then converts it. A regular slice after either kind, or
        /// an air-pixel slice after an end-of-job empty slice, sets an error-stop flag and is
        /// dropped. Other empty and air-pixel slices are recorded for later completion. Every path
        /// except the first returns true, meaning the caller must not convert the slice.
        /// </summary>
        private bool IsProcessEmptySlice(Slice slice, bool noTravelsCreated)
        {
            int sliceId = slice.SliceNum;
            SliceType sliceType = GetSliceType(slice, noTravelsCreated);

            if (sliceType == SliceType.RegularSlice && !_emptySliceFoundInTheEndOfJob && !_airPixelSliceFound)
            {
                // RegularSlice and no Pedestal => do not treat as empty. Need to process Regular Slice ...
                return false;
            }
            else if (sliceType == SliceType.RegularSlice || ((sliceType == SliceType.AirPixelSlice) && _emptySliceFoundInTheEndOfJob))
            {
                // RegularSlice but Empty Slice was before ...
                // OR AirPixel Slice after Empty Slice was before
                // => need to stop job, complete empty slices ...

                if (sliceType == SliceType.RegularSlice)
                {
                    if (_emptySliceFoundInTheEndOfJob)
                    {
                        Logger.Log(LogLevel.Error, $"Non-empty slice {sliceId} came after Empty slice at the end of job (among {NumberOfAcceptedLastEmptySlicesInModel} last slices of model)! It will not be processed. Stop job!");
                        _stopIsNeededDueToEmptySliceInTheMiddleOfJob = true;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Error, $"Non-empty slice {sliceId} came after AirPixel slice! It will not be processed. Stop job!");
                        _stopIsNeededDueToNotEmptySliceAfterAirPixelSlice = true;
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"AirPixel slice {sliceId} came after Empty slice at the end of job (among {NumberOfAcceptedLastEmptySlicesInModel} last slices of model)! It will not be processed. Stop job!");
                    _stopIsNeededDueToEmptySliceInTheMiddleOfJob = true;
                }

                // When nothing is left to print and the job is Running, pending empty slices are
                // completed and the stop error is raised at once. Otherwise the queued travels'
                // completions raise it later.
                lock (TravelLock)
                {
                    if (!_travelsConcurrentQueue.Any())
                    {
                        lock (_emptySlicesDataListLock)
                        {
                            if (Status == PrintJobStatus.Running)
                            {
                                // The Last travel is already printed.
                                CompleteAllEmptySlicesIfExist();
                                CheckIfStopNeededDueToEmptySlices();
                            }
                        }
                    }
                }

                return true;
            }
            else if (sliceType == SliceType.AirPixelSlice)
            {
                TreatAirPixelSlice(sliceId);

                return true;
            }
            else
            {
                TreatEmptySlice(sliceId);

                return true;
            }
        }

        /// <summary>
        /// Records the air-pixel slice for completion. The nearest stop slice at or after it bounds
        /// the skipped range: with stop slices 30 and 50, air-pixel slice 27 is tied to 30. A
        /// matching stop slice also requests a planned stop. If nothing is queued, the slice is
        /// completed now when Running, or flagged for completion when printing starts.
        /// </summary>
        private void TreatAirPixelSlice(int sliceId)
        {
            Logger.Log(LogLevel.Trace, $"This is one of AirPixelSlice. No travels generated for slice {sliceId}!");
            _airPixelSliceFound = true;

            lock (TravelLock)
            lock (_emptySlicesDataListLock)
            {
                // Find last slice to skip with empty slices the "stop slices" group to whom this AirPixelSlice belongs to ...
                int? lastSliceIdInStopSlices = null;
                IEnumerable<int> stopSlicesFromThisSlice = PrintJobData.StopSlices?.Where(s => sliceId <= s);
                if (stopSlicesFromThisSlice != null && stopSlicesFromThisSlice.Any())
                    lastSliceIdInStopSlices = stopSlicesFromThisSlice.Min();

                _emptySlicesDataList.Add((sliceId, isAirPixelSlice: true, lastSliceIdInStopSlices));

                if (lastSliceIdInStopSlices != null)
                {
                    Logger.Log(LogLevel.Trace, $"*** Planned Stop is needed after printing of Slice #{sliceId - 1}. And skip all air-pixel empty slices till Slice #{lastSliceIdInStopSlices} (including).");
                    _plannedStopIsNeeded = true;
                }

                lock (TravelLock)
                {
                    if (!_travelsConcurrentQueue.Any())
                    {
                        if (Status == PrintJobStatus.Running)
                            CompleteAllEmptySlicesIfExist();        // The Last travel is already printed.
                        else
                            _completeEmptySlicesNeededWhenPrintingStarted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Empty slices before the last 15 of the model are an error and stop the job once the
        /// queue drains. With 200 slices, slice 184 is an error and slice 185 is accepted. Accepted
        /// end-of-job empty slices are recorded and completed like air-pixel slices, but without a
        /// stop-slice range.
        /// </summary>
        private void TreatEmptySlice(int sliceId)
        {
            if (sliceId < TotalSlices - NumberOfAcceptedLastEmptySlicesInModel)
            {
                Logger.Log(LogLevel.Error, $"Empty Slices Problem - No travels generated for slice {sliceId}! Stop job!");
                _stopIsNeededDueToEmptySliceInTheMiddleOfJob = true;

                lock (TravelLock)
                {
                    if (!_travelsConcurrentQueue.Any())
                    {
                        if (Status == PrintJobStatus.Running)
                        {
                            CompleteAllEmptySlicesIfExist();
                            CheckIfStopNeededDueToEmptySlices();
                        }
                        else
                            _completeEmptySlicesNeededWhenPrintingStarted = true;
                    }
                }
            }
            else
            {
                Logger.Log(LogLevel.Trace, $"This is one of {NumberOfAcceptedLastEmptySlicesInModel} last empty slices of the job. No travels generated for slice {sliceId}!");
                _emptySliceFoundInTheEndOfJob = true;

                lock (TravelLock)
                lock (_emptySlicesDataListLock)
                {
                    _emptySlicesDataList.Add((sliceId, isAirPixelSlice: false, null));

                    lock (TravelLock)
                    {
                        if (!_travelsConcurrentQueue.Any())
                        {
                            if (Status == PrintJobStatus.Running)
                                CompleteAllEmptySlicesIfExist();        // The Last travel is already printed.
                            else
                                _completeEmptySlicesNeededWhenPrintingStarted = true;
                        }
                    }
                }
            }
        }

        public override bool IsNeedInJobMaintenanceAfterPedestalCompleted()
        {
            return _isFirstTravelAfterPedestalCompleted;
        }

        /// <summary>
        /// True when a pedestal exists and its completion slice is 0 to 2 slices ahead of the
        /// completed count. With pedestal slice 50, 48 completed slices gives true, while 47 or 51
        /// gives false.
        /// </summary>
        public override bool IsNearInJobMaintenanceAfterPedestal()
        {
            // In case of NO pedestal = -1 - if last pedestal slice is in few slices away ....
            if ((_pedestalCompletionSlice != -1) && (_pedestalCompletionSlice >= _slicesComplete) && (_pedestalCompletionSlice - _slicesComplete <= 2)) 
            {
                Logger.Log(LogLevel.Trace,
                    $"In Job Maintenance After Pedestal Completed: Pedestal is going to finish during the printing: PedestalCompletionSlice={_pedestalCompletionSlice}, SlicesComplete={_slicesComplete}");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts one slice into travels and enqueues them. The first slice received is validated
        /// against the expected ID and sets the starting slice. Slices are dropped once any stop
        /// flag is set, and empty or air-pixel slices are routed to the empty-slice handling.
        /// Otherwise the native conversion runs into unmanaged buffers, which are freed in the
        /// finally block on every path inside the try, including the early returns.
        /// </summary>
        private void ProcessSlice(Slice slice)
        {
            Logger.Log(LogLevel.Trace, $"Processing slice: " + slice);

            // Z axis default for end move (normal print layer height)
            ZAxisMoveMicrons = PrintJobData.LayerHeightMicrons;
            _zAxisFullMoveForCurrentSlice = PrintJobData.LayerHeightMicrons;
            SliceType sliceType = GetSliceType(slice, false);
            int sliceId = slice.SliceNum;
            // Remains true for every slice after the first. In non-flex mode only a later slice's
            // first travel then carries the layer height; the first slice received adds no Z move.
            bool doNotAddLayerHeight = true;

            if (_firstSlice)
            {
                Logger.Log(LogLevel.Trace, $"!!! First slice #{slice.SliceNum} (_startingSliceId: {_startingSliceId}), _isJobResumed = {_isJobResumed}");

                if (slice.SliceNum != _startingSliceId)
                {
                    _startingSliceId = slice.SliceNum;
                }

                if (_isJobResumed)
                {
                    // On resume, an empty first slice leaves the current slice one step before the
                    // expected ID, because empty slices can arrive one step early.
                    if (sliceType == SliceType.EmptySlice && _expectedSliceId > 0)
                        _currentSliceId = _expectedSliceId - 1;
                    else
                        _currentSliceId = _expectedSliceId;
                }

                if (slice.SliceNum != _expectedSliceId)
                {
                    // For air-pixel or empty slices expected slice id is sometimes one step less then first slice. 
                    if (Math.Abs(slice.SliceNum - _expectedSliceId) > SliceIdTolerance)
                    {
                        Logger.Log(LogLevel.Error, $"Received first slice #{sliceId}. Was expected slice #{_expectedSliceId}");
                        ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.SliceIDMismatchError.Code));
                        // Returning here leaves _firstSlice set, so the next slice received is
                        // validated as a first slice again.
                        return;
                    }
                }

                doNotAddLayerHeight = false;
                _firstSlice = false;
                _isJobResumed = false;
            }

            if (_stopIsNeededDueToEmptySliceInTheMiddleOfJob)
            {
                Logger.Log(LogLevel.Trace, $"Slice #{slice.SliceNum} will not be processed... since Stop is needed due to previously found empty slice in the middle of the job.");
                return;
            }

            if (_stopIsNeededDueToNotEmptySliceAfterAirPixelSlice)
            {
                Logger.Log(LogLevel.Trace, $"Slice #{slice.SliceNum} will not be processed... since Stop is needed due to previously found Air Pixels slice.");
                return;
            }

            if (_plannedStopIsNeeded)
            {
                Logger.Log(LogLevel.Trace, $"Slice #{slice.SliceNum} will not be processed... since Stop is needed due to Planned Stop.");
                return;
            }

            // A missing stop-slice list means no planned stop. A match requests a stop after this
            // slice has been fully printed.
            bool isPlannedStopNeeded = PrintJobData.StopSlices?.Contains(slice.SliceNum) ?? false;

            if (IsProcessEmptySlice(slice, false))
            {
                CompleteEmptySliceTreatment(sliceId, isPlannedStopNeeded);
                return;
            }

            // Copies the slice bytes to unmanaged memory for the native call. This buffer is freed
            // together with the output buffers in the finally block.
            IntPtr ptrSlice = Marshal.AllocHGlobal(slice.Data.Length);
            Marshal.Copy(slice.Data, 0, ptrSlice, slice.Data.Length);

            int numRows = slice.NumRows;
            int numCols = slice.NumCols;
            int rowOffset = slice.RowOffset;
            int colOffset = slice.ColOffset;
            bool lastSlice = ParameterManager.GetBooleanValue(ParameterIDs.IS_LAST_SLICE);
            var numberOfSwaths = ParameterManager.GetIntegerValue(ParameterIDs.PRINT_HEAD_SCALE_FACTOR);
            var printModeParameters = ParameterManager.GetPrintMode(_printJobMetadata.PrintMode);
            var travelsPerSwath = 0;

            if (printModeParameters != null)
            {
                travelsPerSwath = printModeParameters.TravelsPerSwath;
            }
            // Upper bound on the number of travels one slice can produce. It sizes each
            // four-byte-per-entry output array, and the drop counts get one entry per headboard
            // channel per travel.
            var maxTravels = numberOfSwaths * travelsPerSwath;
            int outputSize = 0;

            // Allocate space in unmanaged space for data returned from
            // Slice2Travels processing.
            // We know we will get at most maxTravels nozzleCounts entries, maxTravels
            // printHeadPositionMicrons entries, maxTravels uvPositionMicrons entries
            // and maxTravels uvIntensityPercents in.
            // The dropCounts are stored per channel.
            IntPtr ptrPrintData = Marshal.AllocHGlobal(_maxTravelsSize);
            IntPtr ptrNozzleCounts = Marshal.AllocHGlobal(4 * maxTravels);
            IntPtr ptrPrintHeadPositionMicrons = Marshal.AllocHGlobal(4 * maxTravels);
            IntPtr ptrUvPositionMicrons = Marshal.AllocHGlobal(4 * maxTravels);
            IntPtr ptrUvIntensityPercents = Marshal.AllocHGlobal(4 * maxTravels);
            IntPtr ptrDropCounts = Marshal.AllocHGlobal(4 * maxTravels * _headBoardChannelCount);

            try
            {
                Logger.Log(LogLevel.Trace, $"Calling S2T.ProcessSlice for slice {sliceId}...");
                // The wrapper is locked around each native call, here and in
                // UpdateMaterialToHeadMap, so a material map update cannot run during a
                // conversion.
                lock (_slice2TravelsWrapper)
                {
                    if (!_slice2TravelsWrapper.ProcessSlice(ptrSlice, rowOffset, colOffset, numRows, numCols, lastSlice, _travelStartId,
                             ptrPrintData, ref outputSize, ptrNozzleCounts, ptrPrintHeadPositionMicrons,
                             ptrUvPositionMicrons, ptrUvIntensityPercents, ptrDropCounts))
                    {
                        Logger.Log(LogLevel.Error, $"ProcessSlice failed");
                        RaiseSliceToTravelError(_slice2TravelsWrapper.Slice2TravelsWrapperProcessSliceError());

                        return;
                    }
                }

                // Zero travels means the slice had nothing printable after conversion. It is
                // reclassified with noTravelsCreated set, which forces the empty or air-pixel
                // path.
                if (outputSize == 0)
                {
                    Logger.Log(LogLevel.Warning, $"Slice {sliceId} of {TotalSlices}, was sliced into {outputSize} travels. Treat it as \"empty\" or \"air-pixel\" slice.");
                    IsProcessEmptySlice(slice, true);
                    CompleteEmptySliceTreatment(sliceId, isPlannedStopNeeded);
                    return;
                }

                if (isPlannedStopNeeded)
                {
                    Logger.Log(LogLevel.Trace, $"** Planned Stop is needed after printing of Slice #{slice.SliceNum}.");
                    _plannedStopIsNeeded = true;
                }

                // The native start ID advances by the slice's travel count, keeping it one ahead
                // of _travelId for the next slice.
                _travelStartId += outputSize;

                int firststSliceTravelId = _travelId + 1;
                Logger.Log(LogLevel.Trace, $"Slice {sliceId} of {TotalSlices}, was sliced into {outputSize} travels");

                //Extract the data from native memory into managed memory
                byte[] printData = new byte[_maxTravelsSize];

                // The whole maximum-size buffer is copied, because the per-travel byte lengths are
                // known only from the nozzle counts and the travels lie back to back.
                Marshal.Copy(ptrPrintData, printData, 0, _maxTravelsSize);
                int[] nozzleCounts = new int[outputSize];
                Marshal.Copy(ptrNozzleCounts, nozzleCounts, 0, outputSize);
                float[] printHeadPositionMicrons = new float[outputSize];
                Marshal.Copy(ptrPrintHeadPositionMicrons, printHeadPositionMicrons, 0, outputSize);
                float[] uvPositionMicrons = new float[outputSize];
                Marshal.Copy(ptrUvPositionMicrons, uvPositionMicrons, 0, outputSize);
                float[] uvIntensityPercents = new float[outputSize];
                Marshal.Copy(ptrUvIntensityPercents, uvIntensityPercents, 0, outputSize);
                // Laid out travel by travel, with _headBoardChannelCount consecutive entries per
                // travel.
                int[] DropCountsArray = new int[_headBoardChannelCount * outputSize];
                Marshal.Copy(ptrDropCounts, DropCountsArray, 0, _headBoardChannelCount * outputSize);

                int travelOffset = 0;
                // Z movement per swath. A 100-micron layer with 6 travels and 2 travels per swath
                // gives ceil(6 / 2) = 3 swaths, or about 33.3 microns each.
                double swathLayerHeight = _zAxisFullMoveForCurrentSlice / Math.Ceiling((double)outputSize / travelsPerSwath);
                float lastPrintHeadContinuousPos = 0;

                int[] tempNozzleCounts = new int[outputSize];
                // In flex mode, even-numbered slices are emitted in reverse travel order. The
                // native output stays forward-ordered, so offsets into printData must be computed
                // from the original order.
                bool isReverseSlice = sliceId % 2 == 0 && FlexPrintMode;

                if (isReverseSlice)
                {
                    // calculate the cumultative sum of the data lenght to get the offset at the end of the Slice
                    for (int i = 1; i < outputSize; i++)
                    {
                        // Prefix sums give the start of each original travel in printData. Counts
                        // 10, 20, 30 give offsets 0, 10, 30. This runs before the reversal, so it
                        // reflects the native order.
                        tempNozzleCounts[i] = tempNozzleCounts[i - 1] + nozzleCounts[i - 1];
                    }
                    Array.Reverse(nozzleCounts);
                    Array.Reverse(printHeadPositionMicrons);
                    Array.Reverse(uvPositionMicrons);
                    Array.Reverse(uvIntensityPercents);
                    ReverseDropCountArray(DropCountsArray, outputSize);
                }

                for (int index = 0; index < outputSize; index++)
                {
                    int uvPositionMicronsInt = (int)PrinterCalculations.MillimetersToMicrons(uvPositionMicrons[index]);
                    int uvIntensityPercentsInt = (int)uvIntensityPercents[index];
                    List<int> tempDropCountList = new List<int>();
                    // Only drop counts of channels marked in use are kept. A kept count different
                    // from the configured channel count raises a configuration-mismatch error, but
                    // the travel is still built.
                    for (int channelIndex = 0; channelIndex < _headBoardChannelCount; channelIndex++)
                        if (_machineConfiguration.ChannelsInUse[channelIndex] == true)
                            tempDropCountList.Add(DropCountsArray[index * _headBoardChannelCount + channelIndex]);
                    if (tempDropCountList.Count != _machineConfiguration.NumberOfChannels)
                        this.ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.MachineConfigurationMismatch.Code));

                    int[] dropCounts = tempDropCountList.ToArray();
                    int printHeadPositionMicronsInt = (int)PrinterCalculations.MillimetersToMicrons(printHeadPositionMicrons[index]);
                    float currentLayerHeight = 0;
                    if (FlexPrintMode)
                    {
                        // The distance to the previous travel's head position decides whether a
                        // new Z step starts. For index 0 the previous position is 0, so the
                        // distance is the head position itself.
                        float printHeadDiff = Math.Abs(lastPrintHeadContinuousPos - printHeadPositionMicronsInt);
                        currentLayerHeight = FlexPrintMode ? GetZMovementForCurrentTravel(index, printHeadDiff, sliceId, swathLayerHeight, outputSize) : 0;
                    }
                    else
                    {
                        // A ternary with a constant FlexPrintMode test always takes its true
                        // branch here, so flex mode uses GetZMovementForCurrentTravel.
                        currentLayerHeight = doNotAddLayerHeight ? (index == 0 ? PrintJobData.LayerHeightMicrons : 0) : 0; // Last travel of the printed layer is activating the Z movement
                    }
                    // Z movement already issued for this slice, including this travel's share. In
                    // the 100-micron, 3-swath example this is about 33.3 after the first travel
                    // and 100 after the last. Without flex mode the full move is never spent, so
                    // this is 0.
                    float ZContinuousMoveCommand = ZAxisMoveMicrons - _zAxisFullMoveForCurrentSlice;
                    byte[] travelDataForCurrentTravel = new byte[nozzleCounts[index]];

                    // For a reversed slice, index k reads original travel outputSize-1-k. With
                    // counts 10, 20, 30 reversed, index 0 reads 30 bytes at offset 30. Forward
                    // slices keep the running offset advanced at the end of each iteration.
                    travelOffset = isReverseSlice ? tempNozzleCounts[outputSize - 1 - index] : travelOffset;

                    // not the most efficient way but at least it works
                    Buffer.BlockCopy(printData, travelOffset, travelDataForCurrentTravel, 0, nozzleCounts[index]); // copy the data of the specific travel
                    // The travel ID is written into the travel's own bytes before they are
                    // duplicated, so both copies carry it.
                    UpdateTravelIdOnBinData(travelDataForCurrentTravel, ++_travelId);							 // set travel ID
                    if ((_isToughLoaded == true) && (_pedestalCompletionSlice != -1))
                    {
                        if ((sliceId == _pedestalCompletionSlice) && (index == 0))
                        {
                            Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Trace,
                                $"In Job Maintenance After Pedestal Completed: IsToughLoaded={_isToughLoaded}, PedestalCompletionSlice={_pedestalCompletionSlice}, FirstTravelPedestalCompletionSlice={_firstTravelPedestalCompletionSlice} ");
                            _firstTravelPedestalCompletionSlice = _travelId;
                        }
                    }
                    // Buffer layout with n travel bytes: the travel, then 24 bytes of 3, then a
                    // second copy of the travel, for 2n + 24 bytes in all. The identifier's four
                    // bytes are then written 8 bytes after the gap, overwriting bytes 8 to 11 of
                    // the second copy.
                    byte[] travelDataForCurrentTravelWithCopy = new byte[2 * nozzleCounts[index] + TravelCopyOffset];		// Allocate bigger buffer for travel to keep travel and travel copy

                    Buffer.BlockCopy(travelDataForCurrentTravel, 0, travelDataForCurrentTravelWithCopy, 0, nozzleCounts[index]);  // Put first travel in travel buffer
                    Buffer.BlockCopy(travelDataForCurrentTravel, 0, travelDataForCurrentTravelWithCopy, (nozzleCounts[index] + TravelCopyOffset), nozzleCounts[index]);  // Put second travel in travel buffer
                    for (int i = nozzleCounts[index]; i < (nozzleCounts[index] + TravelCopyOffset); i++)													// Fill the space between by 0x03
                    {
                        travelDataForCurrentTravelWithCopy[i] = 3;
                    }
                    byte[] travelCopyIdentifier = BitConverter.GetBytes(TravelCopyIdentifier);					// Fill identifier

                    int iDC = nozzleCounts[index] + TravelCopyOffset + TravelCopyIdentifierOffset;

                    for (int i = 0; i < travelCopyIdentifier.Length; i++)
                    {
                        travelDataForCurrentTravelWithCopy[iDC++] = travelCopyIdentifier[i];
                    }

                    // RemainingTravelsInSlice is outputSize - index, so the first travel of a
                    // 6-travel slice stores 6 and the last stores 1.
                    Travel travel = new Travel(_travelId, printHeadPositionMicronsInt,
                        uvPositionMicronsInt, uvIntensityPercentsInt, currentLayerHeight, ZContinuousMoveCommand,
                        dropCounts, sliceId, outputSize - index, travelDataForCurrentTravelWithCopy);

                    if (_travelCrcValidationOn)
                    {
                        // The CRC generator receives the single travel copy without the duplicate
                        // and is used only to log its result.
                        TravelDataCrcGenerator travelDataCrcGenerator = new TravelDataCrcGenerator(travel.Id, travelDataForCurrentTravel, _machineConfiguration.NumberOfChannels, _machineConfiguration.NumberOfNozzles);
                        Logger.Log(LogLevel.Trace, $"{travelDataCrcGenerator}");
                    }


                    lastPrintHeadContinuousPos = printHeadPositionMicronsInt;

                    lock (TravelLock)
                    {
                        _travelsConcurrentQueue.Enqueue(travel);
                        Logger.Log(LogLevel.Trace, $"Processed travel {travel} ");
                    }

                    if (index == outputSize - 1)
                    {
                        // Only the last travel of the slice is registered, so the slice completes
                        // when that travel prints.
                        if (!_sliceEndTravelIds.TryAdd(travel.Id, sliceId))
                        {
                            Logger.Log(LogLevel.Error, $"Duplicated entries found for travel {travel.Id} in _sliceEndTravelIds");
                        }
                    }

                    if (!PendingTravels.TryAdd(_travelId, dropCounts))
                    {
                        Logger.Log(LogLevel.Error, $"Duplicated entries found for travel = {_travelId} in PendingTravels");
                    }

                    travelOffset += nozzleCounts[index];
                }

                lock (_sliceMetadataLock)
                {
                    // Metadata is added after all of the slice's travels are queued.
                    // TravelComplete cannot find this slice's entry before then, and throws if no
                    // earlier entry covers the travel.
                    _sliceMetadata.Add(new SliceMetadata(sliceId, firststSliceTravelId, outputSize));
                }

                // If the main board holds no travels while Running, sending is restarted so the
                // new travels do not wait for another trigger.
                if (TravelsInMainBoard <= 0 && Status == PrintJobStatus.Running)
                {
                    SendTravelsToMainBoard();
                }

                SendLastTravelIdOnLastSlice(sliceId);
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
            finally
            {
                Marshal.FreeHGlobal(ptrSlice);
                Marshal.FreeHGlobal(ptrPrintData);
                Marshal.FreeHGlobal(ptrNozzleCounts);
                Marshal.FreeHGlobal(ptrPrintHeadPositionMicrons);
                Marshal.FreeHGlobal(ptrUvPositionMicrons);
                Marshal.FreeHGlobal(ptrUvIntensityPercents);
                Marshal.FreeHGlobal(ptrDropCounts);
                Logger.Log(LogLevel.Trace, $"Completed freeing slice {sliceId} memory");
            }
        }

        /// <summary>
        /// Completes the routing of an empty or air-pixel slice. A stop slice requests a planned
        /// stop unless an error stop is already pending. The planned stop is checked now when
        /// Running, or deferred until printing starts. The last-slice notice is sent even when the
        /// last slice produced no travels.
        /// </summary>
        private void CompleteEmptySliceTreatment(int sliceId, bool isPlannedStopNeeded)
        {
            if (!_stopIsNeededDueToEmptySliceInTheMiddleOfJob && !_stopIsNeededDueToNotEmptySliceAfterAirPixelSlice)
            {
                if (isPlannedStopNeeded && !_plannedStopIsNeeded)
                {
                    Logger.Log(LogLevel.Trace, $"* Planned Stop is needed after printing of Slice #{sliceId}.");
                    _plannedStopIsNeeded = true;
                }

                if (Status == PrintJobStatus.Running)
                    CheckIfPlannedStopIsNeeded();
                else
                    _checkIfPlannedStopIsNeededWhenPrintingStarted = true;
            }

            SendLastTravelIdOnLastSlice(sliceId);
        }

        /// <summary>
        /// On the last slice, the controller is told the final travel ID, which is the highest ID
        /// created so far.
        /// </summary>
        private void SendLastTravelIdOnLastSlice(int sliceId)
        {
            if (sliceId == TotalSlices - 1)
            {
                // Let controller know last travel ID.
                MotionPlanEnd(_travelId);
            }
        }

        /// <summary>
        /// In flex mode, Z movement is spread over the slice. The first travel and any travel whose
        /// head moved more than 2000 microns from the previous one each take one swath share. The
        /// last travel takes whatever remains and zeroes the balance, so the slice's total Z move
        /// always equals the layer height.
        /// </summary>
        private float GetZMovementForCurrentTravel(int travelIndex, float printHeadCurrentDiff, int sliceId, double swathLayerHeight, float numberOfTravels)
        {
            float currentLayerHeight = 0;
            if (travelIndex == numberOfTravels - 1)
            { // last transient travel must finish zMovement  
                currentLayerHeight = _zAxisFullMoveForCurrentSlice;
                _zAxisFullMoveForCurrentSlice = 0;
                return currentLayerHeight;
            }
            else
            {
                // travelIndex == 0 => is jetting travel  OR  printHeadCurrentDiff > 2000 => transient, BUT we must start the zMove again
                if ((travelIndex == 0) || printHeadCurrentDiff > 2000)
                {
                    currentLayerHeight = (float)swathLayerHeight;
                    _zAxisFullMoveForCurrentSlice -= currentLayerHeight;
                }
                return currentLayerHeight;
            }
        }

        private void ReverseDropCountArray(int[] array, int numberOfTravels)
        {
            // every reverse slice propably will have a transient as the last except if its the last slice. 
            // Then the transient will be at the begining of the slice and should be treated in this case.
            // After that we run this script that inverts chanel counts in array where every 4 items contains the chanel counts for a travel

            int[] tempDropCountArray = new int[array.Length];
            // The array is copied first because it is rewritten in place while travels are read
            // from their mirrored positions.
            array.CopyTo(tempDropCountArray, 0);
            // 0----------3    *NT
            // 4----------7    *NT
            // 8----------11   *NT
            // 12---------15   *NT
            // NT * 3 + NC;     NT = x | NC = y

            for (int index = 0; index < numberOfTravels; index++)
            {
                for (int channelIndex = 0; channelIndex < _headBoardChannelCount; channelIndex++)
                {
                    array[index * _headBoardChannelCount + channelIndex] = tempDropCountArray[(numberOfTravels - 1 - index) * _headBoardChannelCount + channelIndex];
                }
                // [0] = [(4*(4-1-0))+0] = 12 
                // [1] = [(4*(4-1-0))+1] = 13 
                // [2] = [(4*(4-1-0))+2] = 14 
                // [3] = [(4*(4-1-0))+3] = 15 
                // [4] = [(4*(4-1-1))+0] = 8 
                // [5] = [(4*(4-1-1))+1] = 9 
                // [6] = [(4*(4-1-1))+2] = 10 
                // [7] = [(4*(4-1-1))+3] = 11 
                // [8] = [(4*(4-1-2))+0] = 4 
                // [9] = [(4*(4-1-2))+1] = 5 
                // [10] = [(4*(4-1-2))+2] = 6 
                // [11] = [(4*(4-1-2))+3] = 7 
                // [12] = [(4*(4-1-3))+0] = 0 
                // [13] = [(4*(4-1-3))+1] = 1 
                // [14] = [(4*(4-1-3))+2] = 2 
                // [15] = [(4*(4-1-3))+3] = 3 
            }
        }

        /// <summary>
        /// Writes the travel ID in BitConverter's byte order into four bytes starting at IdOffset.
        /// Data shorter than 16 bytes makes the write throw; the exception is logged and the method
        /// returns.
        /// </summary>
        private void UpdateTravelIdOnBinData(byte[] travelData, int travelId)
        {
            Logger.Log(LogLevel.Trace, $"changing TravelID to {travelId} ");

            try
            {
                byte[] travelIdByte = BitConverter.GetBytes(travelId);

                int offset = IdOffset;

                foreach (byte b in travelIdByte)
                {
                    travelData[offset] = b;
                    offset++;
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Exception reading file changing TravelID to {travelId}");
                Logger.Log(e);
                return;
            }

            Logger.Log(LogLevel.Trace, $"Completed changing TravelID to {travelId}");
        }

        #endregion

        #region Slice Request
        /// <summary>
        /// Called by derived classes when a requested slice arrives. Receiving slice TotalSlices -
        /// 1 stops further requests. The flag is reassigned from each added slice's number, and the
        /// travel task is woken to convert the slice.
        /// </summary>
        protected void AddSliceToQueue(Slice slice)
        {
            _slicesConcurrentQueue.Enqueue(slice);
            _allSlicesEnqueued = slice.SliceNum >= TotalSlices - 1;
            Logger.Log(LogLevel.Trace, $"Added slice {slice.SliceNum}");
            _wakeUpTravelThread.Set();
        }
        #endregion

        #region Travel Maintenance
        /// <summary>
        /// The task is created unstarted; StartQueueTasks starts it. A faulted run is only logged
        /// by the continuation.
        /// </summary>
        private Task CreateTravelQueueTask()
        {
            Logger.Log(LogLevel.Trace, $"Travel Queue task created, waits to be started from PrepareTravels() - InitialSliceQueueSize: {InitialSliceQueueSize.ToString()}, _minTravelQueueSize: {_minTravelQueueSize.ToString()}, MaxEmptySlicesDataListSize = {MaxEmptySlicesDataListSize}");

            var task = new Task(() =>
            {
                KeepTravelQueueFull();
            });

            task.ContinueWith((t) =>
            {
                Logger.Log("Exception in TravelQueueTask");
                Logger.Log(t.Exception);
            }, TaskContinuationOptions.OnlyOnFaulted);

            return task;
        }

        /// <summary>
        /// The token source is copied to a local. After Dispose nulls the field, this loop keeps
        /// testing the disposed source, and a null field at start means the loop never runs. The
        /// inner loop fills travels while the job is not paused, stopped or complete. The outer
        /// loop re-checks those conditions until cancellation is requested, then wakes the slice
        /// task so it can exit too.
        /// </summary>
        private void KeepTravelQueueFull()
        {
            CancellationTokenSource cancellationTokenSource = _cancellationTokenSource;

            if (cancellationTokenSource == null)
            {
                Logger.Log(LogLevel.Error, $"Attempt to start a task with a cancelled token. not starting the task");
                return;
            }

            Logger.Log(LogLevel.Trace, "Travel Queue task started");

            while (!cancellationTokenSource.IsCancellationRequested)
            {
                while (Status != PrintJobStatus.Paused && !cancellationTokenSource.IsCancellationRequested && !_stopIsNeededDueToEmptySliceInTheMiddleOfJob && !_stopIsNeededDueToNotEmptySliceAfterAirPixelSlice && !_plannedStopIsNeeded && !IsJobComplete)
                {
                    FillTravelQueue();
                }
            }

            Logger.Log(LogLevel.Trace, $"Travel Queue task now terminates and signaling slice task to exit");

            //Ensure the slice task terminates as well
            _wakeUpSliceThread.Set();
        }

        /// <summary>
        /// A slice is converted only when the travel queue is at or below 48 travels, at most 10
        /// empty slices are waiting, and a slice is queued. The slice task is woken before
        /// conversion so it can request a replacement in parallel. When nothing can be done, this
        /// thread sleeps until a slice is added, a slice completes, or the job is cancelled or
        /// resumed.
        /// </summary>
        private void FillTravelQueue()
        {
            int emptySlicesDataListSize = GetEmptySlicesDataListSize();

            if (_travelsConcurrentQueue.Count <= _minTravelQueueSize && emptySlicesDataListSize <= MaxEmptySlicesDataListSize && _slicesConcurrentQueue.Any())
            {
                if (!_slicesConcurrentQueue.TryDequeue(out Slice slice))
                {
                    throw new InvalidOperationException();
                }

                Logger.Log(LogLevel.Trace, $"Removed slice {slice.SliceNum} from slice queue (Queues: Slices: {_slicesConcurrentQueue.Count}, Travels: {_travelsConcurrentQueue.Count}, EmptySlices: {emptySlicesDataListSize})");

                Logger.Log(LogLevel.Trace, $"Waking up SliceRequest - _wakeUpSliceThread");
                _wakeUpSliceThread.Set();

                ProcessSlice(slice);
            }
            else
            {
                Logger.Log(LogLevel.Trace, "FillTravelQueue going to sleep on _wakeUpTravelThread");
                _wakeUpTravelThread.WaitOne();
                Logger.Log(LogLevel.Trace, "FillTravelQueue woke up");
            }
        }

        private int GetEmptySlicesDataListSize()
        {
            lock (_emptySlicesDataListLock)
            {
                return _emptySlicesDataList.Count;
            }
        }

        #endregion

        #region Slice Maintenance

        /// <summary>
        /// Created unstarted like the travel task; StartQueueTasks starts it, and faults are only
        /// logged.
        /// </summary>
        private Task CreateSliceQueueTask()
        {
            Logger.Log(LogLevel.Trace, "Slice Queue task created, waits to be started from PrepareTravels() - InitialSliceQueueSize: " + InitialSliceQueueSize.ToString() + ", _minTravelQueueSize: " + _minTravelQueueSize.ToString());
            var task = new Task(() =>
            {
                KeepSliceQueueFull();
            });

            task.ContinueWith((t) =>
            {
                Logger.Log("Exception in SliceQueueTask");
                Logger.Log(t.Exception);
            }, TaskContinuationOptions.OnlyOnFaulted);

            return task;
        }

        /// <summary>
        /// Requests slices until five are queued, all slices are requested, or the job pauses,
        /// stops or completes. A new request is made only after the previous wait on
        /// _sliceAddedToQueueEvent was signaled; a 500 ms timeout just loops back to wait again.
        /// Between rounds the task sleeps on _wakeUpSliceThread, which FillTravelQueue sets after
        /// each dequeue.
        /// </summary>
        private void KeepSliceQueueFull()
        {
            CancellationTokenSource cancellationTokenSource = _cancellationTokenSource;
            if (cancellationTokenSource == null)
            {
                Logger.Log(LogLevel.Error, $"Attempt to start a task with a cancelled token. not starting the task");
                return;
            }

            Logger.Log(LogLevel.Trace, "Slice Queue task started");

            while (!cancellationTokenSource.IsCancellationRequested)
            {
                SliceRequestStatus status = SliceRequestStatus.None;

                bool signaled = true;
                while (!_allSlicesEnqueued && _slicesConcurrentQueue.Count < InitialSliceQueueSize
                                           && Status != PrintJobStatus.Paused
                                           && !cancellationTokenSource.IsCancellationRequested
                                           && !_stopIsNeededDueToEmptySliceInTheMiddleOfJob
                                           && !_stopIsNeededDueToNotEmptySliceAfterAirPixelSlice
                                           && !_plannedStopIsNeeded
                                           && !IsJobComplete)
                {
                    lock (RequestSliceLock)
                    {
                        if (((!_allSlicesEnqueued && _slicesConcurrentQueue.Count < InitialSliceQueueSize) && signaled))
                        {

                            Logger.Log(LogLevel.Trace, $"Requesting slice");
                            status = RequestSlice();
                        }
                    }

                    if (status == SliceRequestStatus.Failure)
                    {
                        // A failed request raises the slice timeout error and cancels the shared
                        // token, ending both tasks. The travel thread is woken so it notices the
                        // cancellation.
                        Logger.Log(LogLevel.Trace, $"RequestSlice returned Failure status!!!, raising " + CycloneErrorsAlerts.SliceTimeoutError.Description + " error");
                        ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.SliceTimeoutError.Code));
                        _cancellationTokenSource.Cancel();

                        // Wake up the Travel Thread - thread were terminated otherwise and might wait in the Paused state
                        // And the app will not return to the Idle state, later the subsequent job also will be in a Paused state.
                        _wakeUpTravelThread.Set();

                        break;
                    }

                    signaled = _sliceAddedToQueueEvent.WaitOne(500);
                }

                if (!cancellationTokenSource.IsCancellationRequested && status != SliceRequestStatus.Failure && !IsJobComplete)
                {
                    Logger.Log(LogLevel.Trace, $"Slice Queue going to sleep on _wakeUpSliceThread (Queues: Slices: {_slicesConcurrentQueue.Count}, Travels: {_travelsConcurrentQueue.Count})");
                    _wakeUpSliceThread.WaitOne();
                    Logger.Log(LogLevel.Trace, $"Slice Queue woke up (Queues: Slices: {_slicesConcurrentQueue.Count}, Travels: {_travelsConcurrentQueue.Count})");
                }
            }

            Logger.Log(LogLevel.Trace, "Slice Queue task now terminates");
        }

        protected abstract int CalculateSwathCount(int travelsInCurrentSlice);

        protected abstract SliceRequestStatus RequestSlice();

        #endregion

        #region Communication with print controller

        /// <summary>
        /// Runs on a pool thread, and a second call while a sender is active returns immediately.
        /// Travels are sent in ID order while the job is Running. The loop stops on a wait timeout,
        /// a status change, or a rejected travel. The next PrinterReady resumes after the last
        /// printed travel.
        /// </summary>
        private void SendTravelsToPrintController()
        {
            Task.Run(() =>
            {
                lock (_printControllerLock)
                {
                    if (_sendingFilesToPrintController)
                        return;
                    _sendingFilesToPrintController = true;
                }


                while (Status == PrintJobStatus.Running)
                {
                    int travelId = _lastTravelIdSentToPrintController + 1;
                    Travel travel = WaitForTravel(travelId);
                    if (travel == null)
                    {
                        if (Status == PrintJobStatus.Running)
                        {
                            Logger.Log(LogLevel.Error, $"Timeout waiting for travel {travelId} to be added to travel queue");
                        }
                        else if (Status == PrintJobStatus.Complete)
                        {
                            Logger.Log(LogLevel.Trace, $"Print job complete, done writing travels to head board.");
                        }
                        else
                        {
                            Logger.Log(LogLevel.Warning, $"Travel {travelId} not added to travel queue, Status == {Status}");
                        }
                        break;
                    }



                    Logger.Log(LogLevel.Trace, $"Writing travel {travel.Id} to head board, {travel.Data.Length} bytes");

                    if (PrintController.AddTravel(travel.Id, travel.Data, travel.ZAxisMoveMicrons))
                    {
                        _lastTravelIdSentToPrintController = travel.Id;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Trace, $"Did not write travel {travel.Id} to head board");
                        break;
                    }
                }

                Logger.Log(LogLevel.Trace, $"Stopping writes of travels to head board. Status={Status}");

                lock (_printControllerLock)
                {
                    _sendingFilesToPrintController = false;
                }

            }).ContinueWith((t) =>
            {
                Logger.Log("Exception in SendTravelsToPrintController task");
                Logger.Log(t.Exception);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Returns at once if the travel is queued. Otherwise it polls every 100 ms for up to
        /// TRAVEL_CREATION_TIMEOUT_SECONDS. It accepts the first queued travel with an ID at or
        /// above the requested one, so missing IDs are skipped with a warning. Returns null on
        /// timeout or when the job stops running.
        /// </summary>
        private Travel WaitForTravel(int nextTravelId)
        {
            Travel nextTravel;
            lock (TravelLock)
            {
                nextTravel = _travelsConcurrentQueue.FirstOrDefault(t => t.Id == nextTravelId);
                if (nextTravel != null)
                {
                    return nextTravel;
                }
            }

            Logger.Log(LogLevel.Trace, $"Travel {nextTravelId} not yet in queue, waiting...");
            TimeSpan waitTime = TimeSpan.FromSeconds(ParameterManager.GetIntegerValue(ParameterIDs.TRAVEL_CREATION_TIMEOUT_SECONDS));
            DateTime giveUpTime = DateTime.Now + waitTime;
            while (Status == PrintJobStatus.Running)
            {
                Task.Delay(100).Wait();
                lock (TravelLock)
                {
                    nextTravel = _travelsConcurrentQueue.FirstOrDefault(t => t.Id >= nextTravelId);
                }

                if (nextTravel != null)
                {
                    if (nextTravel.Id != nextTravelId)
                        Logger.Log(LogLevel.Warning, $"Found travel {nextTravel.Id} in queue while waiting for {nextTravelId}");
                    else
                        Logger.Log(LogLevel.Trace, $"Travel {nextTravelId} added to queue, no longer waiting");
                    return nextTravel;
                }
                else if (DateTime.Now >= giveUpTime)
                {
                    break;
                }
            }

            return null;
        }

        public override void UpdateMaterialToHeadMap(int numMaterials, int[] materialToHeadMap)
        {
            lock (_slice2TravelsWrapper)
            {
                _slice2TravelsWrapper.UpdateHeadToMaterialMap(numMaterials, materialToHeadMap);
            }
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Cancels and disposes the token source and nulls the field, so the tasks' local copies
        /// see the cancellation and new starts bail out. Both events are set so blocked tasks exit.
        /// The remaining travels and slices are then drained with each one logged.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();

                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;

                    //Ensure both wait threads exit.
                    _wakeUpSliceThread.Set();
                    _wakeUpTravelThread.Set();

                    _sliceQueueTask = null;
                    _travelQueueTask = null;
                }

                if (_travelsConcurrentQueue.Any())
                {
                    while (_travelsConcurrentQueue.TryDequeue(out Travel travel))
                    {
                        Logger.Log(LogLevel.Trace, $"Dequeued travel: {travel}");
                    }
                }

                if (_slicesConcurrentQueue.Any())
                {
                    while (_slicesConcurrentQueue.TryDequeue(out Slice slice))
                    {
                        Logger.Log(LogLevel.Trace, $"Dequeued slice: {slice}");
                    }
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps each native Slice2Travels return code to its matching error and raises it. An
        /// unrecognized code raises the default conversion error.
        /// </summary>
        private void RaiseSliceToTravelError(SLICE_TO_TRAVEL_RC sliceToTravelRcState)
        {
            switch (sliceToTravelRcState)
            {
                case SLICE_TO_TRAVEL_RC.RC_INIT_NOT_PERFORMED:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_INIT_NOT_PERFORMED.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelInitNotPerformedError.Code));
                    break;
                case SLICE_TO_TRAVEL_RC.RC_INIT_JOB_NOT_PERFORMED:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_INIT_JOB_NOT_PERFORMED.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelInitJobNotPerformedError.Code));
                    break;
                case SLICE_TO_TRAVEL_RC.RC_MEM_ALLOC_ERROR:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_MEM_ALLOC_ERROR.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelMemoryAllocationError.Code));
                    break;
                case SLICE_TO_TRAVEL_RC.RC_BOUNDING_R_INVALID:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_BOUNDING_R_INVALID.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelBoundingRadiusInvalidError.Code));
                    break;
                case SLICE_TO_TRAVEL_RC.RC_TRAVEL_POSITIONS_INVALID:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_TRAVEL_POSITIONS_INVALID.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelTravelPositionsInvalidError.Code));
                    break;
                case SLICE_TO_TRAVEL_RC.RC_OPTIMAL_TRAVEL_NOZZLE_FAIL:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_OPTIMAL_TRAVEL_NOZZLE_FAIL.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelOptimalTravelNozzleFailError.Code));
                    break;
                case SLICE_TO_TRAVEL_RC.RC_DATA_OUT_OF_BOUNDS:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_DATA_OUT_OF_BOUNDS.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelDataOutOfBoundsError.Code));
                    break;
                case SLICE_TO_TRAVEL_RC.RC_INVALID_DATA:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_INVALID_DATA.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelInvalidDataError.Code));
                    break;
                case SLICE_TO_TRAVEL_RC.RC_DATA_IN_DEAD_ZONE:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_DATA_IN_DEAD_ZONE.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelDataInDeadZoneError.Code));
                    break;
                case SLICE_TO_TRAVEL_RC.RC_INVALID_PARAMETERS:
                    Logger.Log(LogLevel.Trace, $"Raise Error - RC_INVALID_PARAMETERS.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelInvalidParametersError.Code));
                    break;
                default:
                    Logger.Log(LogLevel.Trace, $"Raise Error - Default.");
                    ErrorHandler.OnError(this,
                        new ErrorEventArgs(CycloneErrorsAlerts.SliceToTravelDefaultError.Code));
                    break;
            }
        }

        public override bool IsNearJobEnd()
        {
            // With 200 slices and current slice 191, the difference is 9, which is below 10, so
            // the job counts as near its end.
            bool isNearJobEnd = ((TotalSlices - _currentSliceId) < NumOfSlicesJobEnDThreshold);
            Logger.Log(LogLevel.Trace, $"TotalSlices = {TotalSlices}, CurrentSliceId = {_currentSliceId} , isNearJobEnd = {isNearJobEnd} ");
            return isNearJobEnd;
        }

        /// <summary>
        /// Each task starts only from the Created state. Later PrepareTravels calls log instead of
        /// starting again, and a finished task is never restarted for this instance.
        /// </summary>
        private void StartQueueTasks()
        {
            Task sliceQueueTask = _sliceQueueTask;
            Task travelQueueTask = _travelQueueTask;

            if (sliceQueueTask == null || travelQueueTask == null)
            {
                Logger.Log(LogLevel.Error, $"Unknown error: Trying to start null tasks");
                return;
            }

            if (sliceQueueTask.Status == TaskStatus.Created)
            {
                sliceQueueTask.Start();
            }
            else
            {
                Logger.Log(LogLevel.Trace, "Slice queue task has already started");
            }

            if (travelQueueTask.Status == TaskStatus.Created)
            {
                travelQueueTask.Start();
            }
            else
            {
                Logger.Log(LogLevel.Trace, $"Travel queue task has already started");
            }
        }

        /// <summary>
        /// Called when a planned stop is due. The base implementation does nothing, so derived
        /// classes provide the actual stop.
        /// </summary>
        public virtual void StopPrintCommand()
        {
        }

        #endregion

        public override bool AnyTravelsInQueue => _travelsConcurrentQueue.Any();
    }
}
