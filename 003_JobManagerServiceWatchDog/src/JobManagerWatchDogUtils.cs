using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.ServiceModel;
using Common.LoggerWrapper;
using JobManager.Logic.Interfaces;

namespace JobManager.Service.WatchDog
{
    /// <summary>
    /// File, memory, environment and WCF helpers of the watch dog.
    /// </summary>
    public class JobManagerWatchDogUtils : IJobManagerWatchDogUtils
    {
        /// <summary>
        /// Port and path of the job manager's printer service endpoint.
        /// </summary>
        private const string PrinterServiceAddressFormat = "http://{0}:57001/PrinterService";

        private readonly IUserRoleService _userRoleService;

        public JobManagerWatchDogUtils(IUserRoleService userRoleService)
        {
            _userRoleService = userRoleService;
        }

        public bool FileExist(string fileName)
        {
            return File.Exists(fileName);
        }

        public string GetMemoryStatistic(Process proc)
        {
            proc.Refresh();
            return $"Job manager memory: working set {proc.WorkingSet64 / 1024} KB, private {proc.PrivateMemorySize64 / 1024} KB, virtual {proc.VirtualMemorySize64 / 1024} KB.";
        }

        public IPrinterService CreatePrinterService(string address)
        {
            var endpoint = new EndpointAddress(string.Format(PrinterServiceAddressFormat, address));
            return new ChannelFactory<IPrinterService>(new BasicHttpBinding(), endpoint).CreateChannel();
        }

        public void LogEnvironmentData(ICommonLoggerWrapper logger)
        {
            var isAdministrator = _userRoleService.IsUserInRole(new WindowsPrincipal(WindowsIdentity.GetCurrent()), WindowsBuiltInRole.Administrator);
            logger.Info($"OS: {Environment.OSVersion}, 64-bit: {Environment.Is64BitOperatingSystem}, CLR: {Environment.Version}, processors: {Environment.ProcessorCount}");
            logger.Info($"Machine: {Environment.MachineName}, user: {Environment.UserDomainName}\\{Environment.UserName}, administrator: {isAdministrator}");
        }
    }
}
