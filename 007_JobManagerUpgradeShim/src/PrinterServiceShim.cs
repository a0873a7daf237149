/*
 * Answers requests on the four printer service interfaces with fixed replies, keeping no job, file
 * or printer state. The only state is the machine name, display name and id, all set in the
 * constructor and read only by the name and unique-id queries. Because the class runs as one
 * shared instance, every client gets the same id until the process restarts. Each method ignores
 * its parameters, so call order never changes a reply. Lists come back empty rather than null, and
 * job and upload operations report not found or failure.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using JobManager.Logic.Interfaces;
using JobManager.Logic;
using Common.Data.Messages;
using Common.Data.Enums;
using Common.Data.Helpers.General;
using Common.Data.Helpers.Resins;

namespace JobManager.UpgradeShim
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public partial class PrinterServiceShim :IPrinterConnectivity, IPrinterService, IPrinterData, IPrinterQueue
    {
        /// <summary>
        /// These three fields are set once in the constructor and never changed, so concurrent
        /// calls on the single instance read stable values.
        /// </summary>
        private readonly string _printerName;
        private readonly string _printerDisplayName;
        private readonly string _printerId;
        public PrinterServiceShim(string printerName, string printerDisplayName)
        {
            // Null or empty input falls back to a fixed default name; for example, Program passes
            // "" when no argument is given, so both names become the default.
            _printerName = string.IsNullOrEmpty(printerName) ? "Brisavia J750": printerName;
            _printerDisplayName = string.IsNullOrEmpty(printerDisplayName) ? "Brisavia J750": printerDisplayName;
            // A new GUID is made for each instance, so clients see the same unique id for the life
            // of the host and a different one after a restart.
            _printerId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Delegates with empty strings so both names take the fixed default.
        /// </summary>
        public PrinterServiceShim()
            :this(string.Empty,string.Empty)
        {
        }

        /// <summary>
        /// Returns an empty tank list, not null, so callers can enumerate it without a null check.
        /// </summary>
        public GetResinTankStatusResult GetResinTanksStatus(GetResinTankStatusParameters parameters)
        {
            return new GetResinTankStatusResult() { ResinsTanks = new List<ResinTank>() };
        }

        public PrinterStatusResult GetPrinterStatus()
        {
            // Always reports Unrecoverable, whatever has been called before.
            return new PrinterStatusResult{PrinterStatus = ePrinterStatus.Unrecoverable};
        }

        public GetPrinterCustomValuesResult GetPrinterCustomValues()
        {
            return new GetPrinterCustomValuesResult();
        }

        public ReadEmbeddedParametersResult ReadEmbeddedParameters(ReadEmbeddedParametersParameters parameters)
        {
            // Version and IP address are empty strings rather than null.
            return new ReadEmbeddedParametersResult
            {
                EMParameters = new EmbeddedParameters()
                {
                    Version = "",
                    EmbeddedIpAddress =  ""
                }
            };
        }

        public ReadLicenseInfoResult ReadLicenseInfo(ReadLicenseInfoParameters parameters)
        {
            // The license lists no resins or supports; both lists are empty, not null.
            return new ReadLicenseInfoResult()
            {
                licenseInfoClass = new LicenseInfoClass()
                {
                    AvailableResins = new List<MaterialResin>(),
                    AvailableSupports = new List<SupportResin>()
                }
            };
        }

        public GetJobsListResult GetJobList(GetJobsListParameters parameters)
        {
            // The job list is always empty, which matches the NotFound replies the per-job
            // commands below return.
            return new GetJobsListResult()
            {
                Result = new List<JobDescriptorExtern>()
            };
        }

        /// <summary>
        /// No job is queued during the upgrade: job commands find none, there is no status,
        /// snapshot or history, and no file is taken.
        /// </summary>
        public JobOperationResult JobStop(JobSpecificBaseParameters parameters)
        {
            return new JobOperationResult { Result = eErrorCode.NotFound };
        }

        public JobOperationResult JobRestart(JobSpecificRestartParameters parameters)
        {
            return new JobOperationResult { Result = eErrorCode.NotFound };
        }

        public JobOperationResult JobResume(JobSpecificResumeParameters parameters)
        {
            return new JobOperationResult { Result = eErrorCode.NotFound };
        }

        public JobDeleteResult JobDelete(JobDeleteParameters parameters)
        {
            return new JobDeleteResult { Result = eErrorCode.NotFound };
        }

        public JobOperationResult JobMoveUp(JobSpecificBaseParameters parameters)
        {
            return new JobOperationResult { Result = eErrorCode.NotFound };
        }

        public JobOperationResult JobMoveDown(JobSpecificBaseParameters parameters)
        {
            return new JobOperationResult { Result = eErrorCode.NotFound };
        }

        public JobSpoolerStatusResult GetJobStatus(JobSpecificBaseParameters parameters)
        {
            return new JobSpoolerStatusResult();
        }

        public JobSnapshotResult GetJobSnapshot(JobSpecificBaseParameters parameters)
        {
            return new JobSnapshotResult();
        }

        public ClearQueueResult ClearQueue(ClientData parameters)
        {
            // Clearing reports NoError, unlike the per-job commands, since there is never anything
            // in the queue to remove.
            return new ClearQueueResult { Result = eErrorCode.NoError };
        }

        public ReadPrinterHistoryResult ReadPrinterHistoryData(ReadPrinterHistoryParameters parameters)
        {
            // History comes back with an empty set list and an empty watermark, not null.
            return new ReadPrinterHistoryResult
            {
                PrinterHistoryParameters = new PrinterHistoryParameters { PrinterHistoryParametersSetData = new List<PrinterHistoryParameters.PrinterHistoryParametersSet>() },
                WaterMark = ""
            };
        }

        public UploadFileResult UploadFromUSB(UploadFromUSBParameters parameters)
        {
            // Upload always fails with GeneralError and an empty token, so no file token ever
            // exists for later calls.
            return new UploadFileResult { ErrorCode = eUploadFileError.GeneralError, FileToken = "", OperationSucceeded = false };
        }

        public BasicOperationResult BuildTrayFromFile(BuildTrayBasicParameters parameters)
        {
            // Building a tray always fails; the message matches UploadFromUSB never producing a
            // file.
            return new BasicOperationResult { IsSuccess = false, JobId = "", ErrorMessage = "No file was uploaded." };
        }

        public bool IsAlive()
        {
            // Liveness is reported as true whether or not the host is otherwise usable.
            return true;
        }

        public string GetApiVersion()
        {
            // A fixed API version string is returned exactly as written.
            return "31.12.35.4861";
        }

        public string GetServerInstalledVersion()
        {
            return "";
        }

        public KeepAliveResult KeepAlive(KeepAliveParameters parameters)
        {
            return new KeepAliveResult()
            {
                IsAlive = true
            };
        }

        /// <summary>
        /// These explicit interface members are reachable only through IPrinterService, that is,
        /// the PrinterService endpoint.
        /// </summary>
        GetPrinterUniqueIdResult IPrinterService.GetPrinterUniqueId()
        {
            return new GetPrinterUniqueIdResult
            {
                UniqueId = _printerId
            };
        }

        GetPrinterTypeIdResult IPrinterService.GetPrinterTypeId()
        {
            // The type id is a fixed -1, independent of the configured name.
            return new GetPrinterTypeIdResult
            {
                TypeId = -1
            };
        }

        GetPrinterNameResult IPrinterService.GetPrinterName()
        {
            // Both names come from the constructor, after any default substitution.
            return new GetPrinterNameResult
            {
                MachineName = _printerName,
                MachineDisplayName = _printerDisplayName
            };
        }
    }
}
