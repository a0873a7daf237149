/*
 * Declares the contracts that Program registers in its Windsor container: locating and launching
 * the job manager executable, the watchdog's start and stop pair, helper checks and logging, and
 * process, thread and role operations. Keeping them as interfaces lets each dependency be swapped.
 */
using System;
using System.Diagnostics;
using JobManager.Logic.Interfaces;

namespace JobManager.Service.WatchDog
{
    public interface IJobManagerExecutableInfoProvider
    {
        string GetAssemblyName();

        string GetAssemblyPath();
    }

    public interface IJobManagerLauncher
    {
        /// <summary>
        /// The default empty string launches with no arguments. GetLastLaunchedProcess returns the
        /// process from the most recent launch.
        /// </summary>
        void LaunchJobManager(string commandLineArguments = "");
        Process GetLastLaunchedProcess();
    }

    public interface IJobManagerWatchDog
    {
        /// <summary>
        /// A false result makes the interactive console run wait ten seconds and exit without
        /// calling StopService.
        /// </summary>
        bool StartService();

        void StopService();
    }

    public interface IJobManagerWatchDogUtils
    {
        bool FileExist(string fileName);
        string GetMemoryStatistic(Process proc);
        IPrinterService CreatePrinterService(string address);
        void LogEnvironmentData(Common.LoggerWrapper.ICommonLoggerWrapper _logger);
    }

    public interface IProcessInvoker
    {
        void WaitForExit(Process process);
        void KillProcess(Process process);
        /// <summary>
        /// Starts the executable in the active console session rather than in the service's own
        /// session.
        /// </summary>
        Process StartProcessInCurrentConsoleSession(string executablePath, string commandLineArgs = "");
    }

    public interface IThreadInvoker
    {
        System.Threading.Thread CreateThread(System.Threading.ThreadStart start, string name, System.Threading.ThreadPriority priority);
        void Start(System.Threading.Thread thread);
        void Sleep(TimeSpan timeSpan);
        void WaitOne(System.Threading.AutoResetEvent autoResetEvent, TimeSpan timeSpan);
        bool KeepJobManagerUp();
    }

    public interface IUserRoleService
    {
        bool IsUserInRole(System.Security.Principal.WindowsPrincipal principal, System.Security.Principal.WindowsBuiltInRole role);
    }
}
