using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Common.LoggerWrapper;
using Common.Shared;
using JobManager.Logic.Utils.Mutexes;

namespace JobManager.Service.WatchDog
{
    /// <summary>
    /// Keeps the job manager running: launches it when no process holds its mutex, relaunches it
    /// when it exits or stops answering, and logs its memory use.
    /// </summary>
    public class JobManagerWatchDog : IJobManagerWatchDog
    {
        /// <summary>
        /// Tells a relaunched job manager that the previous one ended (025 reads it).
        /// </summary>
        private const string RestartArgument = "/JM_restart_";
        private const int LoggerDefaultMaxRaygunErrors = 1000;

        private readonly ICommonLoggerWrapper _logger;
        private readonly IConfigurationWrapper _configurationWrapper;
        private readonly IJobManagerExecutableInfoProvider _executableInfoProvider;
        private readonly IJobManagerLauncher _launcher;
        private readonly IJobManagerWatchDogUtils _utils;
        private readonly IProcessInvoker _processInvoker;
        private readonly IMutexManagementService _mutexManagementService;
        private readonly IThreadInvoker _threadInvoker;
        private readonly AutoResetEvent _stopWatchEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent _stopMemoryEvent = new AutoResetEvent(false);
        private volatile bool _isStopping;

        public JobManagerWatchDog(ICommonLoggerWrapper logger, IConfigurationWrapper configurationWrapper, IJobManagerExecutableInfoProvider executableInfoProvider, IJobManagerLauncher launcher,
            IJobManagerWatchDogUtils utils, IProcessInvoker processInvoker, IMutexManagementService mutexManagementService, IThreadInvoker threadInvoker)
        {
            _logger = logger;
            _configurationWrapper = configurationWrapper;
            _executableInfoProvider = executableInfoProvider;
            _launcher = launcher;
            _utils = utils;
            _processInvoker = processInvoker;
            _mutexManagementService = mutexManagementService;
            _threadInvoker = threadInvoker;
        }

        public bool StartService()
        {
            _logger.StampStart();
            try
            {
                var settings = _configurationWrapper.AppSettings;
                LoggerConfigure.InitLoggerPath(Path.Combine(settings[ConfigurationConstants.LoggerFolder], settings[ConfigurationConstants.LoggerFileName]), LoggerDefaultMaxRaygunErrors);
                _utils.LogEnvironmentData(_logger);

                var executablePath = _executableInfoProvider.GetAssemblyPath();
                if (!_utils.FileExist(executablePath))
                {
                    _logger.Error($"Job manager executable '{executablePath}' does not exist.");
                    return false;
                }

                _isStopping = false;
                StartCheckThread("JobManagerWatch", ConfigurationConstants.CheckJobManagerCommunicationIntervalInMiliseconds, _stopWatchEvent, WatchJobManager);
                StartCheckThread("JobManagerMemory", ConfigurationConstants.CheckJobManagerMemoryIntervalInMiliseconds, _stopMemoryEvent, LogJobManagerMemory);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Fatal("Failed to start the job manager watch dog:", ex);
                return false;
            }
            finally
            {
                _logger.StampEnd();
            }
        }

        public void StopService()
        {
            _logger.StampStart();
            _isStopping = true;
            _stopWatchEvent.Set();
            _stopMemoryEvent.Set();
            _logger.StampEnd();
        }

        /// <summary>
        /// Runs the check at once and then after every interval (milliseconds, from the setting) until stopped.
        /// </summary>
        private void StartCheckThread(string name, string intervalSettingKey, AutoResetEvent stopEvent, Action check)
        {
            var interval = TimeSpan.FromMilliseconds(int.Parse(_configurationWrapper.AppSettings[intervalSettingKey]));
            var thread = _threadInvoker.CreateThread(() =>
            {
                while (_threadInvoker.KeepJobManagerUp() && !_isStopping)
                {
                    try
                    {
                        check();
                    }
                    catch (Exception ex)
                    {
                        _logger.Fatal(ex);
                    }

                    _threadInvoker.WaitOne(stopEvent, interval);
                }
            }, name, ThreadPriority.Normal);
            _threadInvoker.Start(thread);
        }

        private void WatchJobManager()
        {
            var process = _launcher.GetLastLaunchedProcess();
            if (process != null && !process.HasExited)
            {
                if (IsJobManagerAnswering())
                {
                    return;
                }

                _logger.Error("Job manager does not answer, killing it.");
                _processInvoker.KillProcess(process);
                _processInvoker.WaitForExit(process);
            }

            // Started by someone else: it is running, though not ours to watch.
            if (_mutexManagementService.GetMutexOwner(Constants.JobManagerMutexName) != MutexOwnership.DoesNotExist)
            {
                return;
            }

            _launcher.LaunchJobManager(process == null ? string.Empty : RestartArgument + process.ExitCode);
        }

        private bool IsJobManagerAnswering()
        {
            var printerService = _utils.CreatePrinterService(_configurationWrapper.AppSettings[ConfigurationConstants.JobManageIPToCheckCommunicationWith]);
            try
            {
                return printerService.IsAlive();
            }
            catch (Exception ex)
            {
                _logger.Error($"Job manager communication check failed: {ex.Message}");
                return false;
            }
            finally
            {
                (printerService as ICommunicationObject)?.Abort();
            }
        }

        private void LogJobManagerMemory()
        {
            var process = _launcher.GetLastLaunchedProcess();
            if (process != null && !process.HasExited)
            {
                _logger.Info(_utils.GetMemoryStatistic(process));
            }
        }
    }
}
