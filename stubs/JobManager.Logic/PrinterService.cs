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

        public GetJobsListResult GetJobList(GetJobsListParameters parameters)
        {
            return new GetJobsListResult { Result = new List<JobDescriptorExtern>() };
        }
    }
}
