// Stands in for JobManager.Logic's PrinterService (the job manager's WCF service over the connected printer): an idle printer with no jobs.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Common.Data.Enums;
using Common.Data.Helpers.General;
using Common.Data.Helpers.Resins;
using Common.Data.Messages;
using JobManager.Logic.Interfaces;

namespace JobManager.Logic
{
    /// <summary>
    /// Serves the four job manager contracts, answering as an idle printer with no jobs.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class PrinterService : IPrinterService, IPrinterConnectivity, IPrinterData, IPrinterQueue
    {
        public PrinterService(bool isCorruptedDB)
        {
        }

        public bool IsAlive()
        {
            return true;
        }

        public string GetApiVersion()
        {
            return typeof(IPrinterService).Assembly.GetName().Version.ToString();
        }

        public string GetServerInstalledVersion()
        {
            return string.Empty;
        }

        public KeepAliveResult KeepAlive(KeepAliveParameters parameters)
        {
            return new KeepAliveResult { IsAlive = true };
        }

        public GetPrinterUniqueIdResult GetPrinterUniqueId()
        {
            return new GetPrinterUniqueIdResult { UniqueId = string.Empty };
        }

        public GetPrinterTypeIdResult GetPrinterTypeId()
        {
            return new GetPrinterTypeIdResult { TypeId = -1 };
        }

        public GetPrinterNameResult GetPrinterName()
        {
            return new GetPrinterNameResult { MachineName = Environment.MachineName, MachineDisplayName = Environment.MachineName };
        }

        public GetResinTankStatusResult GetResinTanksStatus(GetResinTankStatusParameters parameters)
        {
            return new GetResinTankStatusResult { ResinsTanks = new List<ResinTank>() };
        }

        public PrinterStatusResult GetPrinterStatus()
        {
            return new PrinterStatusResult { PrinterStatus = ePrinterStatus.Idle };
        }

        public UploadFileResult UploadFromUSB(UploadFromUSBParameters parameters)
        {
            // No spooler behind it, so no file is taken.
            return new UploadFileResult { ErrorCode = eUploadFileError.GeneralError, FileToken = string.Empty, OperationSucceeded = false };
        }

        public BasicOperationResult BuildTrayFromFile(BuildTrayBasicParameters parameters)
        {
            return new BasicOperationResult { IsSuccess = false, JobId = string.Empty, ErrorMessage = "No file was uploaded." };
        }

        public GetPrinterCustomValuesResult GetPrinterCustomValues()
        {
            return new GetPrinterCustomValuesResult();
        }

        public ReadEmbeddedParametersResult ReadEmbeddedParameters(ReadEmbeddedParametersParameters parameters)
        {
            return new ReadEmbeddedParametersResult { EMParameters = new EmbeddedParameters { Version = string.Empty, EmbeddedIpAddress = string.Empty } };
        }

        public ReadLicenseInfoResult ReadLicenseInfo(ReadLicenseInfoParameters parameters)
        {
            return new ReadLicenseInfoResult
            {
                licenseInfoClass = new LicenseInfoClass { AvailableResins = new List<MaterialResin>(), AvailableSupports = new List<SupportResin>() }
            };
        }

        public ReadPrinterHistoryResult ReadPrinterHistoryData(ReadPrinterHistoryParameters parameters)
        {
            return new ReadPrinterHistoryResult
            {
                PrinterHistoryParameters = new PrinterHistoryParameters { PrinterHistoryParametersSetData = new List<PrinterHistoryParameters.PrinterHistoryParametersSet>() },
                WaterMark = string.Empty
            };
        }

        public GetJobsListResult GetJobList(GetJobsListParameters parameters)
        {
            return new GetJobsListResult { Result = new List<JobDescriptorExtern>() };
        }

        // The queue is empty: every job named is not found, and there is no status or snapshot to give.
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
            return new ClearQueueResult { Result = eErrorCode.NoError };
        }
    }
}
