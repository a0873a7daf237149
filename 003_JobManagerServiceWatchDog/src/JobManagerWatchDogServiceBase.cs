using System;
using System.ServiceProcess;
using Common.LoggerWrapper;

namespace JobManager.Service.WatchDog
{
    /// <summary>
    /// Runs the watch dog as a Windows service.
    /// </summary>
    public class JobManagerWatchDogServiceBase : ServiceBase
    {
        private readonly ICommonLoggerWrapper _logger;
        private readonly IJobManagerWatchDog _jobManagerWatchDog;

        public JobManagerWatchDogServiceBase(ICommonLoggerWrapper logger, IJobManagerWatchDog jobManagerWatchDog, string serviceName)
        {
            _logger = logger;
            _jobManagerWatchDog = jobManagerWatchDog;
            ServiceName = serviceName;
        }

        protected override void OnStart(string[] args)
        {
            _logger.Debug("Job manager watch dog service is starting...");
            if (!_jobManagerWatchDog.StartService())
            {
                throw new InvalidOperationException("Job manager watch dog failed to start.");
            }
        }

        protected override void OnStop()
        {
            _logger.Debug("Job manager watch dog service is stopping...");
            _jobManagerWatchDog.StopService();
        }
    }
}
