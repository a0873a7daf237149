/*
 * Entry point of the watchdog executable. It reads install, uninstall and silent flags from
 * appSettings, logs the assembly version, trims the process affinity mask and builds a
 * SolvatoWatchDog before choosing a mode. On the interactive or Unix path, command-line and config
 * flags are merged into ReceivedArguments. That path then prints help, installs or uninstalls
 * through ServiceHandler, or hosts the service in the console until "-1" is typed. Otherwise the
 * instance goes to ServiceBase.Run. Progress and errors are written to the Windows Application
 * event log through EventLogger.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Threading;

namespace Solvato.WatchDog
{
    static partial class Program
    {
        /// <summary>
        /// These are appSettings keys that Main parses with bool.Parse, outside any try. A value
        /// other than true or false (case and surrounding spaces are ignored) throws
        /// FormatException before any mode is chosen.
        /// </summary>
        private const string Install = "install";
		private const string Uninstall = "uninstall";
		private const string Silent = "silent";

        /// <summary>
        /// These are native console functions. AllocConsole gives a process that has no console a
        /// new one, and GetStdHandle and SetStdHandle read and replace a standard handle by its
        /// numeric id.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetStdHandle", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr GetStdHandle(int nStdHandle);
        [DllImport("kernel32.dll", EntryPoint = "SetStdHandle")]
        static extern void SetStdHandle(int nStdHandle, IntPtr handle);
        [DllImport("kernel32.dll", EntryPoint = "AllocConsole", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        static extern int AllocConsole();

        /// <summary>
        /// Holds the lower-cased command-line flags plus any flags enabled in appSettings. It is
        /// filled only on the interactive or Unix path, and every mode check matches exact strings
        /// such as "/install" against it.
        /// </summary>
        private static List<string> ReceivedArguments { get; set; }

        private static string GetHelpText()
        {
            StringBuilder stringBld = new StringBuilder();
            stringBld.AppendLine("The purpose of this service is to be a watch dog for the cyclone and solvatoGUI.");
            stringBld.AppendLine();
            stringBld.AppendLine("Use command line to set some flags:");
            stringBld.AppendLine();
            stringBld.AppendLine("/install - Installs the service in windows.");
            stringBld.AppendLine("/uninstall - Uninstalls the service from windows.");
            stringBld.AppendLine("/silent - hides the console window if executing the application not as windows service.");
            stringBld.AppendLine("/? - Help");
            stringBld.AppendLine("/help - Help");

            return stringBld.ToString();
        }

        private static void SetReceivedArguments(string[] args)
        {
            // Null or empty args give an empty list, so the later Add and Contains calls never see
            // null. OfType<string> drops null entries, and ToLower lets "/INSTALL" match
            // "/install".
            if (args == null || args.Length == 0)
                ReceivedArguments = new List<string>();
            else
                ReceivedArguments = args
                    .OfType<string>()
                    .Select(x => x.ToLower())
                    .ToList();
        }

        /// <summary>
        /// This extension reads the affinity bitmask, clears bit 12 and writes the mask back, but
        /// only when more than one processor is reported. For example, 0xFFFF on 16 processors
        /// becomes 0xEFFF. With 12 or fewer processors, bit 12 is already clear and the write
        /// changes nothing. It returns false after logging unless throwOnError is set.
        /// </summary>
        public static bool SetAffinityWithEmbedded(this Process process, bool throwOnError = false)
        {
            EventLogger("SetAffinityWithEmbedded", EventLogEntryType.Information);
            try
            {
                bool multicore = Environment.ProcessorCount > 1;
                if (multicore)
                {
                    ulong mask = (ulong)process.ProcessorAffinity;
                    mask = mask & ~((ulong)1 << 12); // exclude the 13th core
                    process.ProcessorAffinity = (IntPtr)mask;
                }
                return true;
            }
            catch (Exception e)
            {
                EventLogger("Failed to set process affinity:" + e, EventLogEntryType.Error);
                if (throwOnError)
                    throw;
                return false;
            }
        }

        static int Main(string[] args)
        {

            int exitCode = 0;

            bool silent = false,
                install = false,
                uninstall = false;

            // Flags set in config are later appended to ReceivedArguments, so install=true in
            // appSettings acts exactly like passing /install.
            if (ConfigurationManager.AppSettings.AllKeys.Contains(Install))
                install = bool.Parse(ConfigurationManager.AppSettings[Install]);
            if(ConfigurationManager.AppSettings.AllKeys.Contains(Uninstall))
                uninstall = bool.Parse(ConfigurationManager.AppSettings[Uninstall]);
            if (ConfigurationManager.AppSettings.AllKeys.Contains(Silent))
                silent = bool.Parse(ConfigurationManager.AppSettings[Silent]);

            SolvatoWatchDog solvatoWatchDog;

            // SetAffinityWithEmbedded catches its own errors when throwOnError is false. This
            // catch therefore covers the version lookup and the event log writes.
            try
            {
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                EventLogger($"Running version WatchDog = {version} ", EventLogEntryType.Information);
                Process.GetCurrentProcess().SetAffinityWithEmbedded();
            }
            catch (Exception e)
            {
                EventLogger("Failed to set affinity:" + e, EventLogEntryType.Error);
            }


            try
            {
                // The instance is built before the mode is chosen because install and uninstall
                // need its ServiceName. A constructor failure exits with -1.
                solvatoWatchDog = new SolvatoWatchDog();
            }
            catch (Exception ex)
            {
                EventLogger("Could not create watch dog service" + ex, EventLogEntryType.Error);
                return -1;
            }

            // Only an interactive session reads command-line flags; under the service control
            // manager the process goes straight to ServiceBase.Run.
            // Mono reports no process as interactive, so on Unix the console host is taken.
            if (Environment.UserInteractive || Environment.OSVersion.Platform == PlatformID.Unix)
            {
                SetReceivedArguments(args);

                if (uninstall == true)
                    ReceivedArguments.Add("/uninstall");
                if (install == true)
                    ReceivedArguments.Add("/install");
                if (silent == true)
                    ReceivedArguments.Add("/silent");

                if (!ReceivedArguments.Contains("/silent"))
                    ShowConsole();

                // Help waits for a line of input, so it is shown only without /silent. With
                // /silent, the help flags are ignored and the mode checks below still run.
                if ((ReceivedArguments.Contains("/?") || ReceivedArguments.Contains("/help")) && !ReceivedArguments.Contains("/silent"))
                {
                    Console.WriteLine(GetHelpText());
                    Console.WriteLine();
                    Console.WriteLine("Click any key to exit...");
                    Console.ReadLine();
                    return exitCode;
                }

                // Install is tested first, so a run carrying both /install and /uninstall only
                // installs.
                if (ReceivedArguments.Contains("/install"))
                {
                    EventLogger("Install Service", EventLogEntryType.Information);
                    Console.WriteLine("Install has been initiated.");

                    // This returns true if the service already exists or appears after
                    // installation; false becomes exit code -1.
                    bool status = ServiceHandler.Install(Assembly.GetExecutingAssembly().Location, solvatoWatchDog.ServiceName);

                    if (!ReceivedArguments.Contains("/silent"))
                    {
                        Console.WriteLine();
                        Console.WriteLine("Click any key to exit...");
                        Console.ReadLine();
                    }

                    if (!status)
                        exitCode = -1;
                }
                else if (ReceivedArguments.Contains("/uninstall"))
                {
                    EventLogger("Uninstall Service", EventLogEntryType.Information);
                    Console.WriteLine("Uninstall has been initiated.");

                    // This returns true when the service is absent afterwards, which includes a
                    // service that was never installed.
                    bool status = ServiceHandler.Uninstall(Assembly.GetExecutingAssembly().Location, solvatoWatchDog.ServiceName);

                    if (!ReceivedArguments.Contains("/silent"))
                    {
                        Console.WriteLine();
                        Console.WriteLine("Click any key to exit...");
                        Console.ReadLine();
                    }

                    if (!status)
                        exitCode = -1;
                }
                else
                {
                    EventLogger("Start Service As Console Host", EventLogEntryType.Information);
                    Console.WriteLine("To stop the service and exit write -1 in this console.");

                    // The loop ends only when a line equal to "-1" is read, and StopService runs
                    // after it. In silent mode no input is read, so the loop keeps sleeping in
                    // 10-second steps until the process is ended from outside.
                    if (solvatoWatchDog.StartService())
                    {
                        string cmd = string.Empty;
                        while (cmd != "-1")
                        {
                            if (!ReceivedArguments.Contains("/silent"))
                            {
                                cmd = Console.ReadLine();
                            }
                            else
                            {
                                Thread.Sleep(TimeSpan.FromSeconds(10));
                            }
                        }

                        solvatoWatchDog.StopService();
                    }
                    else
                    {
                        // The pause keeps the failure message on screen for 10 seconds before Main
                        // returns.
                        Console.WriteLine(String.Empty);
                        Console.WriteLine("Service start failed, exiting in 10 seconds.");
                        Thread.Sleep(TimeSpan.FromSeconds(10));
                    }
                }
            }
            else
            {
                EventLogger("Start As Windows Service", EventLogEntryType.Information);
                // This call blocks until the service control manager stops the service.
                ServiceBase.Run(solvatoWatchDog);
            }

            return exitCode;
        }

        /// <summary>
        /// A new EventLog is opened and disposed for each message and written to the Application
        /// log with source "Application". An exception raised here propagates to the caller.
        /// </summary>
        private static void EventLogger(string message, EventLogEntryType level)
        {
            using (EventLog eventLog = new EventLog("Application"))
            {
                eventLog.Source = "Application";
                eventLog.WriteEntry(message, level);
            }
        }

    }
}
