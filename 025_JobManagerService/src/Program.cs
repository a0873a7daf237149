/*
 * Console entry point that makes sure only one job manager process runs. It builds the Castle
 * Windsor container, starts the hosted service and then waits on standard input. Main checks a
 * named mutex first. InitializeBootstrapContainer then registers components in two stages around
 * logger and database initialization, because the database result is passed into the printer
 * service registration. A restart argument makes the program gather the tails of current log files
 * into a crash report. The container is disposed when "-1" is typed or when a console control
 * event reaches the native handler on Windows.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Castle.Windsor;
using Common.Data.Helpers;
using Common.LoggerWrapper;
using Common.Shared;
using Common.Shared.Files;
using Common.Shared.Registry;
using Common.Shared.Settings;
using JobManager.Logic;
using JobManager.Logic.Interfaces;
using JobManager.Logic.Utils;
using JobManager.Logic.Utils.Mutexes;
using JobManager.SlicerWrapper;
using JobManager.SlicerWrapper.Factories;
using JobManager.SlicerWrapper.JobManagement;
using JobManager.SlicerWrapper.Spoolers;
using JobManager.SlicerWrapper.Utils;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles.PathsProvider;
using JobManager.SlicerWrapper.Utils.Interfaces;
using JobManager.SlicerWrapper.Utils.Registry;
using JobSpoolingCLR;
using Castle.Windsor.Installer;
using Castle.MicroKernel.Registration;



namespace JobManager.Service
{
    internal static class Program
    {
        /// <summary>
        /// Native Kernel32 call. With add set to true it puts the handler on the process's console
        /// control handler list.
        /// </summary>
        [DllImport("Kernel32")]
        public static extern bool SetConsoleCtrlHandler(HandlerRoutine handler, bool add);

        #region Types

        /// <summary>
        /// Mirrors the native handler signature. Returning true tells Windows the event was
        /// handled.
        /// </summary>
        public delegate bool HandlerRoutine(CtrlTypes ctrlType);
        #endregion types

        private static HandlerRoutine _consoleCtrlHandler;

        #region Bootstrapper handling

        /// <summary>
        /// Set once by InitializeBootstrapContainer. GatherLogTails and ConsoleCtrlCheck resolve or
        /// dispose through it, so they rely on it being built first.
        /// </summary>
        private static IWindsorContainer Container { get; set; }

        /// <summary>
        /// Resolved at the end of bootstrapping and used by AppendFileTail to pick its temporary
        /// copy path.
        /// </summary>
        private static IFileSystem FileSystemManager { get; set; }

        private static void InitializeBootstrapContainer()
        {
            // First register all basic needed objects to functionality
            Container = new WindsorContainer();
            // Windsor's default lifestyle is singleton, so each registration here yields one
            // shared instance per container.
            Container.Register(Component.For<IClock>().ImplementedBy<Clock>());
            Container.Register(Component.For<ICommonLoggerWrapper>().ImplementedBy<Logger>());
            // Supplies the constructor parameter named "appSettings" with the process
            // configuration collection.
            Container.Register(Component.For<IConfigurationWrapper>()
                                        .ImplementedBy<ConfigurationWrapper>()
                                        .DependsOn(Dependency.OnValue("appSettings", ConfigurationManager.AppSettings)));
            Container.Register(Component.For<IDatabasesPathHelper>().ImplementedBy<DatabasesPathHelper>());
            Container.Register(Component.For<IDriverInfo>().ImplementedBy<DriverInfo>());
            Container.Register(Component.For<IFileSystem>().ImplementedBy<FileSystem>());
            Container.Register(Component.For<IFileVersionHelper>().ImplementedBy<FileVersionHelper>());
            Container.Register(Component.For<IGatheringStrategyProvider>().ImplementedBy<GatheringStrategyProvider>());
            Container.Register(Component.For<IGpuCompatibility>().ImplementedBy<GpuCompatibility>());
            Container.Register(Component.For<IJobLogging>().ImplementedBy<JobLogging>());
            Container.Register(Component.For<IJobManagerServiceInitializer>().ImplementedBy<JobManagerServiceInitializer>());
            Container.Register(Component.For<IJobQueue>().ImplementedBy<JobQueue>());
            Container.Register(Component.For<IMutexManagementService>().ImplementedBy<MutexManagementService>());
            Container.Register(Component.For<IPrinterFactory>().ImplementedBy<PrinterFactory>());
            Container.Register(Component.For<IRegistryProvider>().ImplementedBy<RegistryProvider>());
            Container.Register(Component.For<IRegistryService>().ImplementedBy<RegistryService>());
            Container.Register(Component.For<IReaderWriterLockHelper>().ImplementedBy<ReaderWriterLockHelper>());
            Container.Register(Component.For<ISpoolingBridge>().ImplementedBy<SpoolingBridge>());
            Container.Register(Component.For<ITrayInfoReader>().ImplementedBy<TrayInfoReader>());

            // Initialize Logger parameters
            var initializer = Container.Resolve<IJobManagerServiceInitializer>();
            initializer.InitializeLoggerParameters();

            // Initialize parameters database            
            var isCorruptedDb = !initializer.InitializeParametersDatabase();

            Container.Register(Component.For<IEmbeddedFilesHandler>().ImplementedBy<EmbeddedFilesHandler>());
            Container.Register(Component.For<IJobManagerService>().ImplementedBy<JobManagerService>());
            Container.Register(Component.For<IJobSpooler>().ImplementedBy<JobSpooler>());
            // One registration serves three interfaces, so with the singleton lifestyle all three
            // resolve to the same PrinterService object.
            Container.Register(Component.For<IPrinterService, IPrinterConnectivity, IPrinterData>().ImplementedBy<PrinterService>()
                .DependsOn(Dependency.OnValue("isCorruptedDB", isCorruptedDb)));
            Container.Register(Component.For<IPrinterSpooler>().ImplementedBy<PrinterSpooler>());
            Container.Register(Component.For<IPrinterDetailsProvider>().ImplementedBy<PrinterDetailsProvider>());

            Container.Register(Component.For<ICacheDataManager>().ImplementedBy<CacheDataManager>());

            RegisterPathProviders();

            FileSystemManager = Container.Resolve<IFileSystem>();
        }


        private static void RegisterPathProviders()
        {
            // Both concrete providers are registered as themselves so the factory method can
            // resolve whichever type the factory returns. IPathsProvider is built on request from
            // that returned Type.
            Container.Register(Component.For<DefaultRegistryPathsProvider>(),
                               Component.For<J55PathsProvider>(),
                               Component.For<IPathsProviderFactory>().ImplementedBy<PathsProviderFactory>(),
                               Component.For<IPathsProvider>().UsingFactoryMethod(
                                   x => (IPathsProvider)x.Resolve(
                                       x.Resolve<IPathsProviderFactory>().GetPathsProviderType())));
        }
        #endregion

        #region Application handling

        private static void Main(string[] args)
        {
            // Uses Logger.Instance directly because the container does not exist yet at this
            // point.
            var mutexService = new MutexManagementService(Logger.Instance);
            var mutexOwner = mutexService.GetMutexOwner(Constants.JobManagerMutexName);
            // NoOwner acquires the mutex. OtherProcess logs, waits five seconds and exits. Any
            // other ownership value continues without acquiring.
            if (mutexOwner == MutexOwnership.NoOwner)
            {
                mutexService.AcquireMutexOwnership(Constants.JobManagerMutexName);
            }
            else if (mutexOwner == MutexOwnership.OtherProcess)
            {
                Logger.Instance.Debug("Instance already exists, closing this one.");
                Thread.Sleep(5000);
                return;
            }

            // Must run before the restart handling and console handler below, since both use
            // Container.
            InitializeBootstrapContainer();
            // Handle console events
            _consoleCtrlHandler = ConsoleCtrlCheck;
            // The delegate is kept in a static field so the garbage collector does not collect it
            // while native code still holds it.
            // Kernel32 exists only on Windows; elsewhere (Mono) the console events are not hooked.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetConsoleCtrlHandler(_consoleCtrlHandler, true);
            }

            // Every argument containing "/JM_restart_" builds a new report, so when several match,
            // the last one is kept in PreviousCrash.
            foreach (string arg in args)
            {
                // Was this the main Job Manager process that crashed or just the tray App at startup?
                if(arg.Contains("/JM_restart_"))
                {
                    RaygunError.PreviousCrash = new RaygunError(GatherLogTails(), arg);
                }
            }

            Logger.Instance.Debug("*********************************************************");
            Logger.Instance.Debug("Only one instance of job manager exists, starting service.");
            Logger.Instance.Debug("*********************************************************");
            Logger.Instance.Info("Job Manager Version: " + Assembly.GetExecutingAssembly().GetName().Version);
            // Drops any crash report gathered above when the logger is not retaining errors.
            if (!Logger.DoRetainErrorsForRaygun())
            {
                RaygunError.PreviousCrash = null;
            }

            var jobManagerService = Container.Resolve<IJobManagerService>();
            try
            {
                jobManagerService.StartJobManager();
            }
            catch (Exception ex)
            {
                Logger.Instance.Fatal(ex);
                // Logs the failure, then rethrows it wrapped with the original as inner exception,
                // which ends Main.
                throw new Exception("Failed to start JM WCF Service: " + ex.Message, ex);
            }
            string input;
            // Blocks on standard input. Typing "-1" disposes the container and leaves the loop,
            // ending the process.
            do
            {
                input = Console.ReadLine();
                if (input == "-1")
                {
                    Container.Dispose();
                }
            } while (input != "-1");
        }

        private static string GatherLogTails()
        {
            // This is only the builder's starting capacity of 49152 characters; it grows if the
            // gathered tails are longer.
            const int BUFFER_SIZE = 48*1024; // enough for 128 lines of 160 (this space will exceed max payload size for initial request so they wont be transmitted all)
            string logfolder;
            StringBuilder result = new StringBuilder(BUFFER_SIZE);
            try
            {
                // Expands environment variables so a folder setting written with %NAME% parts
                // becomes a real path.
                logfolder = Environment.ExpandEnvironmentVariables(Container.Resolve<IConfigurationWrapper>().AppSettings["LoggerFolder"]);
                string[] loggerFiles = Directory.GetFiles(logfolder, "*.txt"); // We pass the same parameter from the tray app
                // Run against the lower-cased path. "jm.txt.3.txt" matches and is skipped, while
                // "jm.txt" does not match and is read.
                Regex lookForNumberedLogfile = new Regex(@"\.\d+.txt\z");  // name.txt.0.txt etc.

                foreach (string logfile in loggerFiles)
                {
                    string fileDetail = logfile.ToLower();
                    // Only files whose names contain neither "watchdog" nor a rolled-number suffix
                    // are included.
                    if (fileDetail.Contains("watchdog") == false && lookForNumberedLogfile.IsMatch(fileDetail) == false)
                    {
                        AppendFileTail(logfile, 128, result); // However many lines we can fit
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the loop, but text already collected is kept and followed by
                // the error message.
                result.Append($"Failed to gather log files {ex.Message}");
            }
            return result.ToString();
        }

        private static void AppendFileTail(string filePath, int nLines, StringBuilder result)    
        {
            // Each file's section starts with two blank lines and its full path, even if reading
            // it later fails.
            result.Append("\n\n");
            result.Append(filePath);
            result.Append("\n");
            try
            {
                string tmpFile = FileSystemManager.GetJobManagerTempFilePath(true);
                Logger.Instance.Info("AppendFileTail called, going to use file {0}", tmpFile);
                //This mitigates an issue that a "Disk_IO" Metric was created if the active log was used
                File.Copy(filePath, tmpFile);
                using (StreamReader reader = new StreamReader(tmpFile))
                {
                    
                    // Reads a window of nLines × 128 bytes. With nLines 128 the window is 16384
                    // bytes: a 100000-byte file starts at 83616, and a 10000-byte file is read
                    // from 0.
                    long startOfNLines = reader.BaseStream.Length > nLines*128 ? reader.BaseStream.Length - nLines * 128 : 0;
                    reader.BaseStream.Seek(startOfNLines, SeekOrigin.Begin);
                    if (startOfNLines > 0)
                    {
                        // After seeking into the middle of the file, the first line read is likely
                        // cut, so it is discarded.
                        reader.ReadLine(); // skip partial line.
                    }
                    string[] lines = reader.ReadToEnd().Split(new []{ "\r\n", "\r", "\n" }, StringSplitOptions.None);

                    // Keeps at most the last nLines split entries. For example, 300 entries with
                    // nLines 128 append indices 172 to 299. A trailing newline produces an empty
                    // last entry that counts toward the limit.
                    for (int line = Math.Max(0, lines.Length - nLines); line < lines.Length; line++)
                    {
                        result.Append(lines[line]);
                        result.Append('\n');
                    }
                }
                if (File.Exists(tmpFile))
                {
                    // Removes the temporary copy once its tail has been appended.
                    File.Delete(tmpFile);
                }
            }
            catch (Exception ex)
            {
                // Errors from temp path creation, copying or reading are recorded in the report
                // text instead of being thrown.
                result.Append($"Cannot Read because of {ex.Message}");
            }          
        }
        public enum CtrlTypes
        {
            CTRL_CLOSE_EVENT = 0,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }

        /// <summary>
        /// Treats every control type alike. It disposes the container, prints any disposal error to
        /// the console and reports the event as handled.
        /// </summary>
        static bool ConsoleCtrlCheck(CtrlTypes ctrlType)
        {
            try
            {
                Container.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return true;
        }

        #endregion Application handling
   }
}
