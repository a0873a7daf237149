/*
 * Entry point that runs the watchdog either under the service control manager or from a console.
 * It first keeps to a single instance through a named mutex, then builds a Windsor container, sets
 * processor affinity and resolves the watchdog. Interactively, lowercased switches choose help,
 * install, uninstall or a console run that Ctrl+C stops. Otherwise ServiceBase.Run hands control
 * to Windows. An unhandled exception is written to the Application event log and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Common.LoggerWrapper;
using Common.Shared;
using Common.Shared.Services;

namespace JobManager.Service.WatchDog
{
    internal static class Program
    {
        static int Main(string[] args)
        {
            var mutexManagementService = new Logic.Utils.Mutexes.MutexManagementService(Logger.Instance);
            // Ownership is checked before acquiring, so a second copy exits instead of running a
            // duplicate watchdog.
            var mutexOwnership = mutexManagementService.GetMutexOwner(Constants.WatchDogMutexName);
            // Ownership values other than DoesNotExist and NotOur fall through, and startup
            // continues without acquiring the mutex.
            switch (mutexOwnership)
            {
                case Logic.Utils.Mutexes.MutexOwnership.DoesNotExist:
                    mutexManagementService.AcquireMutexOwnership(Constants.WatchDogMutexName);
                    break;
                case Logic.Utils.Mutexes.MutexOwnership.NotOur:
                    Logger.Instance.Debug("Instance already exists, closing this one.");
                    // The duplicate returns exit code 0, so a repeated start is not reported as a
                    // failure.
                    Thread.Sleep(5000);
                    return 0;
            }

            try
            {
                // Must run before any Container.Resolve, because Container is null until this
                // call.
                InitializeBootstrapContainer();
                var loggerWrapper = Container.Resolve<ICommonLoggerWrapper>();
                var exitCode = 0;

                try
                {
                    // A failure here is logged as fatal but does not stop startup.
                    Process.GetCurrentProcess().SetAffinityWithEmbedded(loggerWrapper);
                }
                catch (Exception ex)
                {
                    loggerWrapper.Fatal("Failed to set affinity:", ex);
                }

                IJobManagerWatchDog jobManagerWatchDog;
                try
                {
                    jobManagerWatchDog = Container.Resolve<IJobManagerWatchDog>();
                }
                catch (Exception e)
                {
                    // A resolution failure ends the process with -1 before any argument handling
                    // or service run.
                    Logger.Instance.Fatal("Could not create job manager watch dog service", e);
                    return -1;
                }

                // False when the service control manager starts the process, which sends it down
                // the ServiceBase path.
                if (Environment.UserInteractive)
                {
                    // Arguments are parsed only on the interactive path, and ReceivedArguments is
                    // set only here.
                    SetReceivedArguments(args);
                    if (ReceivedArguments.Contains("/silent") == false)
                    {
                        // /silent skips the console window and also suppresses the help text and
                        // the key prompts below.
                        ConsoleWindow.Create();
                    }
                    // Matching is case-insensitive after lowercasing, so /HELP counts. With "/?
                    // /silent", help is skipped and control goes on to the install and uninstall
                    // checks, and then to the console run.
                    var helpArgumentFound = ReceivedArguments.Contains("/?") || ReceivedArguments.Contains("/help");
                    var noHelpToShow = ReceivedArguments.Contains("/silent");
                    if (helpArgumentFound && !noHelpToShow)
                    {
                        Console.WriteLine(GetHelpText());
                        Console.WriteLine();
                        Console.WriteLine("Click any key to exit...");
                        Console.ReadLine();
                    }
                    else if (ReceivedArguments.Contains("/install"))
                    {
                        Console.WriteLine("Install has been initiated.");
                        // Registers the executable's own path; a false result turns the exit code
                        // into -1.
                        var installStatus = ServiceHandler.Install(System.Reflection.Assembly.GetExecutingAssembly().Location, "MIVOVEX.JobManager.WatchDog");
                        if (ReceivedArguments.Contains("/silent") == false)
                        {
                            Console.WriteLine();
                            Console.WriteLine("Click any key to exit...");
                            Console.ReadLine();
                        }
                        if (installStatus == false)
                        {
                            exitCode = -1;
                        }
                    }
                    else if (ReceivedArguments.Contains("/uninstall"))
                    {
                        Console.WriteLine("Uninstall has been initiated.");
                        var uninstallStatus = ServiceHandler.Uninstall(System.Reflection.Assembly.GetExecutingAssembly().Location, "MIVOVEX.JobManager.WatchDog");
                        if (ReceivedArguments.Contains("/silent") == false)
                        {
                            Console.WriteLine();
                            Console.WriteLine("Click any key to exit...");
                            Console.ReadLine();
                        }
                        if (uninstallStatus == false)
                        {
                            exitCode = -1;
                        }
                    }
                    else
                    {
                        Logger.Instance.Debug("Job manager watch dog service is loading...");
                        Console.WriteLine("To stop the service and exit press Ctrl+C (or Ctrl+Break).");
                        // If StartService fails, no wait is set up: a message shows for ten
                        // seconds and the process returns 0 without calling StopService.
                        if (jobManagerWatchDog.StartService())
                        {
                            var exitSignal = new ManualResetEventSlim();
                            Console.CancelKeyPress += (sender, eventArgs) =>
                            {
                                exitSignal.Set();
                                // Cancelling the key press keeps Ctrl+C from ending the process,
                                // so the main thread wakes and StopService runs before exit.
                                eventArgs.Cancel = true;
                            };
                            exitSignal.Wait();
                            jobManagerWatchDog.StopService();
                        }
                        else
                        {
                            Console.WriteLine(string.Empty);
                            Console.WriteLine("Job manager start failed, exiting in 10 seconds.");
                            Thread.Sleep(TimeSpan.FromSeconds(10));
                        }
                    }
                }
                else
                {
                    // Blocks until the service stops; exitCode stays 0 on this path.
                    ServiceBase.Run(new JobManagerWatchDogServiceBase(loggerWrapper, jobManagerWatchDog, "MIVOVEX.JobManager.WatchDog"));
                }

                return exitCode;
            }
            catch (Exception e)
            {
                //this is the last place that we can log the exception
                EventLog.WriteEntry("Application", e.ToString(), EventLogEntryType.Error);
                // Rethrowing keeps the original stack trace, so the process still fails after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// Null until SetReceivedArguments runs.
        /// </summary>
        private static List<string> ReceivedArguments { get; set; }

        private static IWindsorContainer Container { get; set; }

        /// <summary>
        /// Maps each watchdog interface to its implementation. ConfigurationWrapper receives this
        /// process's AppSettings through its appSettings dependency. With Windsor's default
        /// singleton lifestyle, each component is created once per container.
        /// </summary>
        private static void InitializeBootstrapContainer()
        {
            Container = new WindsorContainer();

            Container.Register(
                //Logger
                Component.For<ICommonLoggerWrapper>().ImplementedBy<Logger>(),

                Component.For<IConfigurationWrapper>().ImplementedBy<ConfigurationWrapper>()
                    .DependsOn(Dependency.OnValue("appSettings", ConfigurationManager.AppSettings)),
                Component.For<IJobManagerExecutableInfoProvider>().ImplementedBy<JobManagerExecutableInfoProvider>(),
                Component.For<IJobManagerLauncher>().ImplementedBy<JobManagerLauncher>(),
                Component.For<IJobManagerWatchDog>().ImplementedBy<JobManagerWatchDog>(),
                Component.For<IJobManagerWatchDogUtils>().ImplementedBy<JobManagerWatchDogUtils>(),
                Component.For<IProcessInvoker>().ImplementedBy<ProcessInvoker>(),
                Component.For<Logic.Utils.Mutexes.IMutexManagementService>().ImplementedBy<Logic.Utils.Mutexes.MutexManagementService>(),
                Component.For<IThreadInvoker>().ImplementedBy<ThreadInvoker>(),
                Component.For<IUserRoleService>().ImplementedBy<UserRoleService>());
        }

        private static string GetHelpText()
        {
            var result = new System.Text.StringBuilder();
            result.AppendLine("The purpose of this service is to be a watch dog for the job manager.");
            result.AppendLine();
            result.AppendLine("Use command line to set some flags:");
            result.AppendLine();
            result.AppendLine("/install - Installs the service in windows.");
            result.AppendLine("/uninstall - Uninstalls the service from windows.");
            result.AppendLine("/silent - hides the console window if executing the application not as windows service.");
            result.AppendLine("/? - Help");
            result.AppendLine("/help - Help");
            return result.ToString();
        }

        /// <summary>
        /// Drops null entries and lowercases the rest, so {"/Install", null} becomes {"/install"}.
        /// Null or empty input gives an empty list, never null.
        /// </summary>
        private static void SetReceivedArguments(IReadOnlyCollection<string> args)
        {
            if (args != null && args.Count > 0)
            {
                ReceivedArguments = args.Where(x => x != null).Select(x => x.ToLower()).ToList();
            }
            else
            {
                ReceivedArguments = new List<string>();
            }
        }
    }
}
