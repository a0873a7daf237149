/*
 * Keeps a local copy of a remote job manager's print queue and brings it into line with the
 * printer's own state, while also passing single calls through to the job manager's web-service
 * clients. A background worker runs JmPollThread every PollInterval. Each pass checks the
 * connection, polls the printer through the command handler, and fetches the active and history
 * job lists into the shared JobQueueState. It then calls ResolveJobConflicts, which deletes
 * job-manager jobs or clears resumable printer jobs when the two sides disagree. The public job
 * operations turn a numeric job id into the job's guid using the last polled lists, so their
 * results depend on how recent the last poll was. The poll thread and callers share _queueState,
 * the connection and empty-queue flags, and the pending delete request, with no locking between
 * them.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceModel;
using System.IO;
using JobManagerService;
using System.Xml.Linq;
using Common.Business.Interfaces.Managers;
using Common.Services;
using Jaldetia.Common.Utilities.Logging;
using Common.JobManagerClient.Utils;
using Common.JobManagerClient;
using Common.JobManagerClient.Interfaces;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Errors;
using Common.Utilities;
using System.Net;
using System.Security.Cryptography;


namespace Common.Business.Managers
{
    public class JobQueueManager : IJobQueueManager
    {
        #region Delegates/Constants/Fields/Properties

        private const string LocalPrinterQueueAddress =
            "http://localhost:57001/PrinterQueue";

        private const string LocalPrinterConnectivityAddress =
            "http://localhost:57001/PrinterConnectivity";

        private const string LocalPrinterDataClientAddress =
            "http://localhost:57001/PrinterData";

        /// <summary>
        /// Any value that fails IsValidLocalHostOrIpAddress falls back to the fixed local address.
        /// So null, an empty string or a host name such as "printer1" all resolve to the localhost
        /// endpoint.
        /// </summary>
        private static string PrinterQueueAddress(string jobManagerIpAddress) => 
            IsValidLocalHostOrIpAddress(jobManagerIpAddress) ? $"http://{jobManagerIpAddress}:57001/PrinterQueue" : LocalPrinterQueueAddress;

        private static string PrinterConnectivityAddress(string jobManagerIpAddress) =>
            IsValidLocalHostOrIpAddress(jobManagerIpAddress) ? $"http://{jobManagerIpAddress}:57001/PrinterConnectivity" : LocalPrinterConnectivityAddress;

        private static string PrinterDataClientAddress(string jobManagerIpAddress) =>
            IsValidLocalHostOrIpAddress(jobManagerIpAddress) ? $"http://{jobManagerIpAddress}:57001/PrinterData" : LocalPrinterDataClientAddress;


        /// <summary>
        /// Passed as the macAddress argument by the id-based job operations, the poll, the status
        /// and snapshot queries and the file upload. Methods that take their own macAddress
        /// parameter send the caller's value instead.
        /// </summary>
        private const string MacAddress = "00-30-64-41-C7-3A";
        private const int MaxSize = 67108864;
        private const int PollInterval = 2000;  // 2 sec

        private const int ActiveJobsFilter = 0;   // All jobs with JobStatusHistory1 in one of ‘Ready’, ‘Printing’, ‘Error’, ‘Undefined’, ‘Stopped’, ‘Loading’, ‘Loaded’, ‘New’
        private const int JobHistoryFilter = 100;  // Job manager will return only jobs with status in ‘Deleted’, ‘Ready’, ‘PartialSuccess’, ‘Success’ limited to this number

        /// <summary>
        /// Only the three-proxy constructor assigns these, and every other constructor chains to
        /// it, so all calls share one client per service for the life of the manager.
        /// </summary>
        private readonly PrinterQueueClient _queueClientProxy;
        private readonly PrinterConnectivityClient _queueConnectivityProxy;
        private readonly PrinterDataClient _queueDataClientProxy;

        /// <summary>
        /// These are read on the poll thread, so they must be set before polling starts. The
        /// two-handler constructors assign them before RunWorkerAsync, and StartPollJmThread checks
        /// them.
        /// </summary>
        private ICommandHandler _commandHandler;
        private IErrorHandler _errorHandler;

        /// <summary>
        /// Readonly, so only a constructor can set it. The single-IP constructor creates it without
        /// starting it, and the two-handler constructors subscribe and start it themselves.
        /// </summary>
        private readonly BackgroundWorker _pollJmThread;

        /// <summary>
        /// ZalneVik common jobs queue state
        /// </summary>
        private JobQueueState _queueState;

        /// <summary>
        /// Settable so that an instance built from an IP address can get its handlers afterwards,
        /// before StartPollJmThread is called.
        /// </summary>
        public ICommandHandler CommandHandler { get => _commandHandler; set => _commandHandler = value; }
        public IErrorHandler ErrorHandler { get => _errorHandler; set => _errorHandler = value; }

        /// <summary>
        ///  true if the GC process is alive
        /// </summary>
        [Description("true if the GC process is alive")]
        public bool IsZalneVikConnected { get => _isZalneVikConnected; set => _isZalneVikConnected = value; } 
        /// <summary>
        /// Written on the poll thread, first from IsAlive and then again by each GetJobList call.
        /// After a poll it is true only if both job-list fetches succeeded.
        /// </summary>
        private bool _isZalneVikConnected;

        /// <summary>
        /// true if the Active job queue is empty. updated in pollJm
        /// </summary>
        [Description("true if the Active job queue is empty. updated in pollJm")]
        public bool IsGCActiveQueueEmpty { get => _isQueueEmpty; }
        /// <summary>
        /// Recomputed on every poll from the length of the active job list, so an empty or failed
        /// fetch reads as an empty queue.
        /// </summary>
        private bool _isQueueEmpty;

        /// <summary>
        /// this is true once first job handled by GC is printed on the printer
        /// </summary>
        private bool _isZalneVikFirstJobStarted;

        /// <summary>
        /// The status of the current job at the previous poll. PollJm compares it with the new
        /// status so that it only acts once a job has been seen as "Stopped" on two polls in a row.
        /// </summary>
        private string _curJobStatus;

        #endregion Delegates/Constants/Fields/Properties

        #region Constructor/Destructor


        /// <summary>
        /// Production constructor. It builds all three clients against the local endpoints, since
        /// no address is given, then validates the handlers and starts polling at once.
        /// </summary>
        public JobQueueManager(
            ICommandHandler commandHandler,
            IErrorHandler errorHandler): this(InitializeQueueClient(), InitializeQueueConnectivity(), InitializeQueueDataClient())
        {
            // The checks run after the chained constructor has already created the clients, so a
            // null handler still throws, but only after the clients are built.
            if (commandHandler == null) throw new ArgumentNullException(nameof(commandHandler));
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));

            _commandHandler = commandHandler;
            ErrorHandler = errorHandler;
            _curJobStatus = "";

            // Cancellation is enabled so that a caller holding the worker can stop the loop.
            // JmPollThread checks CancellationPending once per cycle.
            _pollJmThread = new BackgroundWorker { WorkerSupportsCancellation = true };
            _pollJmThread.DoWork += JmPollThread;
            _pollJmThread.RunWorkerAsync();
        }

        /// <summary>
        /// Constructor typically used for unit tests etc that uses  non-real commandHandler, errorHanldler and services
        /// </summary>
        public JobQueueManager(
            ICommandHandler commandHandler,
            IErrorHandler errorHandler,
            PrinterQueueClient queueClientProxy,
            PrinterConnectivityClient queueConnectivityProxy,
            PrinterDataClient queueDataClient,
            BackgroundWorker worker,
            JobQueueState queueState) : this(queueClientProxy, queueConnectivityProxy, queueDataClient)
        {
            // Every field the poll thread reads is assigned before RunWorkerAsync, because the
            // worker may begin its first cycle straight away.
            _commandHandler = commandHandler;
            ErrorHandler = errorHandler;
            _curJobStatus = "";
            _pollJmThread = worker;
            _queueState = queueState;

            _pollJmThread.DoWork += JmPollThread;
            _pollJmThread.RunWorkerAsync();
        }


        /// <summary>
        /// This constructor for unit tests, need to call StartPollJmThread
        /// </summary>
        public JobQueueManager(
            PrinterQueueClient queueClientProxy,
            PrinterConnectivityClient queueConnectivityProxy,
            PrinterDataClient queueDataClientProxy)
        {
            // Stores the proxies and nothing else. Handlers, state and the worker are not set
            // here.
            _queueClientProxy = queueClientProxy;
            _queueConnectivityProxy = queueConnectivityProxy;
            _queueDataClientProxy = queueDataClientProxy;
        }

        /// <summary>
        /// Builds clients against the given job manager address, with the local endpoints as the
        /// fallback. It creates an idle worker; handlers must then be set through the properties
        /// before StartPollJmThread.
        /// </summary>
        public JobQueueManager(string jobManagerIpAddress) :
            this(InitializeQueueClient(jobManagerIpAddress), InitializeQueueConnectivity(jobManagerIpAddress), InitializeQueueDataClient(jobManagerIpAddress))
        {
            _curJobStatus = "";
            _pollJmThread = new BackgroundWorker { WorkerSupportsCancellation = true };

        }

        #endregion Constructor/Destructor

        #region Public Methods


        /// <summary>
        /// Subscribes JmPollThread and starts the worker. Calling it a second time adds a second
        /// subscription, and BackgroundWorker throws InvalidOperationException if the worker is
        /// still busy.
        /// </summary>
        public void StartPollJmThread()
        {
            // Uses ArgumentNullException with the field name so that a missing handler is reported
            // before any background work begins.
            if (_commandHandler == null) throw new ArgumentNullException(nameof(_commandHandler));
            if (_errorHandler == null) throw new ArgumentNullException(nameof(_errorHandler));


            _pollJmThread.DoWork += JmPollThread;
            _pollJmThread.RunWorkerAsync();
        }

        #endregion Public Methods

        #region Private Methods


        private static bool IsValidLocalHostOrIpAddress(string ipAddress)
        {
            if (ipAddress == null)
                return false;

            if (ipAddress.Equals("localhost", StringComparison.OrdinalIgnoreCase))
                return true;

            if (IPAddress.TryParse(ipAddress, out _))
            {
                return ipAddress.Count(c => c == '.') == 3;
            }

            return false;
        }

        /// <summary>
        /// Reads an endpoint address by name from a client config file, looking first beside the
        /// client assembly and then in the application base directory. It returns null if no file
        /// is found, no endpoint matches, the endpoint has no address, or reading throws.
        /// </summary>
        private static string GetEndpointAddressFromJobManagerConfig(string endpointName)
        {
            try
            {
                var dllLocation = Path.GetDirectoryName(typeof(PrinterQueueClient).Assembly.Location);
                var configPath = Path.Combine(dllLocation, "JobManagerClient.dll.config");

                if (!File.Exists(configPath))
                {
                    configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JobManagerClient.dll.config");
                    if (!File.Exists(configPath))
                        return null;
                }

                var doc = XDocument.Load(configPath);

                var endpoint = doc.Descendants("endpoint")
                                  .FirstOrDefault(e => (string)e.Attribute("name") == endpointName);

                return endpoint?.Attribute("address")?.Value;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The three Initialize methods differ only in the address builder and the client type. A
        /// null address, the default, yields the localhost endpoint.
        /// </summary>
        private static PrinterQueueClient InitializeQueueClient(string jobManagerIpAddress = null)
        {
            // All three clients use the same limits, MaxSize: 64 MiB (64 × 1024 × 1024).
            var basicHttpBinding = new BasicHttpBinding
            {
                MaxBufferPoolSize = MaxSize,
                MaxBufferSize = MaxSize,
                MaxReceivedMessageSize = MaxSize,
                ReaderQuotas =
                {
                    MaxStringContentLength = MaxSize,
                    MaxArrayLength = MaxSize,
                    MaxDepth = MaxSize,
                    MaxBytesPerRead = MaxSize
                }
            };
            var endpoint = new EndpointAddress(PrinterQueueAddress(jobManagerIpAddress));

            // Logs the resolved endpoint at trace level, which shows whether the fallback address
            // was chosen.
            Logger.Log(LogLevel.Trace, $"Use PrinterQueueAddress = {endpoint}");

            return new PrinterQueueClient(basicHttpBinding, endpoint);
        }

        /// <summary>
        /// Same 64 MiB binding limits as the queue client. Only the endpoint path and client type
        /// differ.
        /// </summary>
        private static PrinterConnectivityClient InitializeQueueConnectivity(string jobManagerIpAddress = null)
        {
            var basicHttpBinding = new BasicHttpBinding
            {
                MaxBufferPoolSize = MaxSize,
                MaxBufferSize = MaxSize,
                MaxReceivedMessageSize = MaxSize,
                ReaderQuotas =
                {
                    MaxStringContentLength = MaxSize,
                    MaxArrayLength = MaxSize,
                    MaxDepth = MaxSize,
                    MaxBytesPerRead = MaxSize
                }
            };
            var endpoint = new EndpointAddress(PrinterConnectivityAddress(jobManagerIpAddress));

            Logger.Log(LogLevel.Trace, $"Use PrinterConnectivityAddress = {endpoint}");

            return new PrinterConnectivityClient(basicHttpBinding, endpoint);
        }

        /// <summary>
        /// Same 64 MiB binding limits as the queue client. Only the endpoint path and client type
        /// differ.
        /// </summary>
        private static PrinterDataClient InitializeQueueDataClient(string jobManagerIpAddress = null)
        {
            var basicHttpBinding = new BasicHttpBinding
            {
                MaxBufferPoolSize = MaxSize,
                MaxBufferSize = MaxSize,
                MaxReceivedMessageSize = MaxSize,
                ReaderQuotas =
                {
                    MaxStringContentLength = MaxSize,
                    MaxArrayLength = MaxSize,
                    MaxDepth = MaxSize,
                    MaxBytesPerRead = MaxSize
                }
            };
            var endpoint = new EndpointAddress(PrinterDataClientAddress(jobManagerIpAddress));

            Logger.Log(LogLevel.Trace, $"Use PrinterDataClientAddress = {endpoint}");

            return new PrinterDataClient(basicHttpBinding, endpoint);
        }

        /// <summary>
        /// Loops until cancellation, with one sync every PollInterval (2000 ms). An exception in
        /// one poll cycle is logged and the loop continues with the next cycle.
        /// </summary>
        private void JmPollThread(object sender, DoWorkEventArgs e)
        {
            // Thread to poll the Jm about the status, and get the jobs list.
            // calls all the interface functions setting the firmware state machine
            var worker = sender as BackgroundWorker;
            // The handler is only subscribed to BackgroundWorker instances, and the cast is needed
            // to read CancellationPending.
            if (worker == null) throw new InvalidOperationException("Sender is not BackgroundWorker");
            while (worker.CancellationPending == false)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                // IsAlive runs first, but PollJm overwrites the same flag through GetJobList, so
                // the value left after a cycle comes from the job-list fetches.
                try
                {
                    _isZalneVikConnected = IsAlive();

                    PollJm();
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Trace, "Polling the job manager failed.");
                    Logger.Log(ex.Message);
                }

                // The sleep comes after each cycle, including failed ones, so a job manager that
                // is down is retried every 2000 ms. A cancellation request can therefore take up
                // to one sleep plus one cycle to take effect.
                Thread.Sleep(PollInterval);
            }
        } // end module

        private void PollJm()
        {
            JobData currentJob;

            // The printer is polled before the job lists are fetched, so printerState can be
            // slightly older than the queue data it is compared with.
            var printerState = _commandHandler.Poll();

            var activeJobs = GetJobList(MacAddress, ActiveJobsFilter, true, out currentJob);
            // Records whether the active-list fetch succeeded, since the history fetch below
            // overwrites the same flag.
            var activeJobsFetched = _isZalneVikConnected;
            _queueState.ActiveJobsQueue = activeJobs;

            // Cancels the printer's PrepareForReady only when all of these hold: the job manager
            // reports the current job as "Stopped" on two polls in a row, one of its two previous
            // statuses was "Ready", and the printer is in PrepareForReady.
            if (currentJob != null)
            {
                // sync just in case the stop was called outside of the app.
                // note, can't do this with resume b/c the job manager can return "resuming"
                // for a status

                if ((_curJobStatus == currentJob.JobStatus) &&
                    (printerState.ApplicationState == ApplicationState.PrepareForReady) &&
                    (currentJob.JobStatus == "Stopped") &&
                    ((currentJob.JobStatusHistory1 == "Ready") || currentJob.JobStatusHistory2 == "Ready"))
                {
                    Logger.Log(LogLevel.Trace, "Cancelling PrepareForReady");
                    if (CanExecute(CommandType.Cancel))
                        _commandHandler.Cancel(false);
                }
                // Updated only when a current job exists, so a poll with no current job keeps the
                // last known status.
                _curJobStatus = currentJob.JobStatus;
            }

            // Must be stored before the history fetch, because that call reuses currentJob as its
            // out argument and always resets it to null.
            _queueState.CurrentJob = currentJob;

            var jobHistory = GetJobList(MacAddress, JobHistoryFilter, true, out currentJob);
            // A failed active fetch followed by a successful history fetch would otherwise leave
            // the flag true. As a result, the flag ends a poll true only if both fetches
            // succeeded.
            if (!activeJobsFetched)
                _isZalneVikConnected = false;
            _queueState.JobHistoryQueue = jobHistory;
            // Reverses the stored array in place, since it is the same array that GetJobList
            // returned, so history callers get the fetched order reversed.
            Array.Reverse(_queueState.JobHistoryQueue);
            
            _isQueueEmpty = _queueState.ActiveJobsQueue.Length == 0;
            // Stays 0 when the queue is empty or no job has queue order 1. ResolveJobConflicts
            // treats 0 as "no first job", and every branch there that uses gcCurrentJob requires a
            // non-zero id.
            uint zalnevikFirstJobId = 0;
            if (_isQueueEmpty)
            {
                _isZalneVikFirstJobStarted = false;
            }
            else if (_queueState.CurrentJob != null)
            {
                zalnevikFirstJobId = _queueState.CurrentJob.JobId;

                _isZalneVikFirstJobStarted = _queueState.CurrentJob.IsPrintingStarted;
            }
            ResolveJobConflicts(printerState, zalnevikFirstJobId);
        }

        /// <summary>
        /// Drives the printer to match the job manager's current job when the printer is "Idle" or
        /// "Ready". A "Ready" job sends PlayPrint if the printer is "Ready", or Pause if it is
        /// "Idle" and a GUI resume was requested. A "Stopped" or "Error" job with a GUI resume
        /// calls JobResume. It returns early if there is no current job or the command handler
        /// refuses the button event.
        /// </summary>
        public void UpdateCurrentJob(bool isResumeJobFromGui)
        {
            var curJobData = _queueState.CurrentJob;

            if (curJobData == null)
                return;

            var printerState = _commandHandler.Poll();
            var curSystemState = printerState.SystemState;

            if ((curSystemState == "Idle") || (curSystemState == "Ready"))
            {
                if (curJobData.JobStatus == "Ready")
                {
                    if (curSystemState == "Ready")
                    {
                        // Cyclone move to Ready when home was performed,
                        // need to send player button, to move it to preheat.
                        Logger.Log(LogLevel.Trace, "Ready to PlayPrint");
                        if (CanExecute(CommandType.PlayPauseButtonEvent))
                            _commandHandler.GlobalButtonEvent(ButtonAction.PlayPrint, "");
                        else
                            return;
                    }
                    else if (isResumeJobFromGui)
                    {
                        if (CanExecute(CommandType.PlayPauseButtonEvent))
                        {
                            Logger.Log(LogLevel.Trace, $"Calling buttonAction: {ButtonAction.Pause}");
                            _commandHandler.GlobalButtonEvent(ButtonAction.Pause, "");
                        }
                        else
                            return;
                    }
                }
                else if (((curJobData.JobStatus == "Stopped") || (curJobData.JobStatus == "Error")) && isResumeJobFromGui)
                {
                    Logger.Log(LogLevel.Trace, "Resuming job");
                    JobResume(0);
                }
            }
        }

        /// <summary>
        /// Runs only while connected, and after the poll has stored fresh queue state. The
        /// generic-dongle check runs on its own. The remaining cases form a chain in which only the
        /// first match acts: the printer has a current print job, it has a resumable job, the first
        /// queued job had started but the printer is "Idle", or a pending delete request matches
        /// the first job and the printer is "Idle".
        /// </summary>
        private void ResolveJobConflicts(IPrinterState printerState, uint zalnevikFirstJobId)
        {
            if (IsZalneVikConnected)
            {
                IPrintJob cycloneCurrentPrintJob = printerState.CurrentPrintJob;
                IJobData gcCurrentJob = _queueState.CurrentJob;
                IResumeStudioJob cycloneCurResumeJob = printerState.ResumeStudioJob;
                
                // remove the generic donogle case
                if (_commandHandler.IsDongleGeneric() && (!_isQueueEmpty) && (zalnevikFirstJobId != 0))
                {
                    Logger.Log(LogLevel.Trace, $"Deleting ZalneVik job: {gcCurrentJob.JobName}, " +
                        $"because no license to print job with zalnevikFirstJobId = {zalnevikFirstJobId}");

                    ErrorHandler.OnError(this, new Common.Services.ErrorEventArgs(CycloneErrorsAlerts.GenericDonglePrintAttempt.Code));

                    // Each delete path clears the pending GUI delete request first, so it cannot
                    // fire again later against a different first job.
                    if (RequestDeleteForJobId != 0)
                        RequestDeleteForJobId = 0;

                    JobDelete(gcCurrentJob.Guid);
                }

                if (cycloneCurrentPrintJob != null)
                {
                    uint cycloneCurrentJobId = printerState.CurrentPrintJob.JobId;

                    // Deletes the queue's first job only when both ids are non-zero and differ,
                    // and the printer's job owner is the literal "Cyclone". For example, printer
                    // job 12 and first queued job 7 with that owner leads to deleting job 7.
                    if ((!_isQueueEmpty) && (cycloneCurrentJobId > 0) && (zalnevikFirstJobId > 0)
                        && (cycloneCurrentJobId != zalnevikFirstJobId) && (cycloneCurrentPrintJob.Owner == "Cyclone"))
                    {
                        // if GC is connected to the printer and the the job ids don't match
                        // and Cyclone does not currently own the print job (e.g. Cyclone initiated), then delete the GC job.

                        Logger.Log(LogLevel.Trace, $"Deleting ZalneVik job: {gcCurrentJob.JobName}, " +
                            $"because Cyclone and ZalneVik have different job ids: zalnevikFirstJobId = {zalnevikFirstJobId}, cycloneJobId = {cycloneCurrentJobId}");

                        if (RequestDeleteForJobId != 0)
                            RequestDeleteForJobId = 0;

                        JobDelete(gcCurrentJob.Guid);
                    }
                }
                else if (cycloneCurResumeJob != null)
                {
                    uint cycloneResumableJobId = cycloneCurResumeJob.JobId;
                    // check if Resumable job still exists on Cyclone
                    if (_isQueueEmpty)
                    {
                        // GC queue is empty, clear the mess
                        Logger.Log(LogLevel.Trace, $"Clearing resumable Cyclone job: {cycloneCurResumeJob.JobName}, " +
                            $"because ZalneVik queue is empty" );

                        _commandHandler.CleanResumableJob(cycloneResumableJobId);
                    }
                    else if((cycloneResumableJobId > 100) &&(cycloneResumableJobId != zalnevikFirstJobId))
                    {
                        // Resumable job is from Cyclone, not GC, and doesn't match the first job in the queue
                        Logger.Log(LogLevel.Trace, $"Clearing resumable Cyclone job: {cycloneCurResumeJob.JobName}, " +
                            $"because Cyclone resumableJobId = {cycloneResumableJobId} is not equal to ZalneVikJobId = {zalnevikFirstJobId}");

                        _commandHandler.CleanResumableJob(cycloneResumableJobId);
                    }

                }
                else if ((zalnevikFirstJobId > 0) && _isZalneVikFirstJobStarted && printerState.SystemState == "Idle")
                {
                    // GC job printed on Cyclone, but Cyclone doesn't have any job - delete the GC job

                    Logger.Log(LogLevel.Trace, $"Deleting ZalneVik job: {gcCurrentJob.JobName}, " +
                        $"because Cyclone has no info about the Printing zalnevikFirstJobId = {zalnevikFirstJobId}");

                    if (RequestDeleteForJobId != 0)
                        RequestDeleteForJobId = 0;

                    JobDelete(gcCurrentJob.Guid);
                }
                else if ((zalnevikFirstJobId > 0) && (_requestDeleteForJobId > 0) &&
                    (_requestDeleteForJobId == zalnevikFirstJobId) && printerState.SystemState == "Idle")
                {
                    // User request to stop the job from the GUI. Once Cyclone went to Idle, clear the request and delete the job

                    Logger.Log(LogLevel.Trace, $"Perform requested Delete of ZalneVik job: {gcCurrentJob.JobName}");

                    RequestDeleteForJobId = 0;

                    JobDelete(gcCurrentJob.Guid);
                }
            }
        }

        #endregion Private Methods

        #region IPrinterFirmware Methods



        /// <summary>
        /// The synchronous pass-throughs below catch every exception and return a fallback value
        /// instead: false, an empty string, -1, null or ERROR_CLIENT_EXCEPTION. Their Async
        /// counterparts return the client task directly, so faults surface to the awaiting caller.
        /// </summary>
        public bool IsAlive()
        {
            try
            {
                return _queueClientProxy.IsAlive();
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the arrays stored by the last poll, not a fresh fetch. These are null until the
        /// first successful poll stores them.
        /// </summary>
        public IJobData[] GetCurrentJobs(bool isHistory)
        {
            return isHistory ? _queueState.JobHistoryQueue : _queueState.ActiveJobsQueue;
        }

        public IJobData GetCurrentJob(bool isHistory)
        {
            return _queueState.CurrentJob;
        }

        public Task<bool> IsAliveAsync()
        {
            return _queueClientProxy.IsAliveAsync();
        }

        public string GetApiVersion()
        {
            try
            {              
                return _queueClientProxy.GetApiVersion();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        public Task<string> GetApiVersionAsync()
        {
            return _queueClientProxy.GetApiVersionAsync();
        }

        public string GetServerInstalledVersion()
        {
            try
            {
                return _queueClientProxy.GetServerInstalledVersion();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        public Task<string> GetServerInstalledVersionAsync()
        {
            return _queueClientProxy.GetServerInstalledVersionAsync();
        }

        public bool KeepAlive(string macAddress)
        {
            try
            {
                return _queueClientProxy.KeepAlive(macAddress);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public Task<KeepAliveResult> KeepAliveAsync(string macAddress)
        {
            return _queueClientProxy.KeepAliveAsync(macAddress);
        }

        public string GetPrinterUniqueId()
        {
            try
            {
                return _queueClientProxy.GetPrinterUniqueId();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        public Task<GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync()
        {
            return _queueClientProxy.GetPrinterUniqueIdAsync();
        }

        /// <summary>
        /// Returns -1 when the call throws, so callers must treat a negative id as a failure.
        /// </summary>
        public int GetPrinterTypeId()
        {
            try
            {
                return _queueClientProxy.GetPrinterTypeId();
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        public Task<GetPrinterTypeIdResult> GetPrinterTypeIdAsync(GetPrinterTypeIdRequest request)
        {
            return _queueClientProxy.GetPrinterTypeIdAsync();
        }

        /// <summary>
        /// Both out values are set to null when the call throws, which satisfies the out rule on
        /// that path.
        /// </summary>
        public bool GetPrinterName(out string machineDisplayName, out string machineName)
        {
            try
            {              
                return _queueClientProxy.GetPrinterName(out machineDisplayName, out machineName);
            }
            catch (Exception ex)
            {
                machineDisplayName = null;
                machineName = null;

                return false;
            }
        }

        public Task<GetPrinterNameResult> GetPrinterNameAsync(GetPrinterNameRequest request)
        {
            return _queueClientProxy.GetPrinterNameAsync(request);
        }

        public Stream GetSupportFiles()
        {
            try
            {
                return _queueClientProxy.GetSupportFiles();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public Task<Stream> GetSupportFilesAsync()
        {
            return _queueClientProxy.GetSupportFilesAsync();
        }



        /// <summary>
        /// Unlike its neighbours, this has no catch, so client exceptions reach the caller.
        /// </summary>
        public Stream GetPrinterFilesZipped(string[] pathsToCollect, ulong watermark)
        {
            return _queueClientProxy.GetPrinterFilesZipped(pathsToCollect, watermark);
        }

        public Task<GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(string[] pathsToCollect, ulong watermark)
        {
            return _queueClientProxy.GetPrinterFilesZippedAsync(pathsToCollect, watermark);
        }


        /// <summary>
        /// Moves the job down one place before stopping it. The result of the move is discarded,
        /// and only the stop result is returned.
        /// </summary>
        public eErrorCode JobStop(uint jobId)
        {
            try
            {
                // The id is resolved against the last polled lists. An unknown id gives an empty
                // guid, which is still sent to the job manager.
                string jobToken = FindJobGuidById(jobId);

                Logger.Log(LogLevel.Trace, $"Requesting JobManager to stop job: jobId = {jobId}, guid = {jobToken}.");

                _queueClientProxy.JobMoveDown(jobToken, MacAddress);
                return _queueClientProxy.JobStop(jobToken, MacAddress);
            }
            catch (Exception ex)
            {
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<JobOperationResult> JobStopAsync(string jobToken, string macAddres)
        {
            return _queueClientProxy.JobStopAsync(jobToken, macAddres);
        }

        public eErrorCode JobRestart(uint jobId)
        {
            try
            {
                string jobToken = FindJobGuidById(jobId);

                Logger.Log(LogLevel.Trace, $"Requesting JobManager to restart job: jobId = {jobId}, guid = {jobToken}.");

                // MacAddress is passed both as the host name and as the macAddress argument.
                return _queueClientProxy.JobRestart(MacAddress, jobToken, MacAddress);
            }
            catch (Exception ex)
            {
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<JobOperationResult> JobRestartAsync(string hostName, string jobToken, string macAddress)
        {
            return _queueClientProxy.JobRestartAsync(hostName, jobToken, macAddress);
        }


        /// <summary>
        /// If user taps "Print" on the screen, jobId of the current job should be 0.
        /// Resume is from the slice reported by the printer's resumable job, or from the first slice
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        public eErrorCode JobResume(uint jobId)
        {
            // Resumes the current job from the last poll; the jobId argument is not used to choose
            // the job. A null current job throws inside the try and returns
            // ERROR_CLIENT_EXCEPTION.
            uint resumeFromSlice;

            try
            {
                var state = _commandHandler.Poll();
                // Uses the slice from the printer's resumable job if there is one, otherwise 0.
                // For example, a resumable job at slice 240 resumes from 240, and no resumable job
                // resumes from 0.
                resumeFromSlice = (uint)(state.ResumeStudioJob != null ? state.ResumeStudioJob.ResumeJobAtSlice : 0);

                Logger.Log(LogLevel.Trace, $"Requesting JobManager to resume current job from Slice = {resumeFromSlice}");

                return _queueClientProxy.JobResume(_queueState.CurrentJob.Guid, resumeFromSlice, MacAddress);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Trace, "Job Manager operation failed");
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<JobOperationResult> JobResumeAsync(string jobToken, uint sliceNo, string macAddress)
        {
            return _queueClientProxy.JobResumeAsync(jobToken, sliceNo, macAddress);
        }

        public eErrorCode JobSetNewStartDelay(string jobToken, int newStartTime, string macAddress)
        {
            try
            {
                return _queueClientProxy.JobSetNewStartDelay(jobToken, newStartTime, macAddress);
            }
            catch (Exception ex)
            {
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<JobOperationResult> JobSetNewStartDelayAsync(string jobToken, int newStartTime, string macAddress)
        {
            return _queueClientProxy.JobSetNewStartDelayAsync(jobToken, newStartTime, macAddress);
        }

        /// <summary>
        /// Private guid-based overload used by ResolveJobConflicts and ClearGCQueue. Unlike the id
        /// overload, it does not log.
        /// </summary>
        private eErrorCode JobDelete(string guid)
        {
            try
            {
                return _queueClientProxy.JobDelete(MacAddress, guid);
            }
            catch (Exception ex)
            {
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public eErrorCode JobDelete(uint jobId)
        {
            try
            {
                string jobToken = FindJobGuidById(jobId);

                Logger.Log(LogLevel.Trace, $"Requesting JobManager to delete job: jobId = {jobId}, guid = {jobToken}.");
                return _queueClientProxy.JobDelete(MacAddress, jobToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Trace, "Job Manager operation failed");
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<JobDeleteResult> JobDeleteAsync(string macAddress, string jobId)
        {
            return _queueClientProxy.JobDeleteAsync(macAddress, jobId);
        }

        /// <summary>
        /// Only records the id. ResolveJobConflicts performs the delete on a later poll, once the
        /// printer is "Idle" and the id is the first queued job. A newer request replaces an older
        /// one.
        /// </summary>
        public void RequestJobDelete(uint jobId)
        {
            RequestDeleteForJobId = jobId;
            Logger.Log(LogLevel.Trace, $"Add request to delete job: jobId = {jobId}.");
        }

        public eErrorCode JobMoveUp(uint jobId)
        {
            try
            {
                string jobToken = FindJobGuidById(jobId);

                Logger.Log(LogLevel.Trace, $"Requesting JobManager to move up job: jobId = {jobId}, guid = {jobToken}.");
                return _queueClientProxy.JobMoveUp(jobToken, MacAddress);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Trace, "Job Manager operation failed");
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<JobOperationResult> JobMoveUpAsync(string jobToken, string macAddress)
        {
            return _queueClientProxy.JobMoveUpAsync(jobToken, macAddress);
        }

        public eErrorCode JobMoveDown(uint jobId)
        {
            try
            {
                string jobToken = FindJobGuidById(jobId);

                Logger.Log(LogLevel.Trace, $"Requesting JobManager to move down job: jobId = {jobId}, guid = {jobToken}.");
                return _queueClientProxy.JobMoveDown(jobToken, MacAddress);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Trace, "Job Manager operation failed");
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<JobOperationResult> JobMoveDownAsync(string jobToken, string macAddress)
        {
            return _queueClientProxy.JobMoveDownAsync(jobToken, macAddress);
        }

        public eErrorCode JobMoveTop(string jobToken, string macAddress)
        {
            try
            {
                return _queueClientProxy.JobMoveTop(jobToken, macAddress);
            }
            catch (Exception ex)
            {
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<JobOperationResult> JobMoveTopAsync(string jobToken, string macAddress)
        {
            return _queueClientProxy.JobMoveTopAsync(jobToken, macAddress);
        }

        public eErrorCode JobMoveBottom(string jobToken, string macAddress)
        {
            try
            {
                return _queueClientProxy.JobMoveBottom(jobToken, macAddress);
            }
            catch (Exception ex)
            {
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<JobOperationResult> JobMoveBottomAsync(string jobToken, string macAddress)
        {
            return _queueClientProxy.JobMoveBottomAsync(jobToken, macAddress);
        }

        /// <summary>
        /// Builds the job list from one GetJobList call, one printer-history read, and one status
        /// call per job. With the history filter, only entries whose QueueOrder is -1 are kept.
        /// With the active filter, the entry with QueueOrder 1 becomes currentJob.
        /// </summary>
        private JobData[] GetJobList(string macAddress, int? numberOfArchivedJobs, bool fetchSnapshots, out JobData currentJob)
        {
            currentJob = null;
            var listOfJobData = new List<JobData>();
            JobDescriptorExtern[] response;

            try
            {
                response = _queueClientProxy.GetJobList(macAddress, numberOfArchivedJobs, fetchSnapshots);

                string failReason = string.Empty;
                // Read once per fetch and shared by all jobs. Each job's materials are the history
                // entries whose Id equals its TrayId.
                PrinterHistoryParameters printerResponse = _queueDataClientProxy.ReadPrinterHistoryData(ref failReason, int.MaxValue, macAddress);

                // A null response returns an empty array, so callers that take Length of the
                // result, as PollJm does with ActiveJobsQueue, can rely on it.
                if (response == null)
                    return listOfJobData.ToArray();

                foreach (var desc in response)
                {
                    //Filter by the Queue Order more efficiency
                    if ((desc.QueueOrder != -1) && (numberOfArchivedJobs == JobHistoryFilter))
                    {
                        continue;
                    }
                    var status = _queueClientProxy.GetJobStatus(desc.TrayId, macAddress);
                    var jobMaterialsInfo = printerResponse.PrinterHistoryParametersSetData.Where(j => j.Id == desc.TrayId).ToList();
                    var jobData = ZalneVikAdapter.BuildJobData(desc, status, jobMaterialsInfo);

                    // With any other filter, currentJob stays null, which PollJm depends on when
                    // it reuses the variable.
                    if (desc.QueueOrder == 1 && numberOfArchivedJobs == ActiveJobsFilter)
                        currentJob = jobData;

                    listOfJobData.Add(jobData);
                }

                // Reached only if every call succeeded. On an exception, the jobs built so far are
                // still returned and the flag is set to false.
                _isZalneVikConnected = true;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Trace, "Fetching Job list failed.");
                Logger.Log(ex.Message);
                _isZalneVikConnected = false;
            }

            return listOfJobData.ToArray();
        }

        public IJobData GetCurrentJob()
        {
            return _queueState.CurrentJob;
        }

        public Task<GetJobsListResult> GetJobListAsync(string macAddress, int? numberOfArchivedJobs, bool fetchSnapshots)
        {
            return _queueClientProxy.GetJobListAsync(macAddress, numberOfArchivedJobs, fetchSnapshots);
        }

        public JobDescriptorExtern[] GetJobsWithStatusList(string macAddress, int? numberOfArchivedJobs, bool fetchSnapshots)
        {
            try
            {
                return _queueClientProxy.GetJobsWithStatusList(macAddress, numberOfArchivedJobs, fetchSnapshots);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public Task<GetJobsListResult> GetJobsWithStatusListAsync(string macAddress, int? numberOfArchivedJobs, bool fetchSnapshots)
        {
            return _queueClientProxy.GetJobsWithStatusListAsync(macAddress, numberOfArchivedJobs, fetchSnapshots);
        }

        public JobStatusExtern GetJobStatus(string jobToken)
        {
            try
            {
                return _queueClientProxy.GetJobStatus(jobToken, MacAddress);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public Task<JobSpoolerStatusResult> GetJobStatusAsync(string jobToken, string macAddress)
        {
            return _queueClientProxy.GetJobStatusAsync(jobToken, macAddress);
        }

        public JobSnapshotStream GetJobSnapshot(string jobToken)
        {
            try
            {
                return _queueClientProxy.GetJobSnapshot(jobToken, MacAddress);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public Task<JobSnapshotResult> GetJobSnapshotAsync(string jobToken, string macAddress)
        {
            return _queueClientProxy.GetJobSnapshotAsync(jobToken, macAddress);
        }

        /// <summary>
        /// Without history, deletes each job in the last polled active list in order and stops at
        /// the first result other than NO_ERROR or the direct-print code. It returns the last
        /// result, so a null or empty list returns ERROR_JOB_NOT_FOUND.
        /// </summary>
        public eErrorCode ClearGCQueue(bool withHistory)
        {
            if (withHistory)
                return ClearQueue();

            var queue = _queueState.ActiveJobsQueue;
            var retVal = eErrorCode.ERROR_JOB_NOT_FOUND;

            if(queue != null)
            {
                foreach(var job in queue)
                {
                    retVal = JobDelete(job.Guid);
                    if ((retVal != eErrorCode.NO_ERROR) && (retVal != eErrorCode.ERROR_JOBTOKEN_IS_PART_OF_A_DIRECT_PRINT_REQUEST))
                    {
                        break;
                    }
                }
            }

            return retVal;
        }

        public eErrorCode ClearQueue()
        {
            try
            {
                return _queueClientProxy.ClearQueue(MacAddress);
            }
            catch (Exception ex)
            {
                return eErrorCode.ERROR_CLIENT_EXCEPTION;
            }
        }

        public Task<ClearQueueResult> ClearQueueAsync(string macAddress)
        {
            return _queueClientProxy.ClearQueueAsync(macAddress);
        }

        #endregion IPrinterFirmware Methods

        #region Protected/Private Methods

        /// <summary>
        /// Wraps the command handler's check so that every refused command is logged at debug level
        /// before the caller skips it.
        /// </summary>
        private bool CanExecute(CommandType commandType)
        {
            if (_commandHandler.CanExecute(commandType))
                return true;
            else
            {
                Logger.Log(LogLevel.Debug, $"Received {commandType}, NOT VALID IN CURRENT STATE");
                return false;
            }
        }

        /// <summary>
        /// Id 0 means the current job from the last poll. Otherwise it searches the active list and
        /// then the history list, and returns an empty string if neither has the id.
        /// SingleOrDefault throws if a list holds the id twice, and callers catch that as
        /// ERROR_CLIENT_EXCEPTION.
        /// </summary>
        private string FindJobGuidById(uint id)
        {
            if (0 == id)
                return _queueState.CurrentJob.Guid;

            var job = _queueState.ActiveJobsQueue.SingleOrDefault(job => job.JobId == id);

            if(job == null)
                job = _queueState.JobHistoryQueue.SingleOrDefault(job => job.JobId == id);

            return (null != job ? job.Guid : "");
        }
        #endregion Protected/Private Methods


        /// <summary>
        /// A two-step load: upload the file through the connectivity client, then build a tray from
        /// the temporary file name it returns, using the local host name and the given job name. It
        /// returns false if either step reports failure. The numeric arguments are passed as they
        /// stand.
        /// </summary>
        public bool printFromFile(string filePath, string name)
        {

            Logger.Log(LogLevel.Trace, "Loading file " + filePath + " from USB");

            string fileNameAfterSaveToLocalTemporaryFile;
            string model_name;
            string fail_reason;
            bool status;
            eUploadFileError res = _queueConnectivityProxy.UploadFromUSB(filePath, out fileNameAfterSaveToLocalTemporaryFile, out status);

            if (false == status)
            {
                Logger.Log(LogLevel.Trace, $"Loading file {filePath} failed, error {res}");
                return false;
            }


            Logger.Log(LogLevel.Trace, "Building tray from " + fileNameAfterSaveToLocalTemporaryFile);
            status = _queueConnectivityProxy.BuildTrayFromFile(
                    MacAddress,
                    fileNameAfterSaveToLocalTemporaryFile,
                    3,
                    System.Net.Dns.GetHostName(),
                    name,
                    0, 0, 0, 1, out model_name, out fail_reason);

            if (false == status)
            {

                Logger.Log(LogLevel.Trace, "Building tray from " + filePath + " failed");
                return false;
            }

            return true;
        }

        /// <summary>
        /// sets manual buttons to show
        /// </summary>
        /// <param name="stopEnable"></param>
        /// <param name="printEnable"></param>
        /// <param name="resumeEnable"></param>
        /// <returns></returns>
        public bool GetJobStatusAction(out bool stopEnable, out bool printEnable, out bool resumeEnable, bool isResumeJobFromGui)
        {
            var currentJob = _queueState.CurrentJob;
            string jobStatus = currentJob == null ? "" : currentJob.JobStatus;
            var printerState = _commandHandler.Poll();
            var systemState = printerState.SystemState;

            stopEnable = false;
            printEnable = false;
            resumeEnable = false;

            if ((systemState == "Printing") && (jobStatus != "Stopped") && (jobStatus != "Stopping"))
            {
                stopEnable = true;
            }
            else if (((systemState == "Idle") || (systemState == "Ready")) && ((jobStatus == "Ready") && !((systemState == "Ready") && (jobStatus == "Ready"))))
            {
                // we don't want to show play when the printer has just homed and it's ready to preheat
                printEnable = true;
            }
            else if (((systemState == "Idle") || (systemState == "Ready"))
                && ((jobStatus == "Error") || (jobStatus == "Stopped")))
            {
                resumeEnable = true;
            }

            // If Printer in idle and jobStatus is ready, don't resume job
            if ((systemState == "Idle") && (jobStatus == "Ready") && isResumeJobFromGui)
            {
                isResumeJobFromGui = false;
            }

            return isResumeJobFromGui;
        }

        /// <summary>
        /// Builds a bit mask from the job status, the printer state and the queue position. Since
        /// shift binds tighter than &amp;, bit 0x02 or 0x20 is set only when the printer is "Ready"
        /// or "Idle". For example, a "Stopped" job at position 3 with the printer "Idle" gives
        /// 0x02|0x04|0x08 = 0x0E, and a "Ready" job at position 1 gives 0x38.
        /// </summary>
        public int GetJobInfoAction(string jobStatus, int jobPosition)
        {
            int properties = 0;
            var printerState = _commandHandler.Poll();
            var systemState = printerState.SystemState;
            int readyIdle = (systemState == "Ready") || (systemState == "Idle") ? 1 : 0;

            switch (jobStatus)
            {
                case "Printing":
                    properties |= 0x01;
                    break;
                case "Stopped":
                case "Error":
                    properties |= (0x02 & readyIdle << 1);
                    properties |= 0x04;
                    properties |= 0x08;
                    break;
                case "Ready":
                    properties |= 0x08;
                    properties |= 0x10;
                    properties |= (0x20 & readyIdle << 5);
                    break;
                default:
                    properties = 0;
                    break;
            }

            // The position bits are added after the switch, so even an unknown status gets 0x04
            // for position -1 or 0x08 for positions above 1.
            if (jobPosition == -1)
            {
                properties |= 0x04;
            }
            else if (jobPosition > 1)
            {
                properties |= 0x08;
            }

            return properties;
        }

        /// <summary>
        /// Returns an empty list when there is no current job, so callers never receive null from
        /// this path.
        /// </summary>
        public List<KeyValuePair<string, float>> GetCurrentJobMaterialsInfo()
        {
            List<KeyValuePair<string, float>> _results = new List<KeyValuePair<string, float>>();

            var currentJob = _queueState.CurrentJob;
            if (currentJob != null)
                _results = currentJob.MaterialsInfo;

            return _results;
        }

        /// <summary>
        /// Holds the pending delete request from RequestJobDelete. 0 means none, and job id 0
        /// cannot be requested.
        /// </summary>
        private uint _requestDeleteForJobId;
        private uint RequestDeleteForJobId
        {
            get => _requestDeleteForJobId;
            set
            {
                // Logs only real changes, so the repeated clearing in ResolveJobConflicts stays
                // quiet.
                if (_requestDeleteForJobId != value)
                {
                    _requestDeleteForJobId = value;
                    Logger.Log(LogLevel.Trace, $"Change RequestDeleteForJobId to {value}");
                }
            }
        }
    }
}
