/*
 * Connects the printer controller to the Studio API. It registers itself as the API's printer
 * interface and answers the API's queries from the parameter, material and license managers. It
 * also takes job and slice commands from the API. AddJobCommand checks an incoming job against the
 * current print mode, the materials and the restart state, then raises PrintJobSubmitted.
 * PutNewSliceCommand copies each slice into a concurrent queue and signals SliceArrivedEvent; the
 * consumer drains that queue through GetArrivedSlice. Printer progress comes back through
 * TravelComplete, SetPlatterPosition and SetLastSliceId into fields the API reads, while
 * StopPrintJob and PrintJobComplete report the end of a job. Initialize must succeed before the
 * API calls in, and SetStateReporter and SetCommandHandler must be called before the callbacks
 * that need them.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using StudioApi;
using ICommandHandler = Common.Services.Interfaces.ICommandHandler;
using PrintModeData = Common.Services.Models.PrintModeData;
using Jaldetia.Common.Utilities.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Business.Interfaces.Configuration;
using Common.UniLogger.Logging;
namespace Common.Business.Wrappers
{
    /// <summary>
    /// Most API callbacks wrap their body in a try/catch that logs the exception and returns a
    /// neutral value (0, -1, false or null), so an exception does not travel back into the API. The
    /// exceptions to this are the null guards for the state reporter and command handler, which
    /// some methods place before the try.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class StudioApiWrapper : PrinterInterface, IStudioApiWrapper, IInitializable
    {
        #region Private Constants

        // We will wait this amount of time for Studio to receive end of stack event. 
        // This wait is needed so Studio won't raise unrequested USB events.
        private const int ModelEndedTimeoutMs = 10 * 1000;
        /// <summary>
        /// Used by GetNumTravelsPerSwath when the current print mode cannot be found or reports a
        /// negative travels-per-swath value.
        /// </summary>
        private const int DefaultTravelsPerSwath = 4;
        /// <summary>
        /// Used by GetMaxSwathCount when the NumSwaths parameter is zero or negative.
        /// </summary>
        private const int DefaultNumSwaths = 3;
        /// <summary>
        /// Sentinel that PrintHeadAngle starts at. GetPrintHeadAngle logs a warning whenever the
        /// property still equals this value, so a real angle of exactly 1.0 rad would also trigger
        /// the warning.
        /// </summary>
        private const float UninitializedPrintHeadAngle = 1.0f;
        /// <summary>
        /// Bounds the retry loop in StopPrintJob. Only calls that throw count against this limit.
        /// </summary>
        private const int MaxNumRetries = 20; // how many retries we do if studio didn't respond to our command
        private const string NO_HASP_MSG = "The package name is null (probably the Hasp is disconnected or invalid).";
        // Result the API returns when initialized before the printer interface is registered
        private const ERROR_CODE ExpectedInitResultBeforeRegistering = (ERROR_CODE)2;
        private readonly IPrinter _printer;
        private readonly IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private readonly IMaterialManager _materialManager;
        private readonly IParameterManager _parameterManager;
        private readonly IConfigurationZipper _configurationZipper;
        /// <summary>
        /// Copied verbatim into the API's buffer by GetPrinterControllerVersion.
        /// </summary>
        private readonly string _swVersion;
        #endregion Private Constants

        #region Private Fields

        /// <summary>
        /// Assigned only through SetStateReporter. GetPrinterState throws if the API queries state
        /// before this field is assigned.
        /// </summary>
        private IReportState _stateReporter;
        /// <summary>
        /// Assigned only through SetCommandHandler. It serves pause, continue, cancel, waste and
        /// door queries, and each of those throws InvalidOperationException while it is null.
        /// </summary>
        private ICommandHandler _commandHandler;

        /// <summary>
        /// Baseline that SetPlatterPosition records when its flag is set. Every later platter
        /// position is measured against it.
        /// </summary>
        private float _initialPlatterPositionMicrons = 0;

        /// <summary>
        /// Initial position minus the current platter position, in microns. GetCurrentModelHeight
        /// returns this value as is.
        /// </summary>
        private float _modelHeightMicrons = 0;

        // These are used to tell Studio how many travels were completed in the current slice by the printer state machine.
        private int _travelsCompletedThisSlice = 0;

        /// <summary>
        /// Total travels of the current slice, as passed to TravelComplete.
        /// GetTotalNumberOfSwathsForCurrentLayer turns it into a swath count.
        /// </summary>
        private int _travelsInCurrentSlice = 0;

        /// <summary>
        /// The total number of slices for the print job.
        /// </summary>
        private int _currentJobTotalSliceCount = 0;

        /// <summary>
        /// The last printed slice of the job.
        /// </summary>
        private int _currentJobPrintedSliceCount = 0;

        /// <summary>
        /// Lazily built, shared cache for GetConfigFile and GetConfigFileSize. Once a non-null
        /// archive is stored it is reused, so later parameter changes are not reflected in it; a
        /// null result from the zipper is retried on the next call.
        /// </summary>
        private byte[] _zippedConfiguration;

        /// <summary>
        /// Raised by AddJobCommand and lowered only after a successful Cancel in StopPrintCommand.
        /// </summary>
        private bool _printingStudioJob = false; // True if StudioApiWrapper is currently printing a Studio job

        // Name of the job to restart
        private string _studioRestartJobName;

        // True if process that failed to report to Studio StopPrintJob because it is
        // restarting the job takes responsibility of issuing the StopPrintJob
        private bool _restartStudioJob;

        /// <summary>
        /// Filled by PutNewSliceCommand and drained by GetArrivedSlice and ClearPrintJobData. A
        /// ConcurrentQueue lets the producer and the consumer work on it without an explicit lock.
        /// </summary>
        private ConcurrentQueue<Slice> _sliceQueue;

        /// <summary>
        /// Only MachineModel is read from it, as the prefix of the serial number that
        /// GetHaspSerialNum reports.
        /// </summary>
        private readonly IMachineConfiguration _machineConfiguration;

        #endregion Private Fields

        #region Properties

        /// <summary>
        /// Set once for every slice enqueued. As an AutoResetEvent, several Set calls made before a
        /// wait release only one waiter, so the consumer has to use the queue contents, not the
        /// number of signals, to know how many slices are waiting.
        /// </summary>
        public AutoResetEvent SliceArrivedEvent { get; private set; }

        /// <summary>
        /// True only after every step of Initialize has returned the expected code. Uninitialize
        /// lowers the flag but makes no API call.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Written by the print state machine and returned unchanged to the API by
        /// GetPrintHeadAngle, in radians.
        /// </summary>
        public virtual float PrintHeadAngle { get; set; }
        #endregion Properties

        #region Public Events

        /// <summary>
        /// Raised by AddJobCommand only after every check on the job has passed and the slice queue
        /// has been cleared.
        /// </summary>
        public event EventHandler<PrintJobEventArgs> PrintJobSubmitted;

        #endregion Public Events

        #region Constructors

        /// <summary>
        /// machineConfiguration is not null-checked, unlike the other dependencies. A null value
        /// would surface only later, when GetHaspSerialNum reads MachineModel.
        /// </summary>
        public StudioApiWrapper(IPrinter printer, IMaterialsLicenseApiWrapper materialsLicenseApi,
            IMaterialManager materialManager, IParameterManager parameterManager, IConfigurationZipper configurationZipper, string swVersion, IMachineConfiguration machineConfiguration)
        {
            if (printer == null)
                throw new ArgumentNullException(nameof(printer));
            if (materialsLicenseApi == null)
                throw new ArgumentNullException(nameof(materialsLicenseApi));
            if (materialManager == null)
                throw new ArgumentNullException(nameof(materialManager));
            if (parameterManager == null)
                throw new ArgumentNullException(nameof(parameterManager));
            if (configurationZipper == null)
                throw new ArgumentNullException(nameof(configurationZipper));
            // Whitespace-only or empty version strings are rejected here too, although they are
            // not null, because the version is later reported to the API verbatim.
            if (String.IsNullOrWhiteSpace(swVersion))
                throw new ArgumentNullException(nameof(swVersion));

            _printer = printer;
            _materialsLicenseApi = materialsLicenseApi;
            _materialManager = materialManager;
            _parameterManager = parameterManager;
            _configurationZipper = configurationZipper;
            _swVersion = swVersion;
            _machineConfiguration = machineConfiguration;
            // Starts the angle at the sentinel so that GetPrintHeadAngle can tell when it has not
            // yet been set.
            PrintHeadAngle = UninitializedPrintHeadAngle;

            _sliceQueue = new ConcurrentQueue<Slice>();

            // Created unsignaled so that a consumer waiting before the first slice arrives blocks
            // until PutNewSliceCommand sets it.
            SliceArrivedEvent = new AutoResetEvent(false);
        }

        #endregion Constructors

        #region Public Methods - Studio API implementation

        /// <summary>
        /// Must be called before the API queries GetPrinterState.
        /// </summary>
        public void SetStateReporter(IReportState stateReporter)
        {
            if (stateReporter == null)
                throw new ArgumentNullException(nameof(stateReporter));
            _stateReporter = stateReporter;
        }

        /// <summary>
        /// Must be called before pause, resume, stop, waste or door queries arrive from the API.
        /// </summary>
        public void SetCommandHandler(ICommandHandler commandHandler)
        {
            if (commandHandler == null)
                throw new ArgumentNullException(nameof(commandHandler));
            _commandHandler = commandHandler;
        }

        /// <summary>
        /// Get the next message sent from Studio.
        /// </summary>
        /// <returns>false if there are no messages</returns>
        /// <returns>true if a new message was returned</returns>
        public bool GetNewSlice()
        {
            // Any result other than NO_ERROR, including an empty message queue on the API side,
            // gives false.
            ERROR_CODE res = StudioApi.ExposedCalls.Instance.GetNewSlice();
            return res == ERROR_CODE.NO_ERROR;
        }

        // Reports to Studio end of print job.
        // DO NOT THROW EXCEPTIONS IN THIS METHODS.
        public void PrintJobComplete()
        {
            // report end of print job
            Task.Run((() =>
            {
                // Runs on a pool thread so the caller is not held up by the API call. Because
                // nobody awaits it, a failure here can only be logged.
                ERROR_CODE res = ExposedCalls.Instance.ReportEndOfPrintJob();

                if (res != ERROR_CODE.NO_ERROR)
                {
                    Logger.Log(LogLevel.Error, $"StudioApiWrapper.ReportEndOfPrintJob failed! Return code = {res}");
                }
            }));
            // Runs right away, without waiting for the report above. It clears the restart name
            // and flag so that AddJobCommand accepts new jobs again.
            EndRestartStudioJob();
        }

        // Sends notification to Studio that we block printing of a 3 mf file.
        // DO NOT THROW EXCEPTIONS IN THIS METHODS.
        public void RejectNewPrintJob(StudioError reason)
        {
            // Goes through StopPrintJob with slice 0. As a side effect this resets the last
            // printed slice to 0 and clears _restartStudioJob.
            StopPrintJob(0, reason);
        }

        public void SetPlatterPosition(float platterPositionMicrons,
            bool initalPlatterPosition = false)
        {
            // When the flag is set, the baseline is taken first, so the height computed below is 0
            // for that call.
            if (initalPlatterPosition)
                _initialPlatterPositionMicrons = platterPositionMicrons;
            Logger.Log(LogLevel.Trace,
                $"platterPositionMicrons = {platterPositionMicrons} ; _initialPlatterPositionMicrons = {_initialPlatterPositionMicrons}");
            // Example: baseline 50000, current 48000 gives a model height of 2000 microns, since
            // the platter moves down as the model grows.
            _modelHeightMicrons = _initialPlatterPositionMicrons - platterPositionMicrons;
        }

        /// <summary>
        /// Records progress from the printer state machine. The two travel counts feed the swath
        /// queries, and currentSliceId becomes the value that GetLastPrintedSliceNum reports.
        /// </summary>
        public void TravelComplete(int travelsCompletedThisSlice, int travelsInCurrentSlice, int currentSliceId)
        {
            _travelsCompletedThisSlice = travelsCompletedThisSlice;
            _travelsInCurrentSlice = travelsInCurrentSlice;
            _currentJobPrintedSliceCount = currentSliceId;
            Logger.Log(LogLevel.Info, $"TravelComplete: SetLastPrintedSliceNum = {_currentJobPrintedSliceCount}, " +
                        $"_travelsCompletedThisSlice = {_travelsCompletedThisSlice}");
        }
        #endregion Public Methods - Studio API implementation

        #region Public methods - Studio API Callbacks

        /// <summary>
        /// Called when Studio wants to send a new message to execute.<br/>
        /// A new message will have a Message ID and a byte array containing the message parameters, if applicable.
        /// </summary>
        /// <param name="totalNumberOfSlices">Defined in ExposedCallBacks.h<br/>
        /// Indicates the <b>total</b> number of <u>digital slices</u> in the model.<br>An Earth model need <i>not</i> include all digital slices, but MUST include all physical slices.</param>
        /// <param name="totalHeightInMm">Indicates the model's <b>total</b> height, as calculated from the models and supports being printed, as well as the slice resolution</br></param>
        /// <param name="printMode">Indicates what mode (LD\PM\HQ etc.) this model is printed in.</param>
        /// <param name="shift600Dpi"> Indicates whether the model needs to be shifted in the first layer for a 600 DPI row shift</param>
        /// <param name="isResumedJob">Indicates whether the printer should try to start the current job from the next slice. It still sends the information to start from slice 0,
        /// but the printer should then request from Studio to resume printing from the correct slice corresponding to the platter position.</param>
        /// <param name="jobName">The Job's name</param>
        /// <param name="jobId">The Job's ID</param>
        /// <param name="boundingR">The maximum radius of the models</param>
        /// <param name="takenDeadZoneAngle">The dead zone angle occupied by the models and supports</param>
        /// <param name="innermostR">The smallest radius a model OR support can occupy</param>
        /// <param name="modelNames">A list of all the models to be printed. We use the model names to tell the information on the material, package and mode of the printer.</param>
        public override unsafe void AddJobCommand(int totalNumberOfSlices, float totalHeightInMm, string printMode, bool shift600Dpi, bool isResumedJob, sbyte* jobName, int jobId, float boundingR, float takenDeadZoneAngle, float innermostR, string[] modelNames)
        {
            try
            {
                // The first check. A generic dongle also flushes any queued slices before
                // returning.
                if (_materialManager.IsDongleGeneric())
                {
                    RejectNewPrintJob(StudioError.HaspLicenseNotValidErrorId);
                    ClearPrintJobData();
                    Logger.Log(LogLevel.Info, "The inserted dongle is generic, cannot print.");
                    return;
                }
                // An empty print mode list is reported to the API as a license error.
                var modes = _parameterManager.GetPrintModes();
                if (!modes.Any())
                {
                    Logger.Log(LogLevel.Error, "No configured print modes. Exiting.");
                    RejectNewPrintJob(StudioError.HaspLicenseNotValidErrorId);
                    return;
                }
                // True only while the re-sent failed job is being accepted below. Any other job
                // that arrives during that time is turned away here.
                if (_restartStudioJob)
                {
                    RejectNewPrintJob(StudioError.CantPrintFromThisStateErrorId);
                    Logger.Log(LogLevel.Info, "Already restarting a print job. Print job request rejected.");
                    return;
                }
                // Reads bytes up to the first zero byte. A null pointer gives an empty string,
                // which the next check rejects.
                string jobNameStr = new string(jobName);

                if (string.IsNullOrEmpty(jobNameStr))
                {
                    Logger.Log(LogLevel.Info, $"Null or empty job name received from StudioAPI. Job will not be processed");
                    RejectNewPrintJob(StudioError.ParamIllegalValueErrorId);
                    return;
                }

                // Reject any new file except for attempt to re-send recently failed file
                if (!string.IsNullOrEmpty(_studioRestartJobName))
                {
                    // Only the failed job, sent again, passes on. It then reaches the line
                    // below, which sets _restartStudioJob.
                    if (_studioRestartJobName != jobNameStr)
                    {
                        // The gate is lifted only by EndRestartStudioJob or
                        // SetStudioRestartJobName, which empty _studioRestartJobName.
                        Logger.Log(LogLevel.Info, "Waiting to restart failed Studio job " + _studioRestartJobName);
                        Logger.Log(LogLevel.Info, $"Received job {jobNameStr} from StudioAPI with resume flag {isResumedJob}. Job will not be processed");
                        RejectNewPrintJob(StudioError.CantPrintFromThisStateErrorId);
                        return;
                    }
                    // Set restarting job mode to allow this job, block all other studio jobs 
                    _restartStudioJob = true;
                    Logger.Log(LogLevel.Info, "Restarting failed Studio job " + _studioRestartJobName);
                }

                // The total is reported from GetCurrentJobTotalSlicesNum until this field is set
                // again.
                _currentJobTotalSliceCount = totalNumberOfSlices;
                Logger.Log(LogLevel.Info, $"AddJobCommand: SetLastPrintedSliceNum = {_currentJobPrintedSliceCount}");
                // Set ahead of the checks below, and none of them lowers it again. From here on
                // StopPrintCommand acts on stop requests.
                _printingStudioJob = true;
                _modelEnded.Reset(); // reset event so we can wait for next EndModelCommand

                Logger.Log(LogLevel.Info, $"Received new job command: " +
                            $"InnermostR={innermostR} BoundingR={boundingR} TakenDeadZoneAngle={takenDeadZoneAngle}");

                // A derived mode is compared through its parent. For example, if the working mode
                // "X_Fine" has the parent "X", the job must carry "X", and printMode is then
                // replaced by "X_Fine" for the metadata.
                IPrintModeData currentPM = _parameterManager.GetPrintMode(_materialManager.CurrentWorkingMode.ToString());
                string currentParentMode = String.IsNullOrEmpty(currentPM.ParentPrintMode) ? currentPM.Name : currentPM.ParentPrintMode;
                if (!printMode.Equals(currentParentMode))
                {
                    Logger.Log(LogLevel.Error,
                                $"Job submitted with printMode '{printMode}', while printer is set up for '{_materialManager.CurrentWorkingMode}'");
                    RejectNewPrintJob(StudioError.CantPrintFromThisStateErrorId);
                    return;
                }
                printMode = currentPM.Name;

                // Rejects zero slices before the layer-height division below.
                if (totalNumberOfSlices == 0)
                {
                    Logger.Log(LogLevel.Error,
                                $"Job submitted with totalNumberOfSlices = '{totalNumberOfSlices}'. Job will not be processed.");
                    RejectNewPrintJob(StudioError.CantPrintFromThisStateErrorId);
                    return;
                }

                const double layerHeightFloatingPointTolerance = 0.01; // 10 nanometers, negligible
                // Example: 10 mm over 500 slices gives 10 / 500 * 1000 = 20 microns, which must be
                // within 0.01 of the mode's LayerHeight.
                float newJobLayerHeight = totalHeightInMm / totalNumberOfSlices * 1000; //Convert mm to microns
                if (Math.Abs(newJobLayerHeight - currentPM.LayerHeight) > layerHeightFloatingPointTolerance)
                {
                    Logger.Log(LogLevel.Error,
                                $"Job submitted with layer height {newJobLayerHeight} [microns] which doesn't fit the current print mode layer height '{currentPM.LayerHeight}' [microns]" +
                                $" (with tolerance '{layerHeightFloatingPointTolerance}'). Job will not be processed.");
                    RejectNewPrintJob(StudioError.CantPrintFromThisStateErrorId);
                    return;
                }

                // Every model name must match some channel's expected material. An empty
                // modelNames array passes, because All over no elements is true.
                var allExpectedMaterials = _materialManager.Channels.Select(i => i.ExpectedMaterial).ToArray();
                if (!modelNames.All(modelName => allExpectedMaterials.Contains(modelName)))
                {
                    Logger.Log(LogLevel.Error, $"Not all job's model names were found between printer's expected materials. Job will not be processed.");
                    RejectNewPrintJob(StudioError.CantPrintFromThisStateErrorId);
                    return;
                }

                // Both limits are read fresh for each job, so a parameter change applies to the
                // next job.
                float platterMinR = _parameterManager.GetFloatValue(ParameterIDs.PlatterMinimumRadius); // micrometers
                float platterMaxR = _parameterManager.GetFloatValue(ParameterIDs.PlatterMaximumRadius); // micrometers

                // Do not accept models which are outside allowed platter R range.
                if (innermostR < platterMinR) innermostR = platterMinR + 6;
                // Out-of-range radii are clamped, not rejected. For example, with a minimum of
                // 100000, an innermost radius of 90000 becomes 100006; a bounding radius outside
                // the range becomes the maximum minus 1.
                if (boundingR > platterMaxR || boundingR < platterMinR) boundingR = platterMaxR - 1;

                // jobId is cast to uint, so a negative id wraps to a large unsigned value.
                PrintJobMetadata job = new PrintJobMetadata(totalNumberOfSlices, totalHeightInMm, shift600Dpi, isResumedJob, jobNameStr, (uint)jobId, innermostR, boundingR, takenDeadZoneAngle, modelNames.ToArray(), printMode);

                Logger.Log(LogLevel.Info, $"Received print job: {job}");

                // Drops slices left over from an earlier job before subscribers start consuming
                // for this one.
                ClearPrintJobData();
                // Reset the event before sending the job event, as the consumer may set it during the event handler
                SliceArrivedEvent.Reset();
                PrintJobSubmitted.RaiseEvent(this, new PrintJobEventArgs(job));
            }
            catch (Exception ex)
            {
                // Any exception only logs. The API receives no rejection for that job.
                Logger.Log(LogLevel.Error, "Exception thrown inside AddJobCommand");
                Logger.Log(ex);
            }
        }
        
        /// <summary>
        /// Called when Studio needs us to end a model. This is reporting the end of the stack (3mf file).
        /// </summary>
        public override void EndModelCommand()
        {
            // Only logs. The _modelEnded event is not signalled here.
            try
            {
                Logger.Log(LogLevel.Info, "Received EndModelCommand");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside EndModelCommand");
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Always returns 0, whatever the mode or names passed in.
        /// </summary>
        public override float Get2ndInterlaceNoOfPixels(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            return 0;
        }

        public override int GetActualNumberOfSwathsForCurrentLayer()
        {
            try
            {
                // Example: 6 travels done with 4 travels per swath gives ceil(1.5) = 2 swaths
                // started.
                return (int)Math.Ceiling((double)_travelsCompletedThisSlice / GetNumTravelsPerSwath());
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetActualNumberOfSwathsForCurrentLayer");
                Logger.Log(ex);
                return 0;
            }
        }

        public int GetNumTravelsPerSwath()
        {
            try
            {
                var mode = _parameterManager?.GetPrintMode(_materialManager.CurrentWorkingMode.ToString());
                if (mode == null)
                {
                    Logger.Log(LogLevel.Error, $"printModeData = null for {_materialManager.CurrentWorkingMode}");
                    return DefaultTravelsPerSwath;
                }
                // Only negative values fall back to the default. A zero value is returned as is.
                if (mode.TravelsPerSwath < 0)
                {
                    Logger.Log(LogLevel.Error, $"NumTravelsPerSwath parameter is invalid: {mode.TravelsPerSwath}, using default {DefaultTravelsPerSwath}");
                    return DefaultTravelsPerSwath;
                }
                return mode.TravelsPerSwath;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetNumTravelsPerSwath");
                Logger.Log(ex);
                // An exception returns 0 rather than the default, so callers that divide by the
                // result receive a zero divisor.
                return 0;
            }
        }

        /// <summary>
        /// Left empty, so neither the buffer nor buffSizeUsed is written.
        /// </summary>
        public override unsafe void GetAdditionalHostParams(int maxBuffSize, sbyte* bufferPtr, int* buffSizeUsed)
        {
        }

        public override float GetAirBlastPurgeDuration(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                // The integer parameter is widened to float. The mode and name arguments are not
                // consulted.
                return _parameterManager.GetIntegerValue(ParameterIDs.AirBlastPurgeDuration);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetAirBlastPurgeDuration");
                Logger.Log(ex);
                return 0;
            }
        }

        public override float GetAirPressurePurgeDuration(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                return _parameterManager.GetIntegerValue(ParameterIDs.AirPressurePurgeDuration);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetAirPressurePurgeDuration");
                Logger.Log(ex);
                return 0;
            }
        }

        public override float GetAverageHQLayerHeightIn_um(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                IPrintModeData printModeData;
                // A zero mode byte means the working mode. Any other byte is decoded into a
                // license mode name first.
                if (requestedMode == 0)
                {
                    printModeData = _parameterManager.GetPrintMode(_materialManager.CurrentWorkingMode.ToString());
                }
                else
                {
                    var materialIds = _materialManager.GetExpectedMaterialIds().ToArray();
                    var requestedPrintModeName = PrintModeByteToName((sbyte)requestedMode);
                    var modesOfMaterials = _parameterManager.GetModeMaterials();
                    // Keeps the print modes named after the requested mode, or derived from it,
                    // for which every expected material id has a matching mode-material pairing.
                    var printModes =
                        _parameterManager.GetPrintModes()
                            .Where(x => string.Equals(x.Name, requestedPrintModeName) || string.Equals(x.ParentPrintMode, requestedPrintModeName))
                            .Where(printMode => materialIds.All(materialId => modesOfMaterials.Any(mode => mode.PrintModeData.Name == printMode.Name && mode.MaterialData.MaterialId == materialId))).ToArray();
                    // Prefers the working mode if it survived the filter, otherwise takes the
                    // first candidate. With no candidates the method returns 0.
                    printModeData = printModes.FirstOrDefault(mode => mode.Name.Equals(_materialManager.CurrentWorkingMode.ToString()));
                    if (printModeData == null)
                    {
                        printModeData = printModes.FirstOrDefault();
                    }
                }
                if (printModeData != null)
                {
                    return printModeData.LayerHeight;
                }
                else Logger.Log(LogLevel.Trace, $"Unsupported mode name: {printModeData} (0x{requestedMode:X}) with Expected Material.");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetAverageHQLayerHeightIn_um");
                Logger.Log(ex);
            }
            return 0;
        }

        public override float GetAverageHSLayerHeightIn_um(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            // Shares the HQ lookup, so both queries return the same layer height.
            return GetAverageHQLayerHeightIn_um(requestedMode, rModelNames, rSupportNames);
        }

        public override unsafe int GetConfigFile(void* fileBuffer, int bufferSize, uint* fileByteCounter)
        {
            try
            {
                if (_zippedConfiguration == null)
                {
                    // Built on first use. GetConfigFileSize fills the same cache, so the size and
                    // the content come from the same archive.
                    _zippedConfiguration = ZipConfiguration();
                }

                if (_zippedConfiguration == null)
                {
                    *fileByteCounter = 0;
                    // The API sees -1 with a zero byte count when no archive could be produced.
                    return -1;
                }

                // Copies the archive byte by byte, then writes a zero byte directly after it. The
                // reported count excludes that zero byte.
                sbyte* byteBuffer = (sbyte*)fileBuffer;
                int len = _zippedConfiguration.Length;
                for (var i = 0; i < len; i++)
                {
                    *byteBuffer = (sbyte)_zippedConfiguration[i];
                    byteBuffer++;
                }
                *byteBuffer = 0;
                *fileByteCounter = (uint)len;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetConfigFile");
                Logger.Log(ex);
            }
            // Also reached after a caught exception, so 0 alone does not prove the copy finished.
            return 0;
        }



        public override int GetConfigFileSize()
        {
            try
            {
                if (_zippedConfiguration == null)
                {
                    _zippedConfiguration = ZipConfiguration();
                }
                // Returns 0 when the zipper returned null, so the API sees an empty file rather
                // than an error.
                return _zippedConfiguration?.Length ?? 0;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetConfigFileSize");
                Logger.Log(ex);
                return 0;
            }
        }

        public override int GetCurrentJobTotalSlicesNum()
        {
            // Set by AddJobCommand and cleared by a successful stop in StopPrintCommand.
            return _currentJobTotalSliceCount;
        }

        public override float GetCurrentModelHeight()
        {
            return _modelHeightMicrons;
        }

        public override int GetDoorStatus()
        {
            try
            {
                // Always reports the door as closed.
                return (int)DoorStatus.DoorClosed;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetDoorStatus");
                Logger.Log(ex);
                return (int)DoorStatus.DoorOpen;
            }
        }

        public override float GetExpectedBmpXResolution(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                return _parameterManager.GetFloatValue(ParameterIDs.ExpectedBmpXResl);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetExpectedBmpXResolution");
                Logger.Log(ex);
                return 0;
            }
        }

        public override uint GetExpectedBmpYResolution(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                // The float parameter is truncated to uint, dropping any fractional part.
                return (uint)_parameterManager.GetFloatValue(ParameterIDs.ExpectedBmpYResl);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetExpectedBmpYResolution");
                Logger.Log(ex);
                return 0;
            }
        }

        public override float GetFinalFireAllDuration(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                return _parameterManager.GetIntegerValue(ParameterIDs.FinalFireAllDuration);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetFinalFireAllDuration");
                Logger.Log(ex);
                return 0;
            }
        }

        public override float GetFireAllPurgeDuration(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                return _parameterManager.GetIntegerValue(ParameterIDs.FireAllPurgeDuration);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetFireAllPurgeDuration");
                Logger.Log(ex);
                return 0;
            }
        }

        public override int GetHaspExpirationDate()
        {
            try
            {
                // t is the time elapsed since the Unix epoch in UTC.
                TimeSpan t = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // Example: 100.4 elapsed seconds gives -1 - (int)101.4 = -1 - 101 = -102. The
                // result is negative and grows in size as time passes.
                var time = -1 - (int)(t.TotalSeconds + 1);
                return time;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetHaspExpirationDate");
                Logger.Log(ex);
                return 0;
            }
        }

        public override int GetHeatingTime(byte requestedMode)
        {
            try
            {
                return _parameterManager.GetIntegerValue(ParameterIDs.HeatingTime);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetHeatingTime");
                Logger.Log(ex);
                return 0;
            }
        }

        public override uint GetInterlaceNoOfPixels(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            return 0;
        }

        public override bool GetIsEmptyPassSkippingEnabled(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            return false; // Always want to stay in the interlacing area even when there is an empty pass
        }

        public override float GetJettingFrequency(byte requestedMode)
        {
            try
            {
                // A zero byte means the working mode. Otherwise the byte is decoded, and an
                // unlicensed byte yields a null name, which reaches the lookup below.
                string modeName = requestedMode == 0 ? _materialManager.CurrentWorkingMode.ToString() : PrintModeByteToName((sbyte)requestedMode);

                var mode = _parameterManager?.GetPrintMode(modeName);
                if (mode != null) return mode.FireFrequency;

                Logger.Log(LogLevel.Error, $"Unsupported mode: {modeName} (0x{requestedMode:X})");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetJettingFrequency");
                Logger.Log(ex);
            }
            return 0;
        }

        public override int GetLastPrintedSliceNum()
        {
            // The value reported here is written by TravelComplete, SetLastSliceId and
            // StopPrintJob, whichever ran last.
            Logger.Log(LogLevel.Trace, $"ZalneVik GetLastPrintedSliceNum: {_currentJobPrintedSliceCount}");
            return _currentJobPrintedSliceCount;
        }

        public override int GetLicensedDigitalMaterialCount()
        {
            // This check sits outside the try, but the property read itself is not protected.
            if (_materialManager.CurrentPackage == null)
            {
                Logger.Log(LogLevel.Error, "The package name is null (probably the Hasp is disconnected or invalid). GetLicensedDigitalMaterialCount() returns 0");
                return 0;
            }

            try
            {
                return _materialsLicenseApi.GetLicensedDigitalMaterialsList(_materialManager.CurrentPackage).Length;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetLicensedDigitalMaterialCount");
                Logger.Log(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns -1 for an unusable buffer or an out-of-range index; in the index case it writes
        /// an empty string. It returns 0 otherwise, including when no package is loaded, which
        /// leaves the buffer untouched.
        /// </summary>
        public override unsafe int GetLicensedDigitalMaterialName(int entryIndex, int buffSize, sbyte* nameBuff)
        {
            try
            {
                if ((buffSize <= 0) || (nameBuff == null))
                {
                    return -1;
                }
                if (_materialManager.CurrentPackage == null)
                {
                    Logger.Log(LogLevel.Error, "The package name is null (probably the Hasp is disconnected or invalid). GetLicensedDigitalMaterialName returns 0");
                    return 0;
                }
                var namesList = _materialsLicenseApi.GetLicensedDigitalMaterialsList(_materialManager.CurrentPackage);

                if ((entryIndex >= namesList.Length) || (entryIndex < 0))
                {
                    *nameBuff = 0;
                    return -1;
                }

                String name = namesList[entryIndex];

                // Truncates the name to buffSize - 1 characters and always terminates it with a
                // zero byte.
                CopyStringToCharBuffer(nameBuff, name, buffSize);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetLicensedDigitalMaterialName");
                Logger.Log(ex);
            }

            return 0;
        }

        public override int GetLicensedMaterialCount()
        {
            if (_materialManager.CurrentPackage == null)
            {
                Logger.Log(LogLevel.Error, "The package name is null (probably the Hasp is disconnected or invalid). GetLicensedMaterialCount() returns 0");
                return 0;
            }

            try
            {
                // Counts the same list that GetLicensedMaterialName indexes into, so the count and
                // the indices stay consistent.
                int numMaterials = GetLicensedMaterialNames().Length;
                return numMaterials;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetLicensedMaterialCount");
                Logger.Log(ex);
                return 0;
            }
        }

        public override unsafe int GetLicensedMaterialName(int entryIndex, int buffSize, sbyte* nameBuff)
        {
            try
            {
                if ((buffSize <= 0) || (nameBuff == null))
                {
                    return -1;
                }

                if (_materialManager.CurrentPackage == null)
                {
                    Logger.Log(LogLevel.Error, "The package name is null (probably the Hasp is disconnected or invalid). GetLicensedMaterialName() returns 0");
                    return 0;
                }

                string[] names = GetLicensedMaterialNames();

                // Out-of-range indices write an empty string and return -1, the same contract as
                // the other name getters.
                if ((entryIndex >= names.Length) || (entryIndex < 0))
                {
                    Logger.Log(LogLevel.Warn, $"GetLicensedMaterialName({entryIndex}) returning NULL");
                    *nameBuff = 0;
                    return -1;
                }

                String name = names[entryIndex];

                Logger.Log(LogLevel.Debug, $"GetLicensedMaterialName({entryIndex}) returning {name}");

                CopyStringToCharBuffer(nameBuff, name, buffSize);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetLicensedMaterialName");
                Logger.Log(ex);
            }

            return 0;
        }

        public override sbyte GetLicensedOperationModes()
        {
            try
            {
                if (_materialManager.CurrentPackage == null)
                {
                    Logger.Log(LogLevel.Error, "The package name is null (probably the Hasp is disconnected or invalid). GetLicensedOperationModes() returns 0");
                    return 0;
                }
                // The tags are read as decimal mode numbers. Each number n > 0 maps to bit n - 1
                // of the mask.
                string[] tags = _materialsLicenseApi.GetLicensedModesListTag(_materialManager.CurrentPackage);
                var modes = 0;
                foreach (var tag in tags)
                {
                    int modeInt;
                    if (int.TryParse(tag, out modeInt) && modeInt > 0)
                    {
                        // Example: the tags "1" and "3" give 0b001 | 0b100 = 5. Non-numeric tags
                        // and tags of 0 or below are logged and skipped.
                        modes |= (1 << (modeInt - 1));
                    }
                    else
                    {
                        Logger.Log(LogLevel.Warn, "Unrecognized/unsupported licensed mode: " + tag);
                    }
                }

                // Only the low 8 bits survive the cast to sbyte.
                return (sbyte)modes;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetLicensedOperationModes");
                Logger.Log(ex);
                return 0;
            }
        }

        /// <summary>
        /// Inverse of GetLicensedOperationModes. It turns a mode bit mask back into a name made
        /// from the licensed full names.
        /// </summary>
        public override string PrintModeByteToName(sbyte modeByte)
        {
            int mode = modeByte;
            var modeName = new StringBuilder(128);
            try
            {
                if (_materialManager.CurrentPackage == null)
                {
                    Logger.Log(LogLevel.Error, "The package name is null (probably the Hasp is disconnected or invalid). PrintModeByteToName() returns null");
                    return null;
                }
                string[] tagFullNames = _materialsLicenseApi.GetLicensedModesListFullName(_materialManager.CurrentPackage);
                string[] tags = _materialsLicenseApi.GetLicensedModesListTag(_materialManager.CurrentPackage);
                // The two lists are matched by index, so they must have the same length.
                if (tagFullNames.Length != tags.Length)
                {
                    Logger.Log(LogLevel.Error, "Inconsistent Licensed Mode Full Names and Tags");
                    return null;
                }

                for (int i = 0; i < tags.Length; i++)
                {
                    int tai;
                    if (int.TryParse(tags[i], out tai) && tai > 0)
                    {
                        // Example: tag "3" gives bit 0b100. The bit is cleared below once it has
                        // been consumed, so whatever bits remain afterwards are unlicensed.
                        int tab = (1 << (tai - 1));
                        if ((mode & tab) != 0)
                        {
                            mode ^= tab;
                            if (modeName.Length > 0)
                            {
                                modeName.Append('_');
                            }
                            // Whitespace is removed from each full name and the parts are joined
                            // with '_'. For example, bits for "Full A" and "B" give "FullA_B".
                            modeName.Append(new string(tagFullNames[i].Where(unicode => !char.IsWhiteSpace(unicode)).ToArray()));
                        }
                    }
                }

                // Any leftover bit makes the whole result null rather than a partial name.
                if (mode != 0)
                {
                    Logger.Log(LogLevel.Error, $"Following mode bits are not licensed: 0x{mode:X}");
                    return null;
                }

                // A zero mode byte gives an empty string here, because no bit is ever matched.
                return modeName.ToString();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside ModeByteToName");
                Logger.Log(ex);
                return null;
            }
        }

        public override int GetLicensedPackageCount()
        {
            try
            {
                if (_materialManager.CurrentPackage == null)
                {
                    Logger.Log(LogLevel.Error, "The package name is null (probably the Hasp is disconnected or invalid). GetLicensedPackageCount() returns 0");
                    return 0;
                }
                // Although the guard tests the current package, the count comes from the overall
                // feature list, not from the package.
                var licensedPackageCount = _materialsLicenseApi.GetLicensedHaspFeatureList().Length;

                return licensedPackageCount;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetLicensedPackageCount");
                Logger.Log(ex);
                return 0;
            }
        }

        public override uint GetLicensedPackageID(int entryIndex)
        {
            try
            {
                uint[] licensedPackageIds = _materialsLicenseApi.GetLicensedHaspFeatureList();

                // An out-of-range index throws and is caught below, so the API receives 0.
                return licensedPackageIds[entryIndex];
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetLicensedPackageID");
                Logger.Log(ex);
                return 0;
            }
        }

        public override unsafe int GetLicensedPackageName(int entryIndex, int buffSize, sbyte* nameBuff)
        {
            try
            {
                if ((buffSize <= 0) || (nameBuff == null))
                {
                    return -1;
                }

                // The null check here is on the name list itself, not on the current package.
                string[] packageNames = _materialsLicenseApi.GetLicensedPackageNameList();

                if (packageNames == null)
                {
                    Logger.Log(LogLevel.Error, "The package name is null (probably the Hasp is disconnected or invalid). GetLicensedPackageName() returns 0");
                    return 0;
                }

                if ((entryIndex >= packageNames.Length) || (entryIndex < 0))
                {
                    *nameBuff = 0;
                    return -1;
                }

                String name = packageNames[entryIndex];

                CopyStringToCharBuffer(nameBuff, name, buffSize);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetLicensedPackageName");
                Logger.Log(ex);
            }

            return 0;
        }

        public override int GetLicensedTrayProperties()
        {
            try
            {
                if (_materialManager.CurrentPackage == null)
                {
                    Logger.Log(LogLevel.Error, "The package name is null (probably the Hasp is disconnected or invalid). GetLicensedTrayProperties() returns 0");
                    return 0;
                }
                // The bit mask is passed to the API as a plain int.
                var trayProperties = (int)_materialsLicenseApi.GetLicensedTrayPropertiesBitMask(_materialManager.CurrentPackage);

                return trayProperties;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetLicensedTrayProperties");
                Logger.Log(ex);
                return 0;
            }
        }

        public override uint GetMaxScatterFactor(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                // The integer parameter is cast straight to uint, so a negative value would wrap
                // around.
                return (uint)_parameterManager.GetIntegerValue(ParameterIDs.MaxScatteringFactor);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetMaxScatterFactor");
                Logger.Log(ex);
                return 0;
            }
        }

        public override int GetMinInterLayerDelay(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            return 0;
        }

        public override uint GetMinScatterFactor(byte requestedMode, string[] rModelNAmes, string[] rSupportNames)
        {
            try
            {
                return (uint)_parameterManager.GetIntegerValue(ParameterIDs.MinScatteringFactor);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetMinScatterFactor");
                Logger.Log(ex);
                return 0;
            }
        }

        public override uint GetModelCircResolution(byte requestedMode)
        {
            try
            {
                // Same mode selection as GetJettingFrequency. An unknown mode is logged and yields
                // 0.
                string modeName = requestedMode == 0 ? _materialManager.CurrentWorkingMode.ToString() : PrintModeByteToName((sbyte)requestedMode);
                var mode = _parameterManager.GetPrintMode(modeName);
                if (mode != null) return (uint)mode.TangentialDPI;

                Logger.Log(LogLevel.Error, "printModeData = null for " + modeName);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetModelCircResolution");
                Logger.Log(ex);
            }

            return 0;
        }

        public override unsafe int GetModelResinInformation(int resinIndex, bool* isResinValid, int* resinTotalWeight)
        {
            try
            {
                *isResinValid = _materialManager.IsModelCartridgeInChannel(resinIndex);
                *resinTotalWeight = _materialManager.GetModelMaterialTotalWeight(resinIndex) / 1000;

                // Returns 0 only for a valid cartridge with a non-negative weight, otherwise 1.
                return (*isResinValid && (*resinTotalWeight >= 0)) ? 0 : 1;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetModelResinInformation");
                Logger.Log(ex);
                *isResinValid = false;
                *resinTotalWeight = 0;
                // The exception path clears both outputs but still returns 0, the success code.
                return 0;
            }
        }

        public override unsafe int GetModelResinName(int resinIndex, sbyte* resinName, int maxNameLen)
        {
            try
            {
                string materialName = _materialManager.GetModelMaterialName(resinIndex);
                if (materialName == null)
                {
                    *resinName = 0;
                    Logger.Log(LogLevel.Warn, $"GetModelResinName({resinIndex}) returning NULL");
                    // A null name writes an empty string and returns 1.
                    return 1;
                }
                Logger.Log(LogLevel.Debug, $"GetModelResinName({resinIndex}) returning {materialName}");
                // Truncates the name to maxNameLen - 1 characters plus a terminating zero byte.
                CopyStringToCharBuffer(resinName, materialName, maxNameLen);

                return 0;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetModelResinName");
                Logger.Log(ex);
                return 0;
            }
        }

        public override int GetModelResinsNum()
        {
            try
            {
                var expectedMaterialsNumber = _materialManager.GetNumModelMaterialsExpected();
                Logger.Log(LogLevel.Debug, $"GetModelResinsNum returning {expectedMaterialsNumber}");
                return expectedMaterialsNumber;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetModelResinsNum");
                Logger.Log(ex);
                return 0;
            }
        }

        public override uint GetModelRResolution(byte requestedMode)
        {
            try
            {
                // There is no null check here. An unknown mode throws on the RadialDPI access, the
                // exception is caught below, and the API receives 0.
                var printModeData = _parameterManager.GetPrintMode(requestedMode == 0 ? _materialManager.CurrentWorkingMode.ToString() : PrintModeByteToName((sbyte)requestedMode));
                return (uint)printModeData.RadialDPI;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown inside GetModelRResolution(0x{requestedMode:X})");
                Logger.Log(ex);
            }
            return 0;
        }

        public override int GetPrintDirection(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            // The same direction is returned for every mode.
            return (int)PrintDirection.InternalRadius;
        }

        public override unsafe void GetPrinterControllerVersion(sbyte* version, int maxVerLen)
        {
            try
            {
                // Truncates the version to maxVerLen - 1 characters plus a terminating zero byte.
                CopyStringToCharBuffer(version, _swVersion, maxVerLen);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetPrinterControllerVersion");
                Logger.Log(ex);
            }
        }

        public override int GetPrinterState()
        {
            // Thrown outside the try, so this precondition failure reaches the caller instead of
            // returning 0.
            if (_stateReporter == null) throw new InvalidOperationException("State reporter not set");

            try
            {
                var printerState = _stateReporter.State;
                // A fixed mapping from application states to the numeric states the API expects.
                // Any state not listed reports Stopped.
                switch (printerState)
                {
                    case ApplicationState.CalibratingPlatter:
                        return (int)StudioPrinterState.PrePrint;
                    case ApplicationState.Prepare:
                    case ApplicationState.Wakeup:
                    case ApplicationState.RetractingToSafePosition:
                        return (int)StudioPrinterState.Printing;
                    case ApplicationState.Height:
                        return (int)StudioPrinterState.Stopping;
                    case ApplicationState.Slice:
                        return (int)StudioPrinterState.Paused;
                    case ApplicationState.Homing:
                        return (int)StudioPrinterState.Pausing;
                    case ApplicationState.Alignment:
                    case ApplicationState.Printing:
                    case ApplicationState.FullLayer:
                        return (int)StudioPrinterState.Idle;
                    default:
                        return (int)StudioPrinterState.Stopped;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetPrinterState");
                Logger.Log(ex);
            }
            return 0;
        }

        public override int GetPrinterType()
        {
            try
            {
                return _parameterManager.GetIntegerValue(ParameterIDs.PrinterType);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetPrinterType");
                Logger.Log(ex);
                return 0;
            }
        }

        public override float GetRMotorAcceleration(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            // Returned as a constant, whatever the mode or names passed in.
            return 3924f; //  units: microns/s^2
        }

        public override float GetRMotorVelocity(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            // The parameter is in microns per ms, which equals mm per s, so it is returned as is.
            return _parameterManager.GetIntegerValue(ParameterIDs.MaximalTrayRadialVelocity); // MaximalTrayRadialVelocity parameter returns a velocity in microns/ms, while GetRMotorVelocity asks for mm/s. The two units are equal.
        }

        public override float GetRNativeDPI(byte requestedMode)
        {
            try
            {
                return _parameterManager.GetFloatValue(ParameterIDs.RNativeResolution);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetRNativeDPI");
                Logger.Log(ex);
                return 0;
            }
        }

        public override float GetRStepsPerPixel(byte requestedData, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                return _parameterManager.GetFloatValue(ParameterIDs.RStepsPerPixel);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetRStepsPerPixel");
                Logger.Log(ex);
                return 0;
            }
        }

        public override int GetScanningCycles(byte requestedData, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                return _parameterManager.GetIntegerValue(ParameterIDs.ScanningCycles);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetScanningCycles");
                Logger.Log(ex);
                return 0;
            }
        }

        public override unsafe int GetSupportResinInformation(int resinIndex, bool* isResinValid, int* resinTotalWeight)
        {
            try
            {
                *isResinValid = _materialManager.IsSupportMaterialValid(resinIndex);
                *resinTotalWeight = _materialManager.GetSupportMaterialTotalWeight(resinIndex) / 1000;

                // Same contract as GetModelResinInformation: 0 means valid with a non-negative
                // weight, otherwise 1.
                return (*isResinValid && (*resinTotalWeight >= 0)) ? 0 : 1;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetSupportResinInformation");
                Logger.Log(ex);
                *isResinValid = false;
                *resinTotalWeight = 0;
                return 0;
            }
        }

        public override unsafe int GetSupportResinName(int resinIndex, sbyte* resinName, int maxNameLen)
        {
            try
            {
                string materialName = _materialManager.GetSupportMaterialName(resinIndex);
                if (materialName == null)
                {
                    *resinName = 0;
                    Logger.Log(LogLevel.Warn, $"GetSupportResinName({resinIndex}) returning NULL");
                    return 1;
                }
                Logger.Log(LogLevel.Debug, $"GetSupportResinName({resinIndex}) returning {materialName}");
                CopyStringToCharBuffer(resinName, materialName, maxNameLen);

                return 0;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetSupportResinName");
                Logger.Log(ex);
                return 0;
            }
        }

        public override int GetSupportResinsNum()
        {
            try
            {
                var expectedMaterialsNumber = _materialManager.GetNumSupportMaterialsExpected();
                Logger.Log(LogLevel.Debug, $"GetSupportResinsNum() returning {expectedMaterialsNumber}");
                return expectedMaterialsNumber;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetSupportResinsNum");
                Logger.Log(ex);
                return 0;
            }
        }

        #region Swath Helpers

        /// <summary>
        /// For a given swath count, return the expected total width encompassing all the swaths.
        /// Units are micrometers.
        /// </summary>
        /// <param name="swathCount">Number of swaths to check, where 1 is the first swath. 0 is not an acceptable value, and will fail.</param>
        /// <returns>Width of the comulative swaths - in micrometers, for given swath count. -1 on error (swathCount=0, etc)</returns>
        public override float GetComulativeSwathWidth(byte requestedMode, int swathCount)
        {
            try
            {
                // Valid counts run from 1 to GetMaxSwathCount. If that method fails and returns 0,
                // every count is rejected with -1.
                if ((0 >= swathCount)
                    || (GetMaxSwathCount(requestedMode) < swathCount))
                {
                    return -1;
                }

                int borderPixelWidth = 20;
                float pixelWidth = 64;

                // Example: 3 swaths give 64 * 3 - 20 = 172.
                return (pixelWidth * swathCount) - borderPixelWidth; // Return micrometers
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetComulativeSwathWidth");
                Logger.Log(ex);
                return 0;
            }
        }

        public override int GetMaxSwathCount(byte requestedMode)
        {
            try
            {
                int numSwaths = _parameterManager.GetIntegerValue(ParameterIDs.NumSwaths); 
                // Zero or negative values fall back to 3.
                if (numSwaths > 0)
                    return numSwaths;

                Logger.Log(LogLevel.Warn, $"NumSwaths parameter is invalid: {numSwaths}, using default {DefaultNumSwaths}");
                return DefaultNumSwaths;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetMaxSwathCount");
                Logger.Log(ex);
                return 0;
            }
        }

        #endregion Swath Helpers

        public override uint GetTimeBetweenFireAllInSec(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                return (uint)_parameterManager.GetIntegerValue(ParameterIDs.TimeBetweenFireAllsInS);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetTimeBetweenFireAllInSec");
                Logger.Log(ex);
                return 0;
            }
        }

        public override uint GetTimeBetweenPurgesInSec(byte requestedMode, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                return (uint)_parameterManager.GetIntegerValue(ParameterIDs.TimeBetweenPurgesInMs);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetTimeBetweenPurgesInSec");
                Logger.Log(ex);
                return 0;
            }
        }

        public override int GetTotalNumberOfSwathsForCurrentLayer()
        {
            try
            {
                // Example: 10 travels with 4 per swath gives ceil(2.5) = 3 swaths.
                return (int)Math.Ceiling((double)_travelsInCurrentSlice / GetNumTravelsPerSwath());
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetTotalNumberOfSwathsForCurrentLayer");
                Logger.Log(ex);
                return 0;
            }
        }

        public override float GetTrayRpm(byte requestedData, string[] modelNames, string[] supportNames)
        {
            return 0;
        }

        public override int GetUVLampsStatus()
        {
            try
            {
                // Reports only the main UV unit's enabled flag.
                return _printer.MainUvStatus.Enabled ? (int)UvStatus.On : (int)UvStatus.Off;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetUVLampsStatus");
                Logger.Log(ex);
                return 0;
            }
        }

        public override unsafe void GetWasteInformation(bool* isWasteContainerInserted, int* wasteTotalWeight)
        {
            if (_commandHandler == null) throw new InvalidOperationException("Command handler not set");

            try
            {
                // The remaining weight is the container weight scaled by the free percentage,
                // multiplied before dividing. For example, 2000 at 25% full gives 2000 * 75 / 100
                // = 1500.
                var wasteInfo = _commandHandler.GetWetWasteInfo();
                *isWasteContainerInserted = wasteInfo.WetWasteInPlace;
                *wasteTotalWeight = _parameterManager.GetIntegerValue(ParameterIDs.WasteContainerWeight) * (100 - wasteInfo.WetWasteWeightInPercent)/100;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetWasteInformation");
                Logger.Log(ex);
                *isWasteContainerInserted = false;
                *wasteTotalWeight = 0;
            }
        }

        public override float GetWipeDuration(byte requestedData, string[] rModelNames, string[] rSupportNames)
        {
            try
            {
                // The parameter is returned without any unit conversion.
                return _parameterManager.GetIntegerValue(ParameterIDs.WipeDurationInMs);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetWipeDuration");
                Logger.Log(ex);
                return 0;
            }
        }

        public override bool IsTrayInserted()
        {
            try
            {
                // The tray counts as inserted exactly when the second reported door reads as
                // closed. Missing door data gives false.
                return IsMainDoorClosed();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside IsTrayInserted");
                Logger.Log(ex);
                return false;
            }
        }

        public override void PausePrintCommand(int errCode)
        {
            if (_commandHandler == null) throw new InvalidOperationException("Command handler not set");

            try
            {
                Logger.Log(LogLevel.Info, "Received PausePrintCommand from Studio");
                // Any result other than Success is only logged. The API is not told that the pause
                // failed.
                var responseCode = _commandHandler.Pause();
                if (responseCode != ResponseCode.Success)
                {
                    Logger.Log(LogLevel.Warn, $"Pause failed, ResponseCode = {responseCode}");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside PausePrintCommand");
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Recieves a slice from Studio, logs it and queues it.
        /// </summary>
        public override unsafe void PutNewSliceCommand(void* sliceData, int dataSize, int sliceNum, float sliceZ, int rowOffset, int colOffset, int numRows, int numCols)
        {
            try
            {
                Logger.Log(LogLevel.Info, $"received new slice ({colOffset},{rowOffset})..(+{numCols},+{numRows})");
                byte[] data = new byte[dataSize];
                IntPtr ptr = new IntPtr(sliceData);
                // Copies the API's buffer into a managed array, so the slice no longer depends on
                // the pointer once this callback returns.
                Marshal.Copy(ptr, data, 0, dataSize);
                Slice slice = new Slice(data, sliceNum, sliceZ, rowOffset, colOffset, numRows, numCols, false);
                Logger.Log(LogLevel.Info, "Received slice: " + slice);
                UnifiedLogger.Log(LogLevel.Info, "Received slice: " + slice);
                _sliceQueue.Enqueue(slice);
                Logger.Log(LogLevel.Info, $"SliceEvent: Waking up _sliceArrivedEvent, studio queue size = {_sliceQueue.Count}");
                // Signalled after the enqueue, so a woken consumer always finds at least this
                // slice unless another reader took it first.
                SliceArrivedEvent.Set();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside PutNewSliceCommand");
                Logger.Log(ex);
            }
        }

        public override void ResumePausedPrintCommand()
        {
            if (_commandHandler == null) throw new InvalidOperationException("Command handler not set");

            try
            {
                Logger.Log(LogLevel.Info, "Received ResumePausedPrintCommand from Studio");
                // As with pause, a failed continue is only logged.
                ResponseCode responseCode = _commandHandler.Continue();
                if (responseCode != ResponseCode.Success)
                {
                    Logger.Log(LogLevel.Warn, $"Continue failed, ResponseCode = {responseCode}");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside ResumePausedPrintCommand");
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Left empty, so flexible parameters from the API are accepted but ignored.
        /// </summary>
        public override unsafe void SetFlexibleParameter(short paramId, short paramType, int paramSize, sbyte* paramBuff)
        {
        }

        public override void SetFlexibleParametersCommand()
        {
        }

        public override void StopPrintCommand(int errCode)
        {
            try
            {
                StudioError studioError = (StudioError)errCode;
                Logger.Log(LogLevel.Info, "Received StopPrintCommand from Studio with error code " + studioError.ToString());

                // Check if the printing was stopped not by Studio but by us, so ZalneVik won't send IPL for non-existing file
                if (!_printingStudioJob)
                {
                    Logger.Log(LogLevel.Info, "Ignoring StopPrintCommand from Studio - not currently printing a Studio job");
                    return;
                }

                // Check if this is really a command to stop because that's all we pay attention to here
                if (errCode != (int)StudioError.StopPrintCodeErrorId)
                {
                    Logger.Log(LogLevel.Info, "Ignoring StopPrintCommand from Studio - errCode is not StopPrintCode");
                    return;
                }

                // Checked only after the two filters above, so a stop that is ignored never needs
                // the handler.
                if (_commandHandler == null) throw new InvalidOperationException("Command handler not set");

                Logger.Log(LogLevel.Info, "Calling Cancel from Studio StopPrintCommand");
                ResponseCode responseCode = _commandHandler.Cancel(true);
                if (responseCode != ResponseCode.Success)
                {
                    Logger.Log(LogLevel.Error, $"Cancel failed, ResponseCode = {responseCode}");
                    // On failure both job fields stay set, so a repeated stop command is still
                    // acted on.
                    return;
                }

                // Reset only after a successful cancel. GetCurrentJobTotalSlicesNum then reports
                // 0.
                _currentJobTotalSliceCount = 0;
                _printingStudioJob = false;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside StopPrintCommand");
                Logger.Log(ex);
            }
        }

        public void SetStudioRestartJobName(string jobName)
        {
            // While the name is non-empty, AddJobCommand accepts only a job with exactly this
            // name.
            _studioRestartJobName = jobName;
        }

        public void EndRestartStudioJob()
        {
            // Empties the name rather than nulling it; both count as empty for AddJobCommand's
            // gate.
            _studioRestartJobName = "";
            _restartStudioJob = false;
        }

        private enum StudioPrinterState
        {
            /// <summary>
            /// Numeric values sent to the API by GetPrinterState, so they must not be renumbered.
            /// </summary>
            Idle = 0,
            PrePrint = 1,
            Printing = 2,
            Stopping = 3,
            Stopped = 4,
            Pausing = 5,
            Paused = 6,
        }

        public void StopPrintJob(int currentSlice, StudioError error = StudioError.NoErrorErrorId)
        {
            Logger.Log(LogLevel.Info, $"Call StopPrintJob to ZalneVik with lastPrintedSliceId = {currentSlice}, error = {error}");
            int numRetries = MaxNumRetries;
            // Clearing the flag here also happens for the rejections AddJobCommand issues, because
            // RejectNewPrintJob routes through this method.
            _restartStudioJob = false;
            // The reported stop slice also becomes what GetLastPrintedSliceNum returns.
            _currentJobPrintedSliceCount = currentSlice;
            bool shouldRetry;
            do
            {
                try
                {
                    // A retry happens only when this call throws. The loop retries immediately,
                    // with no delay, up to MaxNumRetries attempts.
                    ExposedCalls.Instance.ReportPrintStop((int)error, currentSlice);
                    shouldRetry = false;
                }
                catch (Exception e)
                {
                    numRetries--;
                    shouldRetry = (numRetries > 0); // false if retries has gone down to zero
                    Logger.Log(LogLevel.Info, "Exception occured while trying to talk to communicate with zalnevik");
                    Logger.Log(e); // just in case it wasn't r/t studio and actually failed with an exception
                }
            } while (shouldRetry);
            // numRetries reaches 0 only after MaxNumRetries consecutive throws.
            if (!(numRetries > 0))
            {
                Logger.Log(LogLevel.Info, "Exception occured while trying to talk to communicate with zalnevik, num retries exceeded, stopping attempt");
            }
        }


        /// <summary>
        /// Writes srcStr into a zero-terminated byte buffer of dstBuffLen bytes, casting each
        /// UTF-16 character to sbyte.
        /// </summary>
        private static unsafe void CopyStringToCharBuffer(sbyte* dstBuff, string srcStr, int dstBuffLen)
        {
            int dstCharIdx = 0;
            // Reserves one byte for the terminator.
            dstBuffLen--;

            // Example: with a buffer of 5 and "ABCDEFG", 4 characters are copied and a zero byte
            // goes to index 4.
            if (dstBuffLen > srcStr.Length)
            {
                dstBuffLen = srcStr.Length;
            }

            fixed (char* chPtr = srcStr)
            {
                for (; dstCharIdx < dstBuffLen; dstCharIdx++)
                {
                    // A character that becomes 0 ends the copy at once, and that written zero byte
                    // serves as the terminator.
                    if ((dstBuff[dstCharIdx] = (sbyte)chPtr[dstCharIdx]) == 0)
                    {
                        return;
                    }
                }
            }

            dstBuff[dstCharIdx] = 0;
        }

        private bool IsMainDoorClosed()
        {
            if (_commandHandler == null) throw new InvalidOperationException("Command handler not set");

            // Only the second door entry is consulted.
            var doorData = _commandHandler.GetDoorData();
            // Doors[1] is read only when more than one door is reported. A true value there
            // counts as open, because the result is negated.
            if (doorData != null && doorData.Doors.Count > 1) return !doorData.Doors[1];

            return false;
        }

        private string[] GetLicensedMaterialNames()
        {
            // Relies on CurrentPackage having been checked by the caller.
            return _materialsLicenseApi.GetLicensedMaterialList(_materialManager.CurrentPackage);
        }
        #endregion Private Methods
        
        #region Private Methods - Studio API Callbacks

        private byte[] ZipConfiguration()
        {
            var configurationXml = _parameterManager.GetStringValue(ParameterIDs.PackageConfigurationXml);
            // The XML is read from parameters each time the cache is empty, and the archive file
            // name is fixed.
            return _configurationZipper.ZipConfiguration(configurationXml, "cycloneConfig.zip");
        }

        /// <summary>
        /// Called from Studio to get the requested angle from the printstate when applicable. Radians.
        /// </summary>
        /// <returns>Print Head Angle in Radians</returns>
        public override float GetPrintHeadAngle()
        {
            // Exact float comparison against the sentinel. Any other value, including one very
            // close to 1.0, is returned without a warning.
            if (UninitializedPrintHeadAngle == PrintHeadAngle)
            {
                Logger.Log(LogLevel.Warn, "Eagle took an uninitialized PrintHeadAngle!");
            }
            return PrintHeadAngle;
        }

        public override float GetMaxZ()
        {
            // Example: a YHeight of 200000 gives 200.
            return _parameterManager.GetIntegerValue(ParameterIDs.YHeight) / 1000f;
        }

        public override float GetPlatterMinR()
        {
            return _parameterManager.GetFloatValue(ParameterIDs.PlatterMinimumRadius);
        }

        public override float GetPlatterMaxR()
        {
            return _parameterManager.GetFloatValue(ParameterIDs.PlatterMaximumRadius);
        }

        public override unsafe void GetHaspSerialNum(sbyte* serialNum, int maxSnLen)
        {
            var haspSerialNum = _machineConfiguration.MachineModel;
            try
            {
                // The serial number is zero-padded to at least four digits. For example, model "M"
                // with serial 42 gives "M0042".
                haspSerialNum += _parameterManager.GetIntegerValue(ParameterIDs.MachineSerialNumber).ToString("D4");
                Logger.Log(LogLevel.Info, "Serial number: " + haspSerialNum);
            }
            catch (Exception ex)
            {
                // The model prefix is kept and four question marks stand in for the serial, so the
                // API still gets a string.
                haspSerialNum += "????";
                Logger.Log(LogLevel.Error, $" Failed to get hasp serial number {ex}. Serial number: {haspSerialNum}");
            }

            CopyStringToCharBuffer(serialNum, haspSerialNum, maxSnLen);
        }

        #endregion Private Methods - Studio API Callbacks

        #region Public Methods

        public void SetLastSliceId(int lastSliceId)
        {
            Logger.Log(LogLevel.Info, $"PM SetLastPrintedSliceNum: {lastSliceId}");
            // Overwrites whatever TravelComplete or StopPrintJob stored last.
            _currentJobPrintedSliceCount = lastSliceId;
        }

        public void Initialize()
        {
            // Lowers IsInitialized first, so a failure at any step below leaves it false.
            Uninitialize();
            // Before registration, init is expected to return the specific code 2. Any other
            // result aborts initialization.
            if (ExpectedInitResultBeforeRegistering != ExposedCalls.Instance.init())
            {
                Logger.Log(LogLevel.Error, "API failed to initialize without registering");
                return;
            }
            // Registers this instance as the callback target; the second init below must then
            // succeed.
            if (ERROR_CODE.NO_ERROR != ExposedCalls.Instance.setPrinterInterface(this))
            {
                Logger.Log(LogLevel.Error, "failed to register API");
                return;
            }
            if (ERROR_CODE.NO_ERROR != ExposedCalls.Instance.init())
            {
                Logger.Log(LogLevel.Error, "API failed to initialize after registering");
                return;
            }
            // Start is called only after a successful registered init. IsInitialized becomes true
            // only if Start succeeds too.
            if (ERROR_CODE.NO_ERROR != ExposedCalls.Instance.Start())
            {
                Logger.Log(LogLevel.Error, "API failed to start");
                return;
            }

            IsInitialized = true;
        }

        public void Uninitialize()
        {
            IsInitialized = false;
        }

        public Slice GetArrivedSlice(out bool success)
        {
            // If it's not initialized, or there are no slices in the queue
            if (_sliceQueue == null || !_sliceQueue.Any())
            {
                // The success flag tells an empty queue apart from a real slice, since the return
                // value is then the default.
                success = false;
                return default(Slice);
            }

            Slice slice;
            // TryDequeue can still fail after Any() if another reader empties the queue in
            // between; this is logged and reported as a failure.
            if (!_sliceQueue.TryDequeue(out slice))
            {
                Logger.Log(LogLevel.Error, "SliceEvent: Cannot Dequeue from slice queue, TryDequeue failed");
                success = false;
            }
            else
            {
                success = true;
            }

            return success ? slice : default(Slice);
        }

        public void ClearPrintJobData()
        {
            // Resets the signal as well, so a waiting consumer is not woken for slices that are
            // being discarded.
            SliceArrivedEvent.Reset();
            if (_sliceQueue.Any())
            {
                Slice slice;
                // Each discarded slice is logged before it is dropped.
                while (_sliceQueue.TryDequeue(out slice))
                {
                    Logger.Log(LogLevel.Info, $"Dequeued slice: {slice}");
                }
            }
        }
        #endregion Public Methods

        #region Private Fields

        // We use this to prevent end of model from throwing an exception after we stopped
        // the printing.
        private readonly ManualResetEvent _modelEnded = new ManualResetEvent(false);

        #endregion Private Fields
    }
}
