using System.Diagnostics;
using Common.LoggerWrapper;

namespace JobManager.Service.WatchDog
{
    /// <summary>
    /// Starts the job manager program in the user's console session and remembers its process.
    /// </summary>
    public class JobManagerLauncher : IJobManagerLauncher
    {
        private readonly IJobManagerExecutableInfoProvider _executableInfoProvider;
        private readonly IProcessInvoker _processInvoker;
        private readonly ICommonLoggerWrapper _logger;
        private Process _lastLaunchedProcess;

        public JobManagerLauncher(IJobManagerExecutableInfoProvider executableInfoProvider, IProcessInvoker processInvoker, ICommonLoggerWrapper logger)
        {
            _executableInfoProvider = executableInfoProvider;
            _processInvoker = processInvoker;
            _logger = logger;
        }

        public void LaunchJobManager(string commandLineArguments = "")
        {
            var executablePath = _executableInfoProvider.GetAssemblyPath();
            _logger.Info($"Launching job manager '{executablePath}' {commandLineArguments}");
            _lastLaunchedProcess = _processInvoker.StartProcessInCurrentConsoleSession(executablePath, commandLineArguments);
        }

        public Process GetLastLaunchedProcess()
        {
            return _lastLaunchedProcess;
        }
    }
}
