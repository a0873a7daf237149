/*
 * Runs a gRPC server that connects a remote print client to the printer. It answers status,
 * configuration and print-data queries, and it checks submitted jobs before raising
 * PrintJobSubmitted. Slices arrive through a unary call or a bidirectional stream and go into a
 * concurrent queue; the printer side takes them with GetArrivedSlice and asks for more with
 * RaiseSliceRequest. Two long-polling calls, ReportOnlineOffline and EndModel, block until the
 * printer side calls RaisePlayEvent, StopPrintJob or PrintJobComplete. Call InitializeServer
 * before any RPC is served, and call the Set* methods first, because several calls read the
 * late-bound collaborators.
 */
using Common.Business;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.CommandServer.Utilities;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Enums;
using Common.Services.Interfaces;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Common.CommandServer.Services
{
    public class QuavaVioService : QuavaVio.QuavaVioServer.QuavaVioServerBase, IQuavaVioWrapper
    {
        /// <summary>
        /// Fallback travels-per-swath value that GetNumTravelsPerSwath returns when the current
        /// print mode can't be found or its value is not positive.
        /// </summary>
        private const int DefaultTravelsPerSwath = 4;
        /// <summary>
        /// TCP port that InitializeServer binds on the chosen address.
        /// </summary>
        private const int Port = 11;
        /// <summary>
        /// Starting value of PrintHeadAngle, set both at declaration and in the constructor.
        /// </summary>
        private const float UninitializedPrintHeadAngle = 1f;

        /// <summary>
        /// 1024 * 1024 * 64 = 67,108,864 bytes, used as the limit for both received and sent gRPC
        /// messages.
        /// </summary>
        private const int MaxMsgLen = 1024 * 1024 * 64;

        private readonly IPrinter _printer;
        private readonly IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private readonly IMaterialManager _materialManager;
        private readonly IParameterManager _parameterManager;
        private readonly IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// Late-bound collaborators, each assigned only through its Set* method and null until
        /// then. GetPrinterState throws without _stateReporter and returns Unknown without
        /// _printManager.
        /// </summary>
        private IPrintManager _printManager;
        private ICommandHandler _commandHandler;
        private IReportState _stateReporter;

        /// <summary>
        /// Travel counters: TravelComplete updates them, PublishPrintJob resets them, and the swath
        /// getters and SignalEndModel read them to count passes.
        /// </summary>
        private int _travelsCompletedThisSlice;
        private int _travelsInCurrentSlice;
        private int _totalFinishedSliceTravels;

        /// <summary>
        /// Last printed slice id reported to the client. TravelComplete, SetLastSliceId and
        /// StopPrintJob write it.
        /// </summary>
        private uint _currentJobPrintedSliceCount;

        /// <summary>
        /// When this is non-empty, AddJobCommand accepts only a job with exactly this name.
        /// EndRestartStudioJob clears it.
        /// </summary>
        private string _studioRestartJobName;
        private readonly string _swVersion;
        /// <summary>
        /// True while a restart of the named job is in progress. AddJobCommand rejects every new
        /// job while it is set.
        /// </summary>
        private bool _restartStudioJob;
        /// <summary>
        /// Set when a job is accepted. StopPrintCommand ignores stop requests while it is false.
        /// </summary>
        private bool _printingStudioJob;

        /// <summary>
        /// Only tells RaisePlayEvent whether a thread was blocked in WaitForPlay; it is used for
        /// the log line and the return value.
        /// </summary>
        private bool _waitingForPlay;
        private volatile bool _OnlineWasPressed; //used by ReportOnlineOffline to return to Studio
        /// <summary>
        /// Auto-reset event: each Set releases one thread blocked in WaitForPlay. If no thread is
        /// waiting, the event stays signalled until the next WaitOne, which is why job submission
        /// and job end call Reset on it.
        /// </summary>
        private readonly AutoResetEvent PlayEvent = new AutoResetEvent(false);

        //new slice and slice request stuff
        private bool _closeSliceStream = true; // indicate to if the slice stream should be closed
        /// <summary>
        /// True only while SlicesBidiStream is running. RaiseSliceRequest signals SliceRequest only
        /// in that case.
        /// </summary>
        private bool _bidiRunning = false;
        /// <summary>
        /// Written only when SetPlatterPosition is called with its flag set; this class only logs
        /// it.
        /// </summary>
        private float _initialPlatterPositionMicrons;
        /// <summary>
        /// Shared by the unary SliceRequestMessage call and the bidirectional stream. Each Set
        /// releases one WaitForSliceRequest caller.
        /// </summary>
        private readonly AutoResetEvent SliceRequest = new AutoResetEvent(false);// indicate to the bidi slice stream that studio received a slice request message
        /// <summary>
        /// FIFO that moves parsed slices from gRPC threads to the printer side, which drains it
        /// through GetArrivedSlice.
        /// </summary>
        private ConcurrentQueue<Slice> _sliceQueue;
        /// <summary>
        /// End-of-job messages queued by SignalEndModel. EndModel blocks on this queue until one is
        /// available.
        /// </summary>
        private readonly WaitQueue<QuavaVio.EndOfModelMessage> _printStopSignals;

        /// <summary>
        /// Null until InitializeServer creates and starts the server.
        /// </summary>
        public Server m_Server { get; private set; }
        /// <summary>
        /// Set after every enqueued slice so the printer side can wake up. Reset when a job is
        /// accepted and when job data is cleared.
        /// </summary>
        public AutoResetEvent SliceArrivedEvent { get; private set; }
        public float PrintHeadAngle { get; set; } = UninitializedPrintHeadAngle;
        public event EventHandler<PrintJobEventArgs> PrintJobSubmitted;
        public bool SliceStreamOpened { get { return !_closeSliceStream; } } // debug

        public QuavaVioService(
            IPrinter printer,
            IMaterialsLicenseApiWrapper materialsLicenseApi,
            IMaterialManager materialManager,
            IParameterManager parameterManager,
            IMachineConfiguration machineConfiguration,
            ICommandHandler commandHandler,
            string swVersion)
        {
            // Every collaborator except swVersion is null-checked. The commandHandler argument is
            // not stored; _commandHandler is assigned only by SetCommandHandler.
            _printer = printer ?? throw new ArgumentNullException(nameof(printer));
            _materialsLicenseApi = materialsLicenseApi ?? throw new ArgumentNullException(nameof(materialsLicenseApi));
            _materialManager = materialManager ?? throw new ArgumentNullException(nameof(materialManager));
            _parameterManager = parameterManager ?? throw new ArgumentNullException(nameof(parameterManager));
            _machineConfiguration = machineConfiguration ?? throw new ArgumentNullException(nameof(machineConfiguration));
            _swVersion = swVersion;

            // Starts with an empty slice queue, no pending end messages and the slice stream
            // marked closed.
            _sliceQueue = new ConcurrentQueue<Slice>();
            _printStopSignals = new WaitQueue<QuavaVio.EndOfModelMessage>();
            SliceArrivedEvent = new AutoResetEvent(false);
            PrintHeadAngle = UninitializedPrintHeadAngle;
            _closeSliceStream = true;
            _bidiRunning = false;

        }

        //server machinery
        public void InitializeServer()
        {
            var enableLocalLoopback = IPAddress.Loopback.ToString();
            // NOTE: local loopback isn't available for remote machines
            var addr = _parameterManager.GetBooleanValue(ParameterIDs.AllowStudioOnlyOnLoopback, false)
                ? enableLocalLoopback
                : IPAddress.Any.ToString();

            // The same 64 MiB limit applies to both directions. gRPC's default receive limit is
            // much smaller.
            m_Server = new Server(new List<ChannelOption>
                {
                    new ChannelOption(ChannelOptions.MaxReceiveMessageLength, MaxMsgLen),
                    new ChannelOption(ChannelOptions.MaxSendMessageLength, MaxMsgLen)
                });
            // Binds this instance, so its overridden methods handle every incoming call.
            m_Server.Services.Add(QuavaVio.QuavaVioServer.BindService(this));
            // Insecure credentials mean the port uses plain-text gRPC without TLS.
            m_Server.Ports.Add(new ServerPort(addr, Port, ServerCredentials.Insecure));
            m_Server.Start();
        }

        public void Dispose()
        {
            // ShutdownAsync is not awaited, so Dispose returns before shutdown finishes. It needs
            // InitializeServer to have created m_Server first.
            m_Server.ShutdownAsync();
        }

        public void SetCommandHandler(ICommandHandler commandHandler)
        {
            // Needed by GetPrinterCurrentStatus, StopPrintCommand and stream cancellation, which
            // all call into the handler.
            _commandHandler = commandHandler ?? throw new ArgumentNullException(nameof(commandHandler));
        }

        public void SetStudioRestartJobName(string jobName)
        {
            // Null or empty means no restart is pending, because AddJobCommand tests it with
            // string.IsNullOrEmpty.
            _studioRestartJobName = jobName;
        }

        public void SetStateReporter(IReportState stateReporter)
        {
            // GetPrinterState, and through it GetPrinterCurrentStatus, throws until this has been
            // called.
            _stateReporter = stateReporter ?? throw new ArgumentNullException(nameof(stateReporter));
        }

        public void SetPrintManager(IPrintManager printManager)
        {
            // Without a print manager, GetPrinterState reports Unknown for the states that depend
            // on print progress.
            _printManager = printManager ?? throw new ArgumentNullException(nameof(printManager));
        }

        public override Task<QuavaVio.VoidMessage> Handshake(QuavaVio.VoidMessage request, ServerCallContext context)
        {
            // Replies with an empty message and changes no state.
            Logger.Log(LogLevel.Info, "Received Handshake From Gc client");
            return Task.FromResult(new QuavaVio.VoidMessage());
        }

        public override Task<QuavaVio.PrinterCurrentStatusMessage> GetPrinterCurrentStatus(QuavaVio.VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received GetPrinterCurrentStatus From Gc client");

            // Reads the shared slice counter without locking, so the value is whatever the last
            // TravelComplete, SetLastSliceId or StopPrintJob wrote.
            var lastPrintedSlice = GetLastPrintedSliceNum();

            // GetPrinterState throws when no state reporter is set, and _commandHandler must be
            // set for the waste info. An exception here leaves the method unhandled, and gRPC
            // returns an error status to the client.
            var printerCurrentStatusMessage = ClassToMessage.BuildPrinterCurrentStatusMessage(
                GetPrinterState(),
                lastPrintedSlice,
                wasteInfo: ClassToMessage.BuildWasteInfo(_commandHandler.GetWetWasteInfo(), _parameterManager),
                loadedModelTContainers: _materialManager.GetLoadedModelTContainerInfo().ToList(),
                loadedSupportTContainers: _materialManager.GetLoadedSupportTContainerInfo().ToList(),
                loadedTCartridges: _materialManager.GetLoadedTCartridgeInfoList().ToList()
            );

            return Task.FromResult(printerCurrentStatusMessage);
        }

        public override Task<QuavaVio.PrinterConfigurationMessage> GetPrinterConfiguration(QuavaVio.VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received GetPrinterConfiguration From Gc client");

            string printerId = "9";
            // The list has two entries: the software version, then the MCB entry whose hardware
            // version holds the machine serial number.
            var hwId = GetHwSwList();
            var printerConfigurationMessage = ClassToMessage.BuildPrinterConfigurationMessage(
                printerId,
                hwId.ToList(),
                GetPrintModes(),
                GetLicensedPackageID(),
                GetLicensedMaterials()
            );

            return Task.FromResult(printerConfigurationMessage);
        }

        private List<QuavaVio.TSwHwVersion> GetHwSwList()
        {
            var hwId = new List<QuavaVio.TSwHwVersion>();
            hwId.Add(new QuavaVio.TSwHwVersion
            {
                HwSwName = "RPJetSoftware",
                HwVersion = "N/A",
                SwVersion = _swVersion
            });
            hwId.Add(GetMCBSerialNum());
            return hwId;
        }

        public override Task<QuavaVio.PrinterDataMessage> GetPrinterData(QuavaVio.StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received GetPrinterData From Gc client");

            // GC - Verify that the provided mode exists
            float layerHeight = GetPrintModeLayerHeight(request.Message);

            // ZalneVik needs this information for calculating the estimated print times sent back from their server
            string mode = GetCurrrentPrintMode();

            // The same layer height fills both resolution fields. Each integer parameter is cast
            // to uint, so a negative value such as -1 becomes 4294967295.
            var printerDataMessage = new QuavaVio.PrinterDataMessage
            {
                // there is no research mode yet
                AverageLayer600DPI = layerHeight,
                AverageLayer1200DPI = layerHeight,
                ScatterFactor = (uint) _parameterManager.GetIntegerValue(ParameterIDs.ScatterFactor),
                FireAllPeriod = (uint) _parameterManager.GetIntegerValue(ParameterIDs.FireAllPeriod),
                LongPurgePeriod = (uint) _parameterManager.GetIntegerValue(ParameterIDs.LongPurgePeriod),
                MaxScatter = (uint) _parameterManager.GetIntegerValue(ParameterIDs.MaxScatter),
                CurrentPrintMode = mode
            };

            return Task.FromResult(printerDataMessage);
        }

        public override Task<QuavaVio.StudioErrorMessage> PublishPrintJob(QuavaVio.PrintJob request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received PublishPrintJob From Gc client of print job " + request.ModelName);

            // Per-job state is reset before validation so that a Play signal, end message or
            // travel count left from the previous job can't reach this one.
            PlayEvent.Reset();
            _OnlineWasPressed = false;
            _printStopSignals.Clear();

            _travelsCompletedThisSlice = _travelsInCurrentSlice = _totalFinishedSliceTravels = 0;

            // Only the string payload of each material entry is passed on.
            var modelNames = request.MaterialsNames.Select(m => m.Message).ToArray();

            // Turns the 1-based pedestal slice into a 0-based index, and uint.MaxValue into -1.
            // For example, 10 becomes 9. Since the subtraction is unchecked, a value of 0 also
            // ends up as -1.
            int pedestalCompletionSlice = request.PedestalCompletionSlice != uint.MaxValue ? (int)(request.PedestalCompletionSlice - 1) : -1;

            // Stop slices also shift from 1-based to 0-based (5 becomes 4). PrintModeByteToName
            // returns an empty name on failure, and AddJobCommand then rejects that name through
            // its working-mode check.
            var studioErrorCode = AddJobCommand(request.TotalSlices, PrintModeByteToName(request.PrintMode),
                request.Shift600Dpi, request.IsResumedJob, request.ModelName, request.JobId,
                request.DeadZoneAngle, request.OuterBoundingR,
                request.InnerBoundingR, modelNames, request.HasAirPixels, request.StopSlices.Select(i => (int)i - 1).ToArray(),
                pedestalCompletionSlice, (int)request.ActionAfterPedestalCompleted);

            // The internal StudioError is cast to the protocol enum by numeric value.
            var studioErrorMessage = new QuavaVio.StudioErrorMessage() { StudioErrorCode = (QuavaVio.StudioErrorMessage.Types.StudioError)studioErrorCode };
            return Task.FromResult(studioErrorMessage);
        }

        public override Task<QuavaVio.ResponseCodeMessage> Stop(QuavaVio.VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received Stop From Gc client");

            // StopPrintCommand returns OperationFailed when no job from this client is printing.
            // Its code is cast to the protocol enum by number.
            var currentResponseCode = StopPrintCommand();
            return Task.FromResult(new QuavaVio.ResponseCodeMessage()
            {
                ResponseCode = (QuavaVio.ResponseCodeMessage.Types.ResponseCode)currentResponseCode
            });
        }

        public override async Task<QuavaVio.HelloReply> SayHello(QuavaVio.HelloRequest request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "SayHello received");
            // Logs the peer address and the given name, then echoes the name back.
            Logger.Log(LogLevel.Info, "context.peer: " + context.Peer + ",request.Name: "+ request.Name);
            return await Task.FromResult(new QuavaVio.HelloReply
            {
                Message = "Hello " + request.Name
            });
        }

        public override async Task<QuavaVio.BoolMessage> ReportOnlineOffline(QuavaVio.VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received ReportOnlineOffline, waiting for print job to start");
            // WaitForPlay blocks this gRPC thread before a Task exists. The call returns only
            // after RaisePlayEvent or StopPrintJob sets PlayEvent, and the result is true only
            // when the release came from an online press.
            return await Task.FromResult(WaitForPlay());
        }

        public override async Task<QuavaVio.EndOfModelMessage> EndModel(QuavaVio.VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received EndModel query, waiting for print job to end");

            return await Task.Run(() =>
            {
                // Runs on a thread-pool thread because WaitDequeue blocks until SignalEndModel
                // queues a message. If WaitDequeue returns false, the client gets InternalError
                // instead.
                if (_printStopSignals.WaitDequeue(out var msg))
                    return msg;
                else
                    return
                        new QuavaVio.EndOfModelMessage
                        {
                            StopReason = new QuavaVio.StudioErrorMessage
                            {
                                StudioErrorCode = QuavaVio.StudioErrorMessage.Types.StudioError.InternalError
                            }
                        };
            });
        }

        public override async Task<QuavaVio.VoidMessage> SliceRequestMessage(QuavaVio.NewSliceMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received SliceRequestMessage,parsing Slice");
            // Unary alternative to the stream: queue one slice, then block until SliceRequest is
            // set. RaiseSliceRequest sets it only while a bidi stream is running, so outside one
            // this call is released by CloseSliceStream.
            var newSlice = MessageToClass.BuildSlice(request);
            PutNewSliceCommand(newSlice);
            return await Task.FromResult(WaitForSliceRequest());
        }

        //bidirectional streaming
        public override async Task SlicesBidiStream(IAsyncStreamReader<QuavaVio.NewSliceMessage> requestStream, IServerStreamWriter<QuavaVio.VoidMessage> responseStream, ServerCallContext context)
        {
            // Makes RaiseSliceRequest start signalling SliceRequest for this stream.
            _bidiRunning = true;
            var first = true;

            var peer = context.Peer;

            // Clears any Set left by an earlier CloseSliceStream, so the first wait really waits
            // for the printer to ask.
            SliceRequest.Reset();
            Logger.Log(LogLevel.Info, "Received SlicesBidiStream, opening slice streams");

            try
            {
                // Runs until the client finishes sending or cancels. Each round takes one slice
                // in, waits for the printer to ask, and sends one empty message out.
                while (!context.CancellationToken.IsCancellationRequested && await requestStream.MoveNext())
                {
                    Logger.Log(LogLevel.Info, "Received new slice from stream");
                    var newSlice = requestStream.Current;

                    //parse the slice
                    var slice = MessageToClass.BuildSlice(newSlice);

                    //puts slice on the queue for the streamer
                    PutNewSliceCommand(slice);


                    // The first slice marks the stream open. This also overrides a
                    // CloseSliceStream that happened before any slice arrived.
                    if (first)
                    {
                        first = false;
                        Logger.Log(LogLevel.Info, $"pending close = {_closeSliceStream}");
                        _closeSliceStream = false;
                    }

                    // Blocks this thread until the printer side calls RaiseSliceRequest or
                    // CloseSliceStream.
                    var voidMessage = WaitForSliceRequest(); //empty message, just saying studio get your slice!
                    // CloseSliceStream sets this flag before setting SliceRequest, so the wait
                    // wakes with the flag already true and the loop ends without replying.
                    if (_closeSliceStream)
                    {
                        Logger.Log(LogLevel.Info, "closing slice stream");
                        break;
                    }

                    // When the client cancels during the wait, the running job is cancelled
                    // through the command handler and the result is only logged.
                    if (context.CancellationToken.IsCancellationRequested)
                    {
                        // we are done lets end the studio job, nothing we can do about it really
                        Logger.Log(LogLevel.Info, $"slice stream requested cancellation {peer}->{context.Host}:{context.Method} {context.Deadline}");
                        var responseCode = _commandHandler.Cancel(true);
                        if (responseCode != ResponseCode.OperationComplete)
                        {
                            Logger.Log(LogLevel.Warn, $"Cancel from slicestream failed, ResponseCode = {responseCode}");
                        }

                        break;
                    }


                    //send empty VoidMessage to client requesting more slices
                    Logger.Log(LogLevel.Info, $"Sending Slice Request to QuavaVioClient, pending close = {_closeSliceStream}");
                    // The empty message tells the client to send the next slice.
                    await responseStream.WriteAsync(voidMessage);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the stream or the handler are logged and not rethrown, so the
                // call always ends through the finally block.
                Logger.Log(LogLevel.Warn, $"caught error from SlicesBidiStream error: {ex.GetType()}");
                Logger.Log(ex);
            }
            finally
            {
                Logger.Log(LogLevel.Info, "exiting slices bidirectional stream");
                // Each exit ends with a Cancelled status, including a normal close.
                context.Status = Status.DefaultCancelled;
            }

            // Because the catch block swallows errors, this runs on every exit, and
            // RaiseSliceRequest stops signalling.
            _bidiRunning = false;
        }

        public void CloseSliceStream()
        {
            Logger.Log(LogLevel.Info, "CloseSliceStream received");
            // The flag is set before SliceRequest so that a released waiter sees true and exits.
            // The same Set also releases a blocked unary SliceRequestMessage call.
            _closeSliceStream = true;
            SliceRequest.Set();
        }


        public void SetPlatterPosition(float platterPositionMicrons, bool initalPlatterPosition = false)
        {
            // Only calls with the flag set record the initial position. Other calls only log.
            if (initalPlatterPosition)
                _initialPlatterPositionMicrons = platterPositionMicrons;

            Logger.Log(LogLevel.Debug, $"platterPositionMicrons = {platterPositionMicrons} ; _initialPlatterPositionMicrons = {_initialPlatterPositionMicrons}");
        }

        public ResponseCode StopPrintCommand()
        {
            var responseCode = ResponseCode.OperationFailed;

            try
            {
                Logger.Log(LogLevel.Info, "Received StopPrintCommand from QuavaVioService client");

                //ignore stop message from Studio if not currently printing a Studio job
                if (!_printingStudioJob)
                {
                    Logger.Log(LogLevel.Info, "Ignoring StopPrintCommand from Studio - not currently printing a Studio job");
                    return responseCode;
                }

                // Thrown inside the try, so a missing handler also produces OperationFailed
                // instead of an exception to the caller.
                if (_commandHandler == null) throw new InvalidOperationException("Command handler not set");
                Logger.Log(LogLevel.Info, "Calling Cancel from Studio StopPrintCommand");

                responseCode = _commandHandler.Cancel(true);

                if (responseCode != ResponseCode.OperationComplete)
                {
                    Logger.Log(LogLevel.Warn, $"Cancel failed, ResponseCode = {responseCode}");
                }

                // Cleared even when Cancel did not complete, so a second stop request is ignored.
                _printingStudioJob = false;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown inside StopPrintCommand");
                Logger.Log(ex);
            }

            return responseCode;
        }

        private StudioError AddJobCommand(uint totalNumberOfSlices, string printMode, bool shift600Dpi, bool isResumedJob,
            string jobName, uint jobId, float takenDeadZoneAngle, float boundingR,
            float innermostR, string[] modelNames, bool hasAirPixels, int[] stopSlices, int pedestalCompletionSlice, int actionAfterPedestalCompleted)
        {
            try
            {
                // Each rejection path calls RejectNewPrintJob, which queues an end message
                // carrying the same error and closes the slice stream. It does this in the
                // background while the error code goes back to the caller.
                if (_materialManager.IsDongleGeneric())
                {
                    RejectNewPrintJob(StudioError.UnlicensedModelType);
                    ClearPrintJobData();
                    Logger.Log(LogLevel.Info, "The inserted dongle is generic, cannot print.");
                    return StudioError.UnlicensedModelType;
                }

                // Check if there any (configured) print modes. If none, refuse the job.
                var printModes = _parameterManager.GetPrintModes();
                // A printer with no configured print modes rejects the job with the same code as a
                // generic dongle, without clearing queued slices.
                if (!printModes.Any())
                {
                    Logger.Log(LogLevel.Warn, "No configured print modes. Exiting.");
                    RejectNewPrintJob(StudioError.UnlicensedModelType);
                    return StudioError.UnlicensedModelType;
                }

                // While a restart is in progress, every new submission is rejected.
                if (_restartStudioJob)
                {
                    RejectNewPrintJob(StudioError.StudioRestart);
                    Logger.Log(LogLevel.Info, "Already restarting a print job. Print job request rejected.");
                    return StudioError.StudioRestart;
                }

                //get the jobname and make sure it isn't empty
                var studioNewJobName = new string(jobName.ToCharArray());
                if (string.IsNullOrEmpty(studioNewJobName))
                {
                    Logger.Log(LogLevel.Info, "Null or empty job name received from GC. Job will not be processed");
                    RejectNewPrintJob(StudioError.InvalidPrintJobData);
                    return StudioError.InvalidPrintJobData;
                }

                // Print Restart implementation
                if (!string.IsNullOrEmpty(_studioRestartJobName))
                {
                    // Once a restart name is set, only a job with exactly that name goes on, and
                    // it turns on _restartStudioJob. For example, with restart name "A", a job "B"
                    // is rejected and a job "A" starts the restart.
                    if (_studioRestartJobName != studioNewJobName) {
                        Logger.Log(LogLevel.Info, "Waiting to restart failed Studio job " + _studioRestartJobName);
                        Logger.Log(LogLevel.Info,
                            $"Received job {studioNewJobName} from GC with resume flag {isResumedJob}. Job will not be processed");
                        RejectNewPrintJob(StudioError.StudioRestart);
                        return StudioError.StudioRestart;
                    } else {
                        _restartStudioJob = true;
                        Logger.Log(LogLevel.Info, "Restarting failed Studio job " + _studioRestartJobName);
                    }
                }

                //restart, should be zero for non-restart!
                Logger.Log(LogLevel.Info, $"AddJobCommand: SetLastPrintedSliceNum = {_currentJobPrintedSliceCount}");

                //flag for stop message from Studio, when false all stops will be ignored
                _printingStudioJob = true;

                Logger.Log(LogLevel.Info, $"Received new job command: InnermostR={innermostR} BoundingR={boundingR} TakenDeadZoneAngle={takenDeadZoneAngle}");
                Logger.Log(LogLevel.Info, $"Received new job command: PedestalCompletionSlice={pedestalCompletionSlice}, ActionAfterPedestalCompleted={actionAfterPedestalCompleted} ");

                // Accepts the submitted mode when it equals the current working mode. If it equals
                // that mode's parent, the current mode's name replaces it; for example, a job for
                // "P" runs as "P_Q" when working mode "P_Q" has parent "P". Anything else is
                // rejected.
                if (!printMode.Equals(_materialManager.CurrentWorkingMode.ToString()))
                {
                    var workingMode = _parameterManager.GetPrintMode(_materialManager.CurrentWorkingMode.ToString());
                    if (printMode.Equals(workingMode.ParentPrintMode))
                    {
                        printMode = workingMode.Name;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Warn,
                            $"Job submitted with printMode '{printMode}', while printer is set up for '{_materialManager.CurrentWorkingMode}'");
                        RejectNewPrintJob(StudioError.StudioRestart);
                        return StudioError.StudioRestart;
                    }
                }
                Logger.Log(LogLevel.Info,
                        $"Received new job command: HasAirPixels={hasAirPixels}, StopSlices={string.Join(", ", stopSlices ?? new int[0])}");

                // Force the platter and platform to the correct working range for production & research use
                var minimumDefaultInnermostR = _parameterManager.GetFloatValue(ParameterIDs.PrintJobInnermostR_Default_millimeters);
                var maximumDefaultBoundingR = _parameterManager.GetFloatValue(ParameterIDs.PrintJobBoundingR_Default_millimeters);

                // Values out of range are clamped to the default radii in millimetres. With a
                // minimum of 20, an innermostR of 10 becomes 26. With a maximum of 150, a
                // boundingR above 150 or below 20 becomes 149.
                if (innermostR < minimumDefaultInnermostR)
                    innermostR = minimumDefaultInnermostR + 6.0f;

                if (boundingR > maximumDefaultBoundingR || boundingR < minimumDefaultInnermostR)
                    boundingR = maximumDefaultBoundingR - 1.0f;

                // Job height is layer height times slice count, then converted from microns to
                // millimetres. For example, 25 × 400 gives 10,000 microns.
                var jobHeightMM = PrinterCalculations.MicronsToMillimeters(_parameterManager.GetPrintMode(printMode).LayerHeight *
                                                                           totalNumberOfSlices);

                // Copies are passed for the model names and the stop slices, so the metadata
                // doesn't share the arrays built from the request.
                var printJobMetadata = new PrintJobMetadata((int)totalNumberOfSlices, jobHeightMM, shift600Dpi,
                    isResumedJob, studioNewJobName, jobId, innermostR, boundingR,
                    takenDeadZoneAngle, modelNames.ToArray(), printMode, 0, hasAirPixels, stopSlices != null ? stopSlices.ToArray() : null,
                    pedestalCompletionSlice, actionAfterPedestalCompleted);


                Logger.Log(LogLevel.Info, $"Received print job: {printJobMetadata}");

                // Slices left from an earlier job are removed before subscribers are told about
                // the new job.
                ClearPrintJobData();
                SliceArrivedEvent.Reset();

                PrintJobSubmitted.RaiseEvent(this, new PrintJobEventArgs(printJobMetadata));
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown inside AddJobCommand");
                Logger.Log(ex);
                // Any exception during validation becomes InternalError, and no event is raised.
                return StudioError.InternalError;
            }

            return StudioError.NoError;
        }

        public void RejectNewPrintJob(StudioError reason)
        {
            // StopPrintJob runs on a thread-pool thread, so the rejecting RPC returns its error
            // code without waiting. It reports slice 0 as the last printed slice.
            Task.Run(
                () => { StopPrintJob(0, reason); }
            );
        }

        public void ClearPrintJobData()
        {
            // Resets the arrival signal and then drains the queue. Each dropped slice is logged.
            SliceArrivedEvent.Reset();

            if(_sliceQueue.Any())
                while (_sliceQueue.TryDequeue(out var slice))
                {
                    Logger.Log(LogLevel.Info, $"Dequeued slice: {slice}");
                }

        }

        private float GetPrintModeLayerHeight(string mode)
        {
            // GC - Verify that the provided mode exists
            var modeData = _parameterManager.GetPrintMode(mode);

            // GC - If necessary, use the current mode (instead of the default mode)
            if (modeData == null)
                modeData = _parameterManager.GetPrintMode(_materialManager.CurrentWorkingMode.ToString());

            return modeData.LayerHeight;
        }

        private IList<uint> GetPrintModes()
        {
            IList<uint> modes = new List<uint>();
            var licensedModesListFullName = _materialsLicenseApi.GetLicensedModesListFullName(_materialManager.CurrentPackage);
            var licensedModesListTag = _materialsLicenseApi.GetLicensedModesListTag(_materialManager.CurrentPackage);
            // Names and tags are paired by index, so lists of different lengths produce an empty
            // mode list.
            if (licensedModesListFullName.Length != licensedModesListTag.Length)
            {
                Logger.Log(LogLevel.Warn, "Inconsistent Licensed Mode Full Names and Tags");
                return modes;
            }

            for (var i = 0; i < licensedModesListTag.Length; ++i)
            {
                // Each tag is a 1-based bit number, so tag "3" gives 1 << 2 = 4. Non-numeric tags
                // and tags of zero or less are skipped.
                if (Int32.TryParse(licensedModesListTag[i], out var dbit) && dbit > 0)
                {
                    int modeFromLicense = 1 << (dbit - 1);
                    modes.Add((uint)modeFromLicense);
                }
            }
            return modes;
        }

        private string GetCurrrentPrintMode()
        {
            uint currentMode = 0;
            var licensedModesListFullName = _materialsLicenseApi.GetLicensedModesListFullName(_materialManager.CurrentPackage);
            var licensedModesListTag = _materialsLicenseApi.GetLicensedModesListTag(_materialManager.CurrentPackage);
            if (licensedModesListFullName.Length != licensedModesListTag.Length)
            {
                Logger.Log(LogLevel.Warn, "Inconsistent Licensed Mode Full Names and Tags");
                return currentMode.ToString();
            }

            // The current mode comes from the PrinterWorkingMode parameter, read as a WorkingMode
            // enum.
            var currentWorkingModeString = (WorkingMode)_parameterManager.GetIntegerValue(ParameterIDs.PrinterWorkingMode);
            var packagedModePrintMode = _parameterManager.GetPrintMode(currentWorkingModeString.ToString());
            // A mode with a configured parent is matched by its parent's name. Otherwise, or when
            // the mode isn't found, the enum name is used.
            var packagedModeName = packagedModePrintMode?.ParentPrintMode ??
                                   currentWorkingModeString.ToString();

            for (var i = 0; i < licensedModesListTag.Length; ++i)
            {
                if (Int32.TryParse(licensedModesListTag[i], out var dbit) && dbit > 0)
                {
                    // remove whitespace characters from current mode name
                    var unrestrictedModeName = new string(licensedModesListFullName[i].Where(c => !char.IsWhiteSpace(c)).ToArray());

                    if(packagedModeName.Equals(unrestrictedModeName))
                    {
                        // The result is the matching bit value as a decimal string; tag "2" gives
                        // "2". It is "0" when nothing matches or the lists are inconsistent.
                        currentMode = (uint)(1 << (dbit - 1));
                        break;
                    }
                }
            }
            return currentMode.ToString();
        }

        private uint GetPrinterState()
        {
            if (_stateReporter == null)
            {
                // Thrown before the try, so a missing state reporter reaches the caller as an
                // exception instead of Unknown.
                throw new InvalidOperationException("State reporter not set");
            }

            try
            {
                // Maps the application state to a protocol printer state. Only Inactive,
                // MaintenanceMode and SystemFilling go on to read the print manager's status. Any
                // state not listed gives Unknown.
                switch (_stateReporter.State)
                {
                    case ApplicationState.MachineInit:
                        return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Ready;
                    case ApplicationState.Shutdown:
                    case ApplicationState.ShutdownError:
                    case ApplicationState.MachineShutdown:
                        return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Printing;
                    case ApplicationState.ErrorInUse:
                        return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Error;
                    case ApplicationState.FatalError:
                        return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Fatal;
                    case ApplicationState.KeySwitchOff:
                        return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Cancelling;
                    case ApplicationState.Inactive:
                    case ApplicationState.MaintenanceMode:
                    case ApplicationState.SystemFilling:
                        if (_printManager == null) return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Unknown;

                        // Print-manager statuses are grouped into Idle, Ready, Printing or
                        // Cancelling, and Done maps to Error. Any status not listed gives Unknown.
                        switch (_printManager.Status)
                        {
                            case PrintManagerStatus.Ready:
                            case PrintManagerStatus.PrintJobComplete:
                                return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Idle;
                            case PrintManagerStatus.PrintJobReceived:
                            case PrintManagerStatus.HeatToPrintStart:
                                return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Ready;
                            case PrintManagerStatus.HeatToPrint:
                            case PrintManagerStatus.Starting:
                            case PrintManagerStatus.Preparing:
                            case PrintManagerStatus.Paused:
                            case PrintManagerStatus.WaitingPowderReturned:
                                return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Printing;
                            case PrintManagerStatus.FailureEnd:
                            case PrintManagerStatus.Cancelling:
                                return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Cancelling;
                            case PrintManagerStatus.Done:
                                return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Error;
                            default:
                                return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Unknown;
                        }
                    default:
                        return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Unknown;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown inside GetPrinterState");
                Logger.Log(ex);
                // Any exception while reading either state gives Unknown instead of failing the
                // status call.
                return (uint)QuavaVio.PrinterCurrentStatusMessage.Types.PrinterState.Unknown;
            }
        }

        public uint GetLastPrintedSliceNum()
        {
            Logger.Log(LogLevel.Debug, $"ZalneVik GetLastPrintedSliceNum: {_currentJobPrintedSliceCount}");
            return _currentJobPrintedSliceCount;
        }

        public void TravelComplete(int travelsCompletedThisSlice, int travelsInCurrentSlice, int currentSliceId)
        {
            // A reported count that is not above the previous one counts as the start of a new
            // slice, and the previous slice's final count is added to the total. For example, a
            // report of 1 after 4 adds 4. Two equal reports in a row also add.
            if (travelsCompletedThisSlice <= _travelsCompletedThisSlice)
            {
                // new slice
                _totalFinishedSliceTravels += (_travelsCompletedThisSlice);
            }
            _travelsCompletedThisSlice = travelsCompletedThisSlice;
            _travelsInCurrentSlice = travelsInCurrentSlice;

            // The slice id is cast to uint, so a negative id wraps around to a large value.
            _currentJobPrintedSliceCount = (uint)currentSliceId;
            Logger.Log(LogLevel.Info, $"TravelComplete: SetLastPrintedSliceNum = {_currentJobPrintedSliceCount}, _travelsCompletedThisSlice = {_travelsCompletedThisSlice}");
        }

        public void SetLastSliceId(int lastSliceId)
        {
            Logger.Log(LogLevel.Info, $"PM SetLastPrintedSliceNum: {lastSliceId}");
            // Overwrites the slice counter directly, without touching the travel counters.
            _currentJobPrintedSliceCount = (uint)lastSliceId;
        }

        public QuavaVio.TSwHwVersion GetMCBSerialNum()
        {
            var hwVersion = new QuavaVio.TSwHwVersion();
            hwVersion.HwSwName = "MCB";
            hwVersion.SwVersion = "N/A";

            var serialNumStr = string.Empty;
            try
            {
                serialNumStr = _parameterManager.GetStringValue(ParameterIDs.MachineSerialNum_Prefix);
                // The numeric part is zero-padded to four digits, so prefix "AB" and number 42
                // give "AB0042".
                serialNumStr += _parameterManager.GetIntegerValue(ParameterIDs.MachineSerialNum_numeric).ToString("D4");
                Logger.Log(LogLevel.Info, "Serial number: " + serialNumStr);
            }
            catch (Exception ex)
            {
                // On failure, "????" is appended to whatever was built, so a readable prefix is
                // kept.
                serialNumStr += "????";
                Logger.Log(LogLevel.Warn, $"Failed to get serial number {ex}. Serial number: {serialNumStr}");
            }

            hwVersion.HwVersion = serialNumStr;

            return hwVersion;
        }

        public void StopPrintJob(int lastPrintedSlice, StudioError error = StudioError.NoError)
        {
            Logger.Log(LogLevel.Info, $"Call StopPrintJob to ZalneVik with lastPrintedSliceId = {lastPrintedSlice}, error = {error}");

            // Clears only the restart-in-progress flag. The restart name stays, so later
            // submissions must still match it until PrintJobComplete clears it.
            _restartStudioJob = false;

            _currentJobPrintedSliceCount = (uint)lastPrintedSlice;

            // Releases a blocked ReportOnlineOffline call with false, which means the job was not
            // started by an online press.
            RaisePlayEvent(false);

            // IsCompleted is true only when no error is given. The message unblocks a pending
            // EndModel call, or waits in the queue for the next one.
            SignalEndModel(error == StudioError.NoError, error, lastPrintedSlice);

            CloseSliceStream();

            // Reset some variables
            PlayEvent.Reset();
            _OnlineWasPressed = false;
        }

        public void PrintJobComplete()
        {
            Logger.Log(LogLevel.Info, $"Call PrintJobComplete to ZalneVik with lastPrintedSliceId = {_currentJobPrintedSliceCount}");

            // Reports completion with the last recorded slice id instead of a passed-in value.
            SignalEndModel(true, StudioError.NoError, (int)_currentJobPrintedSliceCount);

            // Clears both the restart name and the restart flag, so any job name is accepted
            // afterwards.
            EndRestartStudioJob();

            CloseSliceStream();

            // Reset some variables
            PlayEvent.Reset();
            _OnlineWasPressed = false;
        }

        private void EndRestartStudioJob()
        {
            _studioRestartJobName = "";
            _restartStudioJob = false;
        }

        public uint GetActualNumberOfSwathsForCurrentLayer()
        {
            try
            {
                // Rounded up, so 5 completed travels at 4 per swath count as 2 swaths.
                return (uint)Math.Ceiling((double)_travelsCompletedThisSlice / GetNumTravelsPerSwath());
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown inside GetActualNumberOfSwathsForCurrentLayer");
                Logger.Log(ex);
                return 0;
            }
        }

        public uint GetTotalNumberOfSwathsForCurrentLayer()
        {
            try
            {
                // Same rounding over the total travels planned for the slice: 9 travels at 4 per
                // swath give 3.
                return (uint)Math.Ceiling((double)_travelsInCurrentSlice / GetNumTravelsPerSwath());
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown inside GetTotalNumberOfSwathsForCurrentLayer");
                Logger.Log(ex);
                return 0;
            }
        }

        public int GetNumTravelsPerSwath()
        {
            try
            {
                // Reads the working mode from the material manager. The SignalEndModel and swath
                // calculations all depend on this value.
                var printMode = _parameterManager?.GetPrintMode(_materialManager.CurrentWorkingMode.ToString());
                if (printMode == null)
                {
                    Logger.Log(LogLevel.Warn, $"printModeData = null for {_materialManager.CurrentWorkingMode}");
                    return DefaultTravelsPerSwath;
                }

                if (printMode.TravelsPerSwath <= 0)
                {
                    Logger.Log(LogLevel.Warn, $"NumTravelsPerSwath parameter is invalid: {printMode.TravelsPerSwath}, using default {DefaultTravelsPerSwath}");
                    return DefaultTravelsPerSwath;
                }
                else
                {
                    return printMode.TravelsPerSwath;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown inside GetNumTravelsPerSwath");
                Logger.Log(ex);
                // Returns 0 on an exception, unlike the null and non-positive cases, which fall
                // back to the default of 4.
                return 0;
            }
        }

        // Thread will block here until a Play event is raised.
        // Returns true if the reason for raising the event was the user pressing Play/Resume, false otherwise
        private QuavaVio.BoolMessage WaitForPlay()
        {
            // The flag marks the wait for RaisePlayEvent's log line and return value only. The
            // wait itself has no timeout.
            _waitingForPlay = true;
            Logger.Log(LogLevel.Info, "Waiting for Play event");
            PlayEvent.WaitOne();
            _waitingForPlay = false;
            Logger.Log(LogLevel.Info, "Play event was raised.");
            // _OnlineWasPressed is read after WaitOne, so it holds the value written by the
            // RaisePlayEvent call that released this thread.
            return new QuavaVio.BoolMessage { Message = _OnlineWasPressed };
        }

        // GC - Signals the play Event
        public bool RaisePlayEvent(bool onlinePressed)
        {
            _OnlineWasPressed = onlinePressed;
            // The field is volatile, and the barrier also keeps its write ahead of Set, so the
            // released waiter reads the new value.
            Thread.MemoryBarrier();
            PlayEvent.Set();

            Logger.Log(LogLevel.Info,
                _waitingForPlay
                    ? $"Thread was waiting on PlayEvent, Raising Play Event. onlinePressed = {onlinePressed}"
                    : $"No thread was waiting on PlayEvent. onlinePressed = {onlinePressed}");

            // Reports whether a thread was waiting at the time of logging. The event is set either
            // way.
            return _waitingForPlay;
        }

        // an asynchronous way to signal
        public bool SignalEndModel(bool isFinished, StudioError stopReason, int lastPrintedSlice)
        {
            // Passes use integer division, so they round down, unlike the swath getters. With 10
            // finished travels, 3 in this slice and 4 per swath, actual passes are 13/4 = 3. With
            // 4 planned in this slice, total passes are 14/4 = 3.
            var travelsPerSwath = GetNumTravelsPerSwath();
            _printStopSignals.Enqueue(
                new QuavaVio.EndOfModelMessage
                {
                    ActualNumberOfPasses = (uint)((_totalFinishedSliceTravels + _travelsCompletedThisSlice) / travelsPerSwath),
                    IsCompleted = isFinished,
                    LastPrintedSlice = lastPrintedSlice >= 0 ? (uint)lastPrintedSlice : _currentJobPrintedSliceCount,
                    StopReason =
                        new QuavaVio.StudioErrorMessage
                        {
                            StudioErrorCode = (QuavaVio.StudioErrorMessage.Types.StudioError)stopReason
                        },
                    TotalNumberOfPasses = (uint)((_totalFinishedSliceTravels + _travelsInCurrentSlice) / travelsPerSwath)
                }
            );
            // Always returns false.
            return false;
        }

        private void PutNewSliceCommand(Slice slice)
        {
            try
            {
                // A null slice throws here. The exception is caught below, so nothing is queued
                // and no signal is sent.
                Logger.Log(LogLevel.Info, $"received new slice ({slice.ColOffset},{slice.RowOffset})..(+{slice.NumCols},+{slice.NumRows})");
                Logger.Log(LogLevel.Info, "Received slice: " + slice);
                Common.UniLogger.Logging.UnifiedLogger.Log(LogLevel.Info, "Received slice: " + slice);
                // The slice is enqueued before the event is set, so a woken consumer finds it in
                // GetArrivedSlice.
                _sliceQueue.Enqueue(slice);

                Logger.Log(LogLevel.Info, $"SliceEvent: Waking up _sliceArrivedEvent, studio queue size = {_sliceQueue.Count}");
                SliceArrivedEvent.Set();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown inside PutNewSliceCommand");
                Logger.Log(ex);
            }
        }

        public bool RaiseSliceRequest()
        {
            // Returns true only when a stream is running, and only then sets SliceRequest.
            // Otherwise no waiter is released and the result is false.
            if (_bidiRunning)
            {
                Logger.Log(LogLevel.Info, "Thread was waiting on SliceRequest, Raising SliceRequest event");
                SliceRequest.Set();
                return true;
            }
            else
            {
                Logger.Log(LogLevel.Info, "No thread was waiting on SliceRequest");
                return _bidiRunning;
            }
        }

        private QuavaVio.VoidMessage WaitForSliceRequest()
        {
            Logger.Log(LogLevel.Info, " Waiting for SliceRequest event");
            // Blocks the calling gRPC thread with no timeout, until RaiseSliceRequest or
            // CloseSliceStream sets the event.
            SliceRequest.WaitOne();
            Logger.Log(LogLevel.Info, " Received SliceRequest event");
            return new QuavaVio.VoidMessage();
        }

        public Slice GetArrivedSlice(out bool success)
        {
            // Does not block. With an empty queue it returns default(Slice) and success false. The
            // printer side is expected to wait on SliceArrivedEvent first.
            if (_sliceQueue == null || !_sliceQueue.Any())
            {
                success = false;
                return default(Slice);
            }

            // TryDequeue can still fail if another consumer took the last slice after the Any
            // check. That case is logged and reported as unsuccessful.
            success = _sliceQueue.TryDequeue(out var slice);

            if (!success)
            {
                Logger.Log(LogLevel.Warn, "SliceEvent: Cannot Dequeue from slice queue, TryDequeue failed");
            }

            return success ? slice : default(Slice);
        }


        private uint GetLicensedPackageID()
        {
            try
            {
                var packages = _materialsLicenseApi.GetLicensedHaspFeatureList();
                // Uses the first licensed feature. An empty list makes First throw, which is
                // caught and reported as 0.
                return packages.First();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown inside GetLicensedPackageID");
                Logger.Log(ex);
                return 0;
            }
        }

        private IList<string> GetLicensedMaterials()
        {
            // Returns the manager's list as-is, with no copy made here.
            return _materialManager.AllLicensedMaterials;
        }

        public string PrintModeByteToName(string modeByte)
        {
            // Parses the decimal mode bitmask before the try, so a non-numeric string throws to
            // the caller instead of returning an empty name.
            int dbit = int.Parse(modeByte);
            var modeStr = new System.Text.StringBuilder(128);
            try
            {
                var licensedModesListFullName = _materialsLicenseApi.GetLicensedModesListFullName(_materialManager.CurrentPackage);
                var licensedModesListTag = _materialsLicenseApi.GetLicensedModesListTag(_materialManager.CurrentPackage);
                if (licensedModesListFullName.Length != licensedModesListTag.Length)
                {
                    Logger.Log(LogLevel.Warn, "Inconsistent Licensed Mode Full Names and Tags");
                    return "";
                }

                // Each licensed bit present in the mask is removed from it and adds its
                // whitespace-stripped name, with '_' between names in license-list order. For
                // example, mask "5" with tag "1" named "Alpha" and tag "3" named "Beta" gives
                // "Alpha_Beta".
                for (var i = 0; i < licensedModesListTag.Length; ++i)
                {
                    if (Int32.TryParse(licensedModesListTag[i], out var parsedInt) && parsedInt > 0)
                    {
                        var modeFromLicense = 1 << (parsedInt - 1);
                        if ((dbit & modeFromLicense) != 0)
                        {
                            dbit &= ~modeFromLicense;
                            if (modeStr.Length > 0)
                            {
                                modeStr.Append('_');
                            }

                            modeStr.Append(string.Concat(licensedModesListFullName[i].Where(unicode => !char.IsWhiteSpace(unicode))));
                        }
                    }
                }

                // Any bit left over is not covered by a license, and the whole name becomes empty.
                if (dbit != 0)
                {
                    Logger.Log(LogLevel.Warn, $"Following mode bits are not licensed: 0x{dbit:X}");
                    return "";
                }

                return modeStr.ToString();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown inside ModeByteToName");
                Logger.Log(ex);
                return "";
            }
        }

        //receive license info from studio
        public override Task<QuavaVio.VoidMessage> SendLicenses(QuavaVio.LicensesMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, $"Received SendLicenses From Gc client: ResearchPackageIsLicensed = {request.ResearchPackageIsLicensed}");
            // The research-license flag goes both to the printer object and to the stored
            // parameter, so both stay in step.
            _printer.IsResearchPackageLicensed = request.ResearchPackageIsLicensed;
            _parameterManager.SetValue(ParameterIDs.ResearchPackageIsLicensed, request.ResearchPackageIsLicensed, true, false);
            return Task.FromResult(new QuavaVio.VoidMessage());
        }// SendLicenses
    }//class
}//namespace
