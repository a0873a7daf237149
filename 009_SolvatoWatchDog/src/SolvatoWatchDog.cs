/*
 * Runs as a Windows service that keeps two desktop programs running: Cyclone, and the Solvato GUI,
 * which is started only while Cyclone runs. Neither is relaunched while the ShutdownStatus
 * registry value equals 1. The constructor reads app settings, builds the executable paths and
 * creates the worker threads, and it throws if either executable is missing. OnStart calls
 * StartService, which takes a named mutex, clears ShutdownStatus and starts the KeepSolvatoUp
 * polling loop. OnStop and OnShutdown call StopService, which clears the loop flags and signals
 * the reset events so that waiting loops end early. It then writes ApplicationStatus 0 when
 * Cyclone is running.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Common.Business.Helpers;
using Microsoft.Win32;
using System.Threading.Tasks;

namespace Solvato.WatchDog
{
    public class SolvatoWatchDog : ServiceBase
    {
        /// <summary>
        /// Opens the Application event log, writes the entry under the source "Application" and
        /// disposes the log object, so each call builds and releases its own EventLog.
        /// </summary>
        private static void EventLogger(string message, EventLogEntryType level)
        {
            using (var eventLog = new EventLog("Application"))
            {
                eventLog.Source = "Application";
                eventLog.WriteEntry(message, level);
            }
        }

        /// <summary>
        /// Setting names below are looked up in ConfigurationManager.AppSettings.
        /// </summary>
        private const string SolvatoIpToCheckCommunicationWithName = "SolvatoIPToCheckCommunicationWith";

        private const string CheckSolvatoMemoryIntervalInMilisecondsName = "CheckSolvatoMemoryIntervalInMiliseconds";


        private const string CheckSolvatoCommunicationIntervalInMilisecondsName = "CheckSolvatoCommunicationIntervalInMiliseconds";

        // Optional paths of the watched programs; Program Files is used when absent.
        private const string CycloneFileNameName = "CycloneFileName";
        private const string SolvatoGuiFileNameName = "SolvatoGuiFileName";
        private const string SolvatoGuiWorkingDirectoryName = "SolvatoGuiWorkingDirectory";

        /// <summary>
        /// Set once by the static constructor.
        /// </summary>
        private static readonly string SolvatoGuiProcessIp;

        /// <summary>
        /// Defaults to the loopback address and is replaced only when the key exists; a present
        /// value is taken as it is, without parsing.
        /// </summary>
        static SolvatoWatchDog()
        {
            SolvatoGuiProcessIp = "127.0.0.1";
            if (ConfigurationManager.AppSettings.AllKeys.Contains(SolvatoIpToCheckCommunicationWithName))
                SolvatoGuiProcessIp = ConfigurationManager.AppSettings[SolvatoIpToCheckCommunicationWithName];
        }

        /// <summary>
        /// Each ?? fallback applies only when the key is absent, because the AppSettings indexer
        /// returns null then. Cyclone's working directory always comes from the Program Files path,
        /// whatever CycloneFileName says.
        /// </summary>
        public SolvatoWatchDog()
        {
            InitializeComponent();

            _cycloneProcessStartInfo = new ProcessStartInfo()
            {
                FileName = ConfigurationManager.AppSettings[CycloneFileNameName] ?? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Stratasys\Cyclone\Cyclone.exe",
                WorkingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Stratasys\Cyclone\"
            };

            _solvatoGuiProcessStartInfo = new ProcessStartInfo()
            {
                FileName = ConfigurationManager.AppSettings[SolvatoGuiFileNameName] ?? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Stratasys\SolvatoGui\Solvato.exe",
                WorkingDirectory = ConfigurationManager.AppSettings[SolvatoGuiWorkingDirectoryName] ?? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Stratasys\SolvatoGui\"
            };

            // Throwing here means the service object cannot be constructed at all when either
            // executable path does not exist.
            if (!File.Exists(_cycloneProcessStartInfo.FileName))
                throw new FileNotFoundException("Cannot find cyclone", _cycloneProcessStartInfo.FileName);

            if (!File.Exists(_solvatoGuiProcessStartInfo.FileName))
                throw new FileNotFoundException("Cannot find solvato gui", _solvatoGuiProcessStartInfo.FileName);

            // Threads are only created here; the keep-up thread is started later by StartService.
            _keepSolvatoUpThread = CreateThread(KeepSolvatoUp, nameof(KeepSolvatoUp), ThreadPriority.Normal);

            // The default is 5 minutes. A configured value counts only if it parses as a positive
            // int of milliseconds, e.g. "30000" gives 30 s, while "0" or "abc" keep the default.
            _checkSolvatoMemoryInterval = TimeSpan.FromMinutes(5);
            if (ConfigurationManager.AppSettings.AllKeys.Contains(CheckSolvatoMemoryIntervalInMilisecondsName))
            {
                int memoryTime;
                if (int.TryParse(ConfigurationManager.AppSettings[CheckSolvatoMemoryIntervalInMilisecondsName], out memoryTime) &&
                    memoryTime > 0)
                {
                    _checkSolvatoMemoryInterval = TimeSpan.FromMilliseconds(memoryTime);
                }
            }

            _checkSolvatoMemoryThread = CreateThread(CheckSolvatoMemory, nameof(CheckSolvatoMemory), ThreadPriority.Lowest);

            // Same parsing rule as the memory interval, with a default of 1 minute.
            _checkSolvatoCommunicationInterval = TimeSpan.FromMinutes(1);
            if (ConfigurationManager.AppSettings.AllKeys.Contains(CheckSolvatoCommunicationIntervalInMilisecondsName))
            {
                int communicationTime;
                if (int.TryParse(ConfigurationManager.AppSettings[CheckSolvatoCommunicationIntervalInMilisecondsName], out communicationTime) &&
                    communicationTime > 0)
                {
                    _checkSolvatoCommunicationInterval = TimeSpan.FromMilliseconds(communicationTime);
                }
            }
        }

        /// <summary>
        /// Created with initial ownership in StartService and held for the life of the process.
        /// </summary>
        private static Mutex _singleInstanceMutex;

        // ReSharper disable InconsistentNaming
        private static readonly string SolvatoGuiProcessName = "Solvato";
        private static readonly string CycloneProcessName = "Cyclone";
        // ReSharper restore InconsistentNaming
        private readonly ProcessStartInfo _solvatoGuiProcessStartInfo;

        private readonly ProcessStartInfo _cycloneProcessStartInfo;

        private readonly Thread _keepSolvatoUpThread;
        /// <summary>
        /// Set by StopService so the 10-second wait in KeepSolvatoUp returns at once.
        /// </summary>
        private readonly AutoResetEvent _keepSolvatoUpResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// The loop flag: KeepSolvatoUp sets it to true when it starts, and StopService sets it to
        /// false.
        /// </summary>
        private bool _keepSolvatoGuiUp;

        private readonly Thread _checkSolvatoMemoryThread;
        private readonly TimeSpan _checkSolvatoMemoryInterval;
        private readonly AutoResetEvent _checkSolvatoMemoryResetEvent = new AutoResetEvent(false);
        private bool _checkSolvatoMemory;

        private readonly AutoResetEvent _checkSolvatoCommunicationResetEvent = new AutoResetEvent(false);
        private TimeSpan _checkSolvatoCommunicationInterval;

        /// <summary>
        /// The threads are foreground threads (IsBackground false), so the runtime does not end the
        /// process while they are still running.
        /// </summary>
        private static Thread CreateThread(ThreadStart start, string name, ThreadPriority priority)
        {
            var thread = new Thread(start)
            {
                Name = name,
                Priority = priority,
                IsBackground = false
            };

            return thread;
        }

        /// <summary>
        /// StartService blocks for about five seconds after starting the keep-up thread, so OnStart
        /// returns only after that pause.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            StartService();
            base.OnStart(args);
        }

        protected override void OnStop()
        {
            EventLogger("Service got stop event.", EventLogEntryType.Information);
            StopService();
            base.OnStop();
        }

        /// <summary>
        /// Returns the base result unchanged and only logs it.
        /// </summary>
        protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus)
        {
            var retVal = base.OnPowerEvent(powerStatus);
            EventLogger("Returning " + retVal, EventLogEntryType.Information);
            return retVal;
        }

        /// <summary>
        /// Runs the same cleanup as OnStop when Windows shuts down, which CanShutdown enables.
        /// </summary>
        protected override void OnShutdown()
        {
            EventLogger("Service got shutdown event", EventLogEntryType.Information);
            StopService();
            base.OnShutdown();
        }

        internal bool StartService()
        {
            EventLogger("Solvato Watchdog - StartService", EventLogEntryType.Information);

            // createdNew is true only for the caller that created this named mutex. A second
            // running copy gets false and starts nothing.
            const string UniqueName = "90C036F4-89A3-4434-A066-ABF10C19DB3E";
            bool result;
            _singleInstanceMutex = new Mutex(true, UniqueName, out result);
            if(result)
            {
                // Software\Brisavia\Cyclone\ShutdownStatus is 1 in shutdown mode
                var registryCycloneKey = Registry.LocalMachine.OpenSubKey(CycloneRegistryKey, true);
                try
                {
                    // Removes a ShutdownStatus flag left from an earlier run so the loop may
                    // launch the programs again. DeleteValue throws ArgumentException when the
                    // value is missing, which is why that case is handled below.
                    registryCycloneKey?.DeleteValue(ShutdownStatusKey);
                    EventLogger("ShutdownStatus was found in registry - Deleting status", EventLogEntryType.Information);
                }
                catch (ArgumentException)
                {
                    EventLogger("ShutdownStatus was not found in registry", EventLogEntryType.Information);
                }

                // Starts polling, then pauses 5 s before OnStart returns.
                _keepSolvatoUpThread.Start();

                // ReSharper disable once RedundantArgumentDefaultValue
                Thread.Sleep(TimeSpan.FromSeconds(5));
                
                return true;
            }
            else
            {
                EventLogger("solvato watch dog is already running...", EventLogEntryType.Information);
                return false;
            }
        }

        /// <summary>
        /// Each flag is cleared before its event is set, so a loop woken by Set sees false and
        /// exits instead of running another pass.
        /// </summary>
        internal void StopService()
        {
            _keepSolvatoGuiUp = false;
            _keepSolvatoUpResetEvent.Set();

            _checkSolvatoMemory = false;
            _checkSolvatoMemoryResetEvent.Set();

            _checkSolvatoCommunicationResetEvent.Set();

            // Runs last, after the loops have been told to stop.
            CloseApplications();
        }

        /// <summary>
        /// All three registry paths name the same key under HKEY_LOCAL_MACHINE.
        /// </summary>
        private const string CycloneRegistryKey = @"Software\Brisavia\Cyclone";
        private const string ApplicationStatusRegistryPath = CycloneRegistryKey;
        private const string ShutdownStatusRegistryPath = CycloneRegistryKey;
        private const string ApplicationStatusKey = "ApplicationStatus";
        private const string ShutdownStatusKey = "ShutdownStatus";
        /// <summary>
        /// ApplicationOffCode is written as a DWORD; ShutdownStatusCode is the only value
        /// IsCycloneInShutdown treats as shutdown.
        /// </summary>
        private const uint ApplicationOffCode = 0;
        private const uint ShutdownStatusCode = 1;
        /// <summary>
        /// CloseApplications is static, so the lock serializes it across instances, for example
        /// when stop and shutdown overlap.
        /// </summary>
        private static readonly object ClosingApplicationsLock = new object();
        /// <summary>
        /// Does not end any process; it only writes ApplicationStatus = 0 when a Cyclone process
        /// exists, creating the key first if needed. Any exception is logged, not rethrown.
        /// </summary>
        internal void CloseApplications()
        {
            lock (ClosingApplicationsLock)
            {
                // Close Cyclone
                try
                {
                    if (CycloneProcessExists())
                    {
                        EventLogger("Set application is OFF status in Registery", EventLogEntryType.Information);
                        RegistryKey registryCycloneKey = Registry.LocalMachine.OpenSubKey(ApplicationStatusRegistryPath, true);
                        if (registryCycloneKey == null)
                        {
                            Registry.LocalMachine.CreateSubKey(ApplicationStatusRegistryPath);
                            registryCycloneKey = Registry.LocalMachine.OpenSubKey(ApplicationStatusRegistryPath, true);
                        }
                        registryCycloneKey?.SetValue(ApplicationStatusKey, ApplicationOffCode, RegistryValueKind.DWord);
                    }
                }
                catch (Exception e)
                {
                    EventLogger("Failed to close applications:" + e, EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Returns true on an exception, so KeepSolvatoUp treats the GUI as running and does not
        /// launch a second copy.
        /// </summary>
        private static bool SolvatoGuiProcessExists()
        {
            try
            {
                var processes = Process.GetProcessesByName(SolvatoGuiProcessName);
                return processes.Any();
            }
            catch (Exception ex)
            {
                EventLogger("ApplicationWatcher MonitoredAppExists Exception: " + ex.StackTrace, EventLogEntryType.Error);

                return true;
            }
        }

        /// <summary>
        /// Like SolvatoGuiProcessExists, it reports true on an exception, but without logging.
        /// </summary>
        private static bool CycloneProcessExists()
        {
            try
            {
                var processes = Process.GetProcessesByName(CycloneProcessName);
                return processes.Any();
            }
            catch (Exception)
            {

                return true;
            }
        }


        private static Process GetCycloneProcess()
        {
            return Process.GetProcessesByName(CycloneProcessName).FirstOrDefault();
        }

        /// <summary>
        /// Only the file name is passed to the helper; the working directory in the start info is
        /// not. Errors are logged and swallowed.
        /// </summary>
        private void RunSolvatoGui()
        {
            try
            {
                EventLogger($"solvato gui file full name: {_solvatoGuiProcessStartInfo.FileName}", EventLogEntryType.Information);
                RunProcessOnDesktopSessionHelper.LaunchProcess(_solvatoGuiProcessStartInfo.FileName);
                EventLogger("Launched process", EventLogEntryType.Information);
            }
            catch (Exception e)
            {
                EventLogger(e.ToString(), EventLogEntryType.Error);
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Starts Cyclone by path alone; exceptions go only to the console, not the event log.
        /// </summary>
        private void RunCyclone()
        {
            try
            {
                EventLogger($"cyclone file full name: {_cycloneProcessStartInfo.FileName}", EventLogEntryType.Information);
                var cycloneProcess = Process.Start(_cycloneProcessStartInfo.FileName);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Each pass starts Cyclone if it is absent, or starts the GUI if Cyclone is present and
        /// the GUI is absent, unless the shutdown flag is set. Then it waits 10 s or until
        /// StopService signals.
        /// </summary>
        private void KeepSolvatoUp()
        {
            // This changes the current directory of the whole service process, not only this
            // thread.
            Directory.SetCurrentDirectory(_solvatoGuiProcessStartInfo.WorkingDirectory);
            EventLogger("AppDomain.CurrentDomain.BaseDirectory: " + AppDomain.CurrentDomain.BaseDirectory, EventLogEntryType.Information);
            _keepSolvatoGuiUp = true;
            // ReSharper disable once UseDeconstruction
            while (_keepSolvatoGuiUp)
            {
                try
                {
                    if (CycloneProcessExists())
                    {
                        if (!SolvatoGuiProcessExists())
                        {
                            if (!IsCycloneInShutdown())
                            {
                                // This delay runs before every GUI launch, so a pass that launches
                                // the GUI lasts at least 5 s plus the 10 s wait.
                                Task.Delay(TimeSpan.FromSeconds(5)).Wait();
                                EventLogger("Running RunSolvatoGui()", EventLogEntryType.Information);
                                RunSolvatoGui();
                            }
                            else
                            {
                                EventLogger("Skipping RunSolvatoGui()", EventLogEntryType.Information);
                            }
                        }
                    }
                    else
                    {
                        if (!IsCycloneInShutdown())
                        {
                            EventLogger("Running RunCyclone()", EventLogEntryType.Information);
                            RunCyclone();
                        }
                        else
                        {
                            EventLogger("Skipping RunCyclone()", EventLogEntryType.Information);
                        }
                    }
                }
                catch (Exception e)
                {
                    EventLogger("Failed to keep solvato up : " + e.StackTrace, EventLogEntryType.Error);
                }

                // After StopService has cleared the flag, the wait is skipped and the loop ends
                // immediately.
                if (_keepSolvatoGuiUp)
                {
                    _keepSolvatoUpResetEvent.WaitOne(TimeSpan.FromSeconds(10));
                }
            }
        }

        /// <summary>
        /// A missing key or value yields -1 and so false. A DWORD value is unboxed to int and
        /// compared with 1. A value of another type throws InvalidCastException, which the caller's
        /// catch logs.
        /// </summary>
        private bool IsCycloneInShutdown()
        {
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(ShutdownStatusRegistryPath);
            var shutdownStatus = registryKey?.GetValue(ShutdownStatusKey);
             int shutdownCode = shutdownStatus != null ? (int)shutdownStatus : -1;
            return shutdownCode == ShutdownStatusCode;
        }

        /// <summary>
        /// Logs the statistics of the first process named Solvato at each interval. StopService can
        /// end the wait early by clearing the flag and setting the event.
        /// </summary>
        private void CheckSolvatoMemory()
        {
            _checkSolvatoMemory = true;
            while (_checkSolvatoMemory)
            {
                var solvatoGuiProcess = Process.GetProcessesByName(SolvatoGuiProcessName).FirstOrDefault();
                if (solvatoGuiProcess != null)
                {
                    EventLogger("Solvato Memory Usage: " + GetMemoryStatistic(solvatoGuiProcess), EventLogEntryType.Information);
                }

                if (_checkSolvatoMemory)
                {
                    _checkSolvatoMemoryResetEvent.WaitOne(_checkSolvatoMemoryInterval);
                }
            }
        }

        private static string GetMemoryStatistic(Process proc)
        {
            return $"PrivateBytes : {MemoryReport(proc.PrivateMemorySize64)}, PagedMemory : {MemoryReport(proc.PagedMemorySize64)}, (system: {MemoryReport(proc.PagedSystemMemorySize64)}, peak: {MemoryReport(proc.PeakPagedMemorySize64)}), VirtualMemory: {MemoryReport(proc.VirtualMemorySize64)} (peak: {MemoryReport(proc.PeakVirtualMemorySize64)})";
        }

        /// <summary>
        /// Uses binary units, with up to one decimal place. For example, 512 bytes is below
        /// 1,048,576, giving 0.5KB, and 1,572,864 bytes is below 1 GiB, giving 1.5MB.
        /// </summary>
        private static string MemoryReport(long bytes)
        {
            double bytesHolder = bytes;
            const double kb = 1024.0;
            const double mb = kb * 1024.0;
            const double gb = mb * 1024.0;

            if (bytesHolder < mb)
            {
                return $"{bytesHolder / kb:0.#}KB";
            }

            if (bytesHolder < gb)
            {
                return $"{bytesHolder / mb:0.#}MB";
            }

            return $"{bytesHolder / gb:0.#}GB";
        }

        private void CheckSolvatoCommunication()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Enables power and shutdown notifications, so OnPowerEvent and OnShutdown get called. The
        /// ServiceName must match the one the installer registers.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // SolvatoWatchDog
            // 
            CanHandlePowerEvent = true;
            CanShutdown = true;
            ServiceName = ServiceName = "Solvato.WatchDog";
        }

    }
}
