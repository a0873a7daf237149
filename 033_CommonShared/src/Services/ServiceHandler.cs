/*
 * Controls one Windows service by name. An instance wraps a ServiceController and offers start,
 * stop and restart, each of which waits for the target state within a timeout and reports the
 * outcome as a bool. The static Install and Uninstall methods run the .NET installer engine on an
 * assembly through ManagedInstallerClass.InstallHelper. They then call IsInstalled to decide the
 * result from the live service list. Uninstall first stops a running service through a temporary
 * instance. Most failures are logged through Logger and turned into false; the constructor logs
 * and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Jaldetia.Common.Utilities.Logging;
using System.Configuration.Install;
using System.IO;

namespace Common.Shared.Services
{
    public class ServiceHandler : IDisposable
    {
        /// <summary>
        /// These are the default waits. The restart budget equals the stop and start defaults added
        /// together: 15000 + 2000 = 17000 ms.
        /// </summary>
        private const int StartTimeoutInMilliseconds = 2000;
        private const int StopTimeoutInMilliseconds = 15000;
        private const int RestartTimeoutInMilliseconds = 17000;

        public ServiceHandler(string serviceName)
        {
            try
            {
                ServiceController = new ServiceController(serviceName);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Info, $"ServiceHandler failed: {e}");
                throw;
            }
        }

        /// <summary>
        /// After Dispose the controller is null, so reading this throws NullReferenceException.
        /// </summary>
        public bool IsUp => ServiceController.Status == ServiceControllerStatus.Running;

        private ServiceController ServiceController { get; set; }


        /// <summary>
        /// This sends the start request, then blocks until the service reports Running or the
        /// timeout passes. WaitForStatus throws on timeout, and the catch turns that into a
        /// Critical log entry and false. Starting a service that is already running also throws, so
        /// that also yields false. The "exiting" log line is reached only on failure, because
        /// success returns inside the try.
        /// </summary>
        public bool Start(int timeoutInMilliseconds = StartTimeoutInMilliseconds)
        {
            Logger.Log(LogLevel.Info, $"entering into ServiceHandler.Start");
            try
            {
                ServiceController.Start();
                ServiceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(timeoutInMilliseconds));

                return ServiceController.Status == ServiceControllerStatus.Running;
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Critical, $"ServiceHandler.Start failed: {e}");
            }
            Logger.Log(LogLevel.Info, $"exiting from ServiceHandler.Start");
            
            return false;
        }

        public bool Start(TimeSpan timeoutInTimeSpan)
        {
            // The cast truncates fractional milliseconds, so 1.9 ms becomes 1.
            return Start((int) timeoutInTimeSpan.TotalMilliseconds);
        }

        /// <summary>
        /// This follows the same pattern as Start, but waits for the Stopped state with a 15 s
        /// default and logs failures at Info level.
        /// </summary>
        public bool Stop(int timeoutInMilliseconds = StopTimeoutInMilliseconds)
        {
            Logger.Log(LogLevel.Info, $"entering from ServiceHandler.Stop");
            try
            {
                ServiceController.Stop();
                ServiceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(timeoutInMilliseconds));

                return ServiceController.Status == ServiceControllerStatus.Stopped;
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Info, $"ServiceHandler.Stop failed:{e}");
            }
            Logger.Log(LogLevel.Info, $"exiting from ServiceHandler.Stop");
            
            return false;
        }

        public bool Stop(TimeSpan timeoutInTimeSpan)
        {
            return Stop((int)timeoutInTimeSpan.TotalMilliseconds);
        }

        /// <summary>
        /// This stops the service, then starts it with whatever remains of one shared budget. For
        /// example, with a budget of 17000 ms and a stop that takes 4200 ticks, Start gets 12800
        /// ms. Subtracting the tick counts stays correct across a TickCount wrap because int
        /// arithmetic is unchecked by default. The method returns true only if both steps succeed,
        /// and a failed stop skips the start.
        /// </summary>
        public bool Restart(int timeoutInMilliseconds = RestartTimeoutInMilliseconds)
        {
            Logger.Log(LogLevel.Info, $"entering into ServiceHandler.Restart");
            bool stopped;
            try
            {
                var startTick = Environment.TickCount;
                stopped = Stop(TimeSpan.FromMilliseconds(timeoutInMilliseconds));
                if (stopped)
                    stopped = Start(TimeSpan.FromMilliseconds(timeoutInMilliseconds - (Environment.TickCount - startTick)));
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Info, $"ServiceHandler.Restart failed: {e}");
                stopped = false;
            }
            Logger.Log(LogLevel.Info, $"exiting into ServiceHandler.Restart");

            return stopped;
        }

        public bool Restart(TimeSpan timeoutInTimeSpan)
        {
            return Restart((int)timeoutInTimeSpan.TotalMilliseconds);
        }

        public bool IsInstalled()
        {
            return IsInstalled(ServiceController.ServiceName);
        }

        /// <summary>
        /// This returns true both when the service already exists and when it appears after
        /// InstallHelper runs. On a fresh install, the first IsInstalled call writes a Critical
        /// "could not find" entry. An exception from InstallHelper lands in the catch and gives
        /// false.
        /// </summary>
        public static bool Install(string assemblyFullName, string serviceName)
        {
            var status = IsInstalled(serviceName);

            try
            {
                if (status)
                {
                    Logger.Log(LogLevel.Info, $"Service is already installed.");
                    return status;
                }

                Logger.Log(LogLevel.Info, $"Installing service name: " + serviceName);
                
                InvokeInstallHelper(assemblyFullName, EInvokeInstallHelper.Install);

                status = IsInstalled(serviceName);
                if (status)
                    Logger.Log(LogLevel.Info, $"Service installed successfully.");
                else
                    Logger.Log(LogLevel.Info, $"Service did not installed.");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Critical, $"ServiceHandler.Install failed: {e}");
                status = false;
            }

            return status;
        }

        /// <summary>
        /// The result is the inverse of status, which means "still installed". It is true when the
        /// service is absent at the end, including when it never existed. If the service cannot be
        /// stopped, the method returns false without running the installer. An exception sets
        /// status to true, so the method returns false.
        /// </summary>
        public static bool Uninstall(string assemblyFullName, string serviceName)
        {
            var status = false;

            try
            {
                status = IsInstalled(serviceName);
                if (!status)
                {
                    Logger.Log(LogLevel.Info, $"Service is not installed.");
                    return !status;
                }

                bool stopped = false;

                Logger.Log(LogLevel.Info, $"Trying to stop service name: " + serviceName);

                using (var sh = new ServiceHandler(serviceName))
                {
                    // The short-circuit means Stop is called only on a Running service. Any other
                    // state, such as StartPending, counts as stopped.
                    stopped = !sh.IsUp || sh.Stop(StopTimeoutInMilliseconds);
                }

                if (!stopped)
                {
                    Logger.Log(LogLevel.Info, $"Could not uninstall service while it is running.");
                    return stopped;
                }

                Logger.Log(LogLevel.Info, $"Uninstalling service name: " + serviceName);
               
                InvokeInstallHelper(assemblyFullName, EInvokeInstallHelper.Uninstall);

                status = IsInstalled(serviceName);
                if (!status)
                    Logger.Log(LogLevel.Info, $"Service uninstalled successfully.");
                else
                    Logger.Log(LogLevel.Info, $"Service did not uninstalled.");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Critical, $"ServiceHandler.Uninstall failed: {e}");
                status = true;
            }

            return !status;
        }

        /// <summary>
        /// This returns true only when a service whose name equals serviceName in an ordinal,
        /// case-sensitive comparison is listed and its Status can be read. A null or empty name
        /// throws inside the try, so it also returns false, with a Critical log entry.
        /// </summary>
        public static bool IsInstalled(string serviceName)
        {
            try
            {
                if (string.IsNullOrEmpty(serviceName))
                    throw new ArgumentNullException("serviceName");

                var services = ServiceController.GetServices()
                    .Where(x => x.ServiceName == serviceName);

                if (!services.Any())
                {
                    Logger.Log(LogLevel.Critical,
                        $"Could not find service: " + serviceName + " in windows services.");
                    return false;
                }

                using (var sc = new ServiceController(serviceName))
                {
                    var status = sc.Status;
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Critical, $"ServiceHandler.IsInstalled failed: {e}");
                return false;
            }
        }

        /// <summary>
        /// This builds the argument list for InstallHelper: an optional /uninstall, a log file in a
        /// temp "installer" folder, /ShowCallStack, and the assembly path last. For an uninstall of
        /// WatchDog.exe, the log is WatchDog.exe.Uninstall.txt. Install needs no mode flag because
        /// InstallHelper installs by default. Exceptions from InstallHelper are not caught here;
        /// they reach the caller's catch.
        /// </summary>
        private static void InvokeInstallHelper(string assemblyFullName, EInvokeInstallHelper eInvokeInstallHelper)
        {
            if (string.IsNullOrEmpty(assemblyFullName))
                throw new ArgumentNullException("assemblyFullName");

            var arguments = new List<string>();

            if (eInvokeInstallHelper == EInvokeInstallHelper.Uninstall)
                arguments.Add("/uninstall");

            var dir = Path.Combine(Path.GetTempPath(), "installer\\");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            var logFile = Path.Combine(dir, Path.GetFileName(assemblyFullName) + "." + eInvokeInstallHelper.ToString() + ".txt");
            arguments.Add("/LogFile=" + logFile);
            arguments.Add("/ShowCallStack");

            arguments.Add(assemblyFullName);

            ManagedInstallerClass.InstallHelper(arguments.ToArray());
        }

        /// <summary>
        /// This disposes the controller once and nulls it, so a second Dispose does nothing but
        /// instance members can no longer be used.
        /// </summary>
        public void Dispose()
        {
            if (ServiceController != null)
            {
                ServiceController.Dispose();
                ServiceController = null;
            }
        }

        /// <summary>
        /// ToString of these values becomes part of the log file name, so install and uninstall
        /// runs write separate logs.
        /// </summary>
        private enum EInvokeInstallHelper
        {
            Install,
            Uninstall
        }
    }
}
