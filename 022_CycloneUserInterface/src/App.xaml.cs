/*
 * Starts and shuts down the WPF client. At startup it lets only one instance run per configured
 * gRPC server address, installs global exception logging, sets JSON defaults and logging, checks
 * the gRPC settings, builds the factories and the main view model, and then shows the main window.
 * Any exception during startup is logged and ends the application. Closing the main window closes
 * maintenance editors, lets dirty documents be saved or the close be cancelled, saves command
 * history and closes the simulation window. Application exit then disposes the view model, the
 * gRPC manager and the instance mutex.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Interop;
using Cyclone.Business.Configurations.Converters;
using Cyclone.Business.Interfaces.Models;
using Cyclone.Business.Models;
using Cyclone.UserInterface.Factories;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Simulation;
using Cyclone.UserInterface.Translation;
using Cyclone.UserInterface.ViewModels.Dialog;
using Common.Business;
using Common.Business.Factories;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Logging;
using Common.Business.Logging;
using Common.CommandClient;
using Common.CommandClient.Interfaces;
using Common.Hardware.TdsControl.DataContracts;
using Common.HardwareServices.DataContracts;
using Common.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Logging.Interfaces;
using NLog;
using NLog.Layouts;
using DispatcherUnhandledExceptionEventArgs = System.Windows.Threading.DispatcherUnhandledExceptionEventArgs;
using ExitEventArgs = System.Windows.ExitEventArgs;
using Logger = Jaldetia.Common.Utilities.Logging.Logger;
using LogLevel = Jaldetia.Common.Utilities.Logging.LogLevel;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using Settings = Cyclone.UserInterface.Properties.Settings;
using StartupEventArgs = System.Windows.StartupEventArgs;
using TaskScheduler = System.Threading.Tasks.TaskScheduler;
using UnobservedTaskExceptionEventArgs = System.Threading.Tasks.UnobservedTaskExceptionEventArgs;
using Window = System.Windows.Window;
using PrinterHardwareType = Common.Hardware.HardwareType;

namespace Cyclone.UserInterface
{
    /// <summary>
    /// Reads the revision hash embedded as a manifest resource; it is used for the window title and
    /// passed to the log controller.
    /// </summary>
    internal class GitRevisionProvider
    {
        /// <summary>
        /// Returns the first line of the embedded revision resource, or null when the resource is
        /// absent or empty.
        /// </summary>
        public static string? GetHash()
        {
            Stream? streamReader = null;
            try
            {
                streamReader = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyclone.UserInterface.revision.txt");
                // A missing resource gives null rather than an exception, so the hash part of the
                // title is then empty.
                if (streamReader is null) return null;
                using var reader = new StreamReader(streamReader);
                // ReSharper disable once RedundantAssignment
                streamReader = null; //reader is now responsible for the stream, not this method
                return reader.ReadLine(); // read first line from file
            }
            finally //Dispose stream in case StreamReader wasn't assigned
            {
                streamReader?.Dispose();
            }
        }
    }

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// appSettings keys read through ConfigurationManager; LoggingVerbosity goes unparsed to
        /// the log controller, while LoggingMaxLines and both gRPC ports must parse as integers.
        /// </summary>
        private const string LoggingVerbosity = "LoggingVerbosity";
        private const string LoggingMaxLines = "LoggingMaxLines";
        private const string TranslationFile = "TranslationFile";
        /// <summary>
        /// Kept in the shared data folder from AppUtilities; the full path is built at startup into
        /// _commandHistoryFilePath.
        /// </summary>
        private const string CommandHistoryFileName = "commandHistory.json";

        // ReSharper disable once InconsistentNaming
        private const string LayoutFileName = "dockLayout.xml";

        /// <summary>
        /// The server address is the single-instance mutex suffix, the NLog currentMachineSubFolder
        /// variable and the bracketed part of the window title.
        /// </summary>
        private const string GrpcServer_IpAddress = "GrpcServer.IpAddress";
        private const string GrpcServer_CyclonePort = "GrpcServer.CyclonePort";
        private const string GrpcServer_LoggingPort = "GrpcServer.LoggingPort";
        /// <summary>
        /// Revision hashes longer than this are cut to their first seven characters for the title;
        /// the log controller gets the full value.
        /// </summary>
        private const int GitShaLength = 7;
        /// <summary>
        /// Used when LoggingMaxLines is missing, not an integer, or not positive.
        /// </summary>
        private const int DefaultLoggingMaxLines = 1000;
        /// <summary>
        /// Static so the static GetCommandHistory can read it; it stays null until startup sets it,
        /// and File.Exists returns false for null, which gives an empty history.
        /// </summary>
        private static string? _commandHistoryFilePath;
        private IAppViewModel? _appViewModel;
        private CycloneGuiGrpcCommunicationManager? _cycloneGuiGrpcCommunicationManager;
        /// <summary>
        /// Held for the whole run so the name stays taken; disposed in CloseApplication.
        /// </summary>
        private Mutex? _instanceMutex;
        private static ILogController _logController;
        private IOpenSaveFileService? _openSaveFileService;
        /// <summary>
        /// Set only when IsSimulated is true; the closing handler closes the view and clears both
        /// fields.
        /// </summary>
        private static Simulation.HardwareView? _hardwareView;
        private static HardwareViewModel? _hardwareViewModel;

        /// <summary>
        /// True for every printer hardware type except DollyTower; it decides whether the
        /// simulation window opens and is passed to ApplicationFactory.
        /// </summary>
        private static bool IsSimulated { get; set; }

        /// <summary>
        /// Check if the configuration of this instance is already in use by another process
        /// configuration determines which appliance will the process connect to
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private bool CanStartInstance()
        {
            // check if the executable name and the GRPC server IP address are uniquely identify the appliance
            var executableName = Assembly.GetExecutingAssembly().GetName().Name;
            // The mutex name is the assembly name followed by the configured gRPC server address.
            // Copies pointed at different servers can run side by side, while a second copy for
            // the same server finds the name already taken.
            var grpcPort = ConfigurationManager.AppSettings[GrpcServer_IpAddress];
            // createdNew is false when a mutex with that name already exists; the mutex is kept in
            // a field so the name stays held until exit.
            _instanceMutex = new Mutex(initiallyOwned: true, executableName + grpcPort, out var createdNew);
            return createdNew;
        }

        /// <summary>
        /// Resolves the TranslationFile setting against the assembly directory, so a relative value
        /// is read from next to the executable. A missing setting makes Path.Combine throw, and the
        /// startup catch then shuts the application down.
        /// </summary>
        private static void InitializeTranslation()
        {
            var translationFilePath = ConfigurationManager.AppSettings[TranslationFile];
            var appDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ??
                                             throw new InvalidOperationException("Unable to get application directory");
            var translationFileFullPath = Path.Combine(appDirectory, translationFilePath);
            // The provider is set on the shared TranslationManager, so this must run before
            // InitializeViewModel translates the application name.
            TranslationManager.Instance.TranslationProvider = new XmlTranslationProvider(translationFileFullPath);
        }

        /// <summary>
        /// Builds the window title and loads the saved command history, then hands everything to
        /// the application factory, which creates the main view model.
        /// </summary>
        private static IAppViewModel InitializeViewModel(IApplicationFactory applicationFactory, IOperationConfigurationFactory operationConfigurationFactory,
            IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory, IViewFactory viewFactory,
            IViewModelFactory viewModelFactory, IDictionary<LogType, IMessageLoggingModel> loggingModels, int maxLogLines, string serverGrpcIpAddress)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var executingAssemblyVersion = assembly.GetName().Version;
            var externallyProvidedPackageGitSha = GitRevisionProvider.GetHash();
            // Example: a resource line "0123456789abcdef" becomes "0123456"; a null hash skips the
            // truncation.
            if (externallyProvidedPackageGitSha?.Length > GitShaLength)
                externallyProvidedPackageGitSha = externallyProvidedPackageGitSha.Substring(0, GitShaLength);
            // Depends on _commandHistoryFilePath and JsonConvert.DefaultSettings, both set earlier
            // in OnApplicationStartup.
            var model = GetCommandHistory();

            var applicationName = TranslationHelper.Translate("AppName", "titles");
            var title = $"{applicationName} (v{executingAssemblyVersion.Major}.{executingAssemblyVersion.Minor}.{executingAssemblyVersion.Build}.{executingAssemblyVersion.Revision} " +
                $"- {externallyProvidedPackageGitSha}) [{serverGrpcIpAddress}]";
            return applicationFactory.CreateAppViewModel(title, operationConfigurationFactory, LayoutFileName, model,
                                                         drawingOperatorFactory, uiModelFactory, viewFactory, viewModelFactory,
                                                         loggingModels, maxLogLines);
        }

        /// <summary>
        /// Opens the separate hardware simulation window only in simulated mode; the view and its
        /// view model are kept in static fields so OnMainWindowClosing can close them.
        /// </summary>
        private static void InitializeSimulation(IViewFactory viewFactory, string serverGrpcIpAddress)
        {
            if (IsSimulated)
            {
                _hardwareViewModel = new HardwareViewModel(viewFactory, serverGrpcIpAddress);
                _hardwareView = new Simulation.HardwareView {DataContext = _hardwareViewModel};
                _hardwareView.Show();
            }
        }

        /// <summary>
        /// Returns the saved history when the file exists and deserializes to a non-null object. A
        /// missing file, bad JSON or a null result each yield a fresh empty CommandHistory; only
        /// exceptions are logged.
        /// </summary>
        private static ICommandHistory GetCommandHistory()
        {
            if (File.Exists(_commandHistoryFilePath))
            {
                try
                {
                    var model = JsonConvert.DeserializeObject<CommandHistory>(File.ReadAllText(_commandHistoryFilePath!))!;
                    if (model != null)
                        return model;
                }
                catch (Exception exception)
                {
                    Logger.Log(exception);
                }
            }

            return new CommandHistory();
        }

        /// <summary>
        /// Overwrites the file with indented JSON that uses the converters from
        /// JsonConvert.DefaultSettings; nothing is written when the history is null, and write
        /// errors propagate to the closing handler.
        /// </summary>
        private void SaveCommandHistory()
        {
            if (_appViewModel.CommandHistoryViewModel.CommandHistory != null)
                File.WriteAllText(_commandHistoryFilePath!, JsonConvert.SerializeObject(_appViewModel.CommandHistoryViewModel.CommandHistory, Formatting.Indented));
        }

        /// <summary>
        /// The instance check comes first, so a duplicate exits before touching logs or files. The
        /// JSON defaults and history path are set before InitializeViewModel reads the history, and
        /// the window gets its DataContext before Show.
        /// </summary>
        private void OnApplicationStartup(object sender, StartupEventArgs e)
        {
            //Allow only a single instance to run per GRPC connection
            if (!CanStartInstance())
            {
                // Shutdown only requests an exit; the return stops the rest of startup from
                // running.
                Current.Shutdown();
                return;
            }

            // These are registered outside the try block, so exceptions raised after startup on
            // the UI thread, in unobserved tasks or elsewhere in the domain are also logged.
            DispatcherUnhandledException += OnDispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

            try
            {
                Thread.CurrentThread.Name = "Cyclone main thread";

                _commandHistoryFilePath = Path.Combine(AppUtilities.GetDataFolderPath(), CommandHistoryFileName);

                // Applies to every JsonConvert call made without explicit settings, including
                // loading and saving the command history; enums are written as camel-case strings.
                JsonConvert.DefaultSettings = () =>
                {
                    var settings = new JsonSerializerSettings();
                    settings.Converters.Add(new StringEnumConverter { CamelCaseText = true });
                    settings.Converters.Add(new CycloneJsonConverter());
                    settings.Converters.Add(new CommandHistoryJsonConverter());
                    settings.Converters.Add(new MonitorsActuatorsConverter());
                    return settings;
                };

                // Set before the log controller is created, so NLog targets that use this variable
                // see the configured server address.
                LogManager.Configuration.Variables["currentMachineSubFolder"] = ConfigurationManager.AppSettings[GrpcServer_IpAddress];
                var logModel = new LogModel(new DataQueue<ILogMessage>());
                _logController = new LogController(logModel,
                                                   ConfigurationManager.AppSettings[LoggingVerbosity],
                                                   AppUtilities.GetDataFolderPath(),
                                                   Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                                                   GitRevisionProvider.GetHash());

                // Gets a CycloneGui entry only when the NLog configuration defines a target named
                // cycloneGuiLogfile; otherwise the view model receives an empty dictionary.
                var loggingModels = new Dictionary<LogType, IMessageLoggingModel>();
                if (LogManager.Configuration.FindTargetByName("cycloneGuiLogfile") != null)
                {
                    loggingModels.Add(LogType.CycloneGui, new CycloneGuiLogModel(logModel));
                }

                // Starts the log model that is shared with CycloneGuiLogModel.
                _logController?.LogModel?.Start();

                // The three checks run in order and stop at the first failure: an empty address,
                // or a port that is missing or not an integer (for example "abc"), marks the
                // configuration as missing.
                bool hasMissingGrpcConfiguration = false;
                string grpcServerIpAddress;
                int grpcCyclonePort = 0;
                int grpcLoggingPort = 0;

                grpcServerIpAddress = ConfigurationManager.AppSettings[GrpcServer_IpAddress];
                if (string.IsNullOrEmpty(grpcServerIpAddress))
                    hasMissingGrpcConfiguration = true;

                if (!hasMissingGrpcConfiguration && !int.TryParse(ConfigurationManager.AppSettings[GrpcServer_CyclonePort], out grpcCyclonePort))
                    hasMissingGrpcConfiguration = true;

                if (!hasMissingGrpcConfiguration && !int.TryParse(ConfigurationManager.AppSettings[GrpcServer_LoggingPort], out grpcLoggingPort))
                    hasMissingGrpcConfiguration = true;

                // The user is shown a message box, and the application exits before any gRPC
                // manager is created.
                if (hasMissingGrpcConfiguration)
                {
                    var errorMessage = "Configuration file doesn't contain definitions of GRPC server IP address and/or ports";
                    Logger.Log(LogLevel.Error, errorMessage);
                    MessageBox.Show(errorMessage, "Missing configuration error", MessageBoxButton.OK);
                    Current.Shutdown();
                    return;
                }

                // Created only after the address and both ports are valid; disposed in
                // CloseApplication.
                _cycloneGuiGrpcCommunicationManager = new CycloneGuiGrpcCommunicationManager(grpcServerIpAddress, grpcCyclonePort, grpcLoggingPort);
                InitializeTranslation();
                // A missing adapter throws, and the catch below logs it and shuts the application
                // down.
                var hardwareConfigurationAdapter = InterfaceRepository.Get<IHardwareConfigurationAdapter>();
                if (hardwareConfigurationAdapter is null)
                    throw new NullReferenceException(nameof(hardwareConfigurationAdapter));

                // Must be set before InitializeSimulation and ApplicationFactory below, because
                // both read it.
                IsSimulated = hardwareConfigurationAdapter.PrinterHardwareType != PrinterHardwareType.DollyTower;
                Logger.Log(LogLevel.Info, $"printerHardwareType = {hardwareConfigurationAdapter.PrinterHardwareType}, IsSimulated = {IsSimulated}");
                _openSaveFileService = new OpenSaveFileService();
                Logger.Log(LogLevel.Info, "CreateMainWindow");

                // A null result means CreateMainWindow has already requested shutdown, possibly
                // after starting a new process.
                var win = CreateMainWindow();
                if (win is null) return;
                // Lets closing save state or be cancelled; the handler detaches itself once it
                // runs to completion.
                win.Closing += OnMainWindowClosing;

                var interopHelper = new WindowInteropHelper(win);
                var hwnd = interopHelper.EnsureHandle(); //To display Dialog boxes within the application (e.g. Cleaning Sequence dialog) set Dialog.Owner = MainWindow 

                // Its primitives configuration seeds the operation configuration factory that is
                // passed to the view model.
                var maintenanceSequencesAdapter = InterfaceRepository.Get<IMaintenanceSequencesAdapter>();
                if (maintenanceSequencesAdapter is null)
                    throw new NullReferenceException(nameof(maintenanceSequencesAdapter));

                var maintenanceConfigurationFactory = new OperationConfigurationFactory(maintenanceSequencesAdapter.PrimitivesConfiguration);
                var viewFactory = new ViewFactory();
                InitializeSimulation(viewFactory, grpcServerIpAddress);
                var parameterFactory = new ParameterFactory();
                var viewModelFactory = new ViewModelFactory(parameterFactory, _openSaveFileService);
                var applicationFactory = new ApplicationFactory(viewFactory, viewModelFactory, IsSimulated);

                // Example: "500" gives 500, while "0", "-5", a missing value or a non-numeric
                // value each give 1000 with a warning.
                if (!int.TryParse(ConfigurationManager.AppSettings[LoggingMaxLines], out var maxLogLines))
                {
                    Logger.Log(LogLevel.Warn, $"LoggingMaxLines value could not be read from configuration, defaulting to {DefaultLoggingMaxLines}");
                    maxLogLines = DefaultLoggingMaxLines;
                }
                else if (maxLogLines <= 0)
                {
                    Logger.Log(LogLevel.Warn, $"LoggingMaxLines value {maxLogLines} invalid, defaulting to {DefaultLoggingMaxLines}");
                    maxLogLines = DefaultLoggingMaxLines;
                }
                else
                {
                    Logger.Log(LogLevel.Info, $"LoggingMaxLines: {maxLogLines}");
                }

                var drawingOperatorFactory = new DrawingOperatorFactory();
                var uiModelFactory = new UIModelFactory();
                _appViewModel = InitializeViewModel(applicationFactory, maintenanceConfigurationFactory, drawingOperatorFactory,
                                                    uiModelFactory, viewFactory, viewModelFactory, loggingModels,
                                                    maxLogLines, grpcServerIpAddress);

                // The DataContext is set before the window is assigned and shown, so
                // MainWindow.OnLoaded finds this view model and loads the dock layout.
                win.DataContext = _appViewModel;
                MainWindow = win;
                MainWindow.Show();
            }
            catch (Exception exception)
            {
                // Any startup failure, including the adapter checks and translation setup, is
                // logged and ends the application.
                Logger.Log(LogLevel.Info, "App.xaml exception");
                Logger.Log(exception);
                Current.Shutdown();
            }
            finally
            {
            }
        }

        /// <summary>
        /// Marks UI-thread exceptions as handled, so they are logged instead of ending the
        /// application.
        /// </summary>
        private static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Log(e.Exception);
            e.Handled = true;
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Thrown objects that are not Exceptions are ignored; this handler only logs.
            if (e.ExceptionObject is not Exception ex) return;
            Logger.Log(ex);
        }

        private static void TaskSchedulerOnUnobservedTaskException(object? sender, UnobservedTaskExceptionEventArgs e)
        {
            // Marks the task exception as observed; only the first inner exception of the
            // aggregate is logged.
            e.SetObserved();
            Logger.Log(e.Exception.InnerException);
        }

        private void OnApplicationExit(object sender, ExitEventArgs e)
        {
            Logger.Log(LogLevel.Info, "OnApplicationExit started.");
            // Also runs after the shutdowns requested during startup, so CloseApplication
            // null-checks each field it disposes.
            CloseApplication();
        }

        /// <summary>
        /// Disposes the view model, then the gRPC manager, then the mutex, and nulls each one so a
        /// second call does nothing; disposing the mutex lets a later instance claim the name.
        /// </summary>
        private void CloseApplication()
        {
            Logger.Log(LogLevel.Info, "Disposing objects");
            if (_appViewModel != null)
            {
                _appViewModel.Dispose();
                _appViewModel = null!;
            }
            if (_cycloneGuiGrpcCommunicationManager != null)
            {
                _cycloneGuiGrpcCommunicationManager.Dispose();
                _cycloneGuiGrpcCommunicationManager = null!;
            }
            if (_instanceMutex != null)
            {
                _instanceMutex.Dispose();
                _instanceMutex = null!;
            }
            Logger.Log(LogLevel.Info, "Application Exited.");
        }

        /// <summary>
        /// Closes each maintenance editor that is still active or visible and saves the dock layout
        /// after each one. It then offers to save dirty documents, closes the simulated window,
        /// saves the command history, and finally closes the hardware simulation window.
        /// </summary>
        private void OnMainWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_appViewModel != null)
            {
                foreach (var tool in _appViewModel.Tools)
                {
                    if (tool is IMaintenanceEditorViewModel maintenanceEditorViewModel)
                    {
                        if(!tool.IsActive && !tool.IsVisible) continue; //Was closed before
                        tool.CloseCommand.Execute(null);
                        _appViewModel.DockLayoutViewModel?.SaveLayoutCommand.Execute(null);
                    }
                }

                if (_appViewModel.CommandsViewModel != null)
                {
                    // True means the user cancelled a save. The close is then cancelled before any
                    // history is saved, and because the handler stays attached, the next close
                    // attempt runs it again.
                    var isCanceledOperation = _appViewModel.CommandsViewModel.SaveDirtyDocuments();
                    if (isCanceledOperation)
                    {
                        e.Cancel = true; //If a save action has been cancelled, don't close the window
                        return;
                    }

                    var gmTmbSimulatedWindowClosed = _appViewModel.CommandsViewModel.CloseGmTmbSimulatedWindow();
                    Logger.Log(LogLevel.Debug, $"GmTmbSimulatedWindow closed: {gmTmbSimulatedWindowClosed}");
                }
                // Reached only when closing goes ahead, so a cancelled close never writes history.
                SaveCommandHistory();
            }

            // Simulation
            if (_hardwareView != null)
            {
                // Present only in simulated mode; nulling the static fields keeps a later call
                // from closing them twice.
                if (_hardwareViewModel != null)
                {
                    var fwLoadCellsAndInPlaceWindowClosed = _hardwareViewModel.CloseFwLoadCellsAndInPlaceWindow();
                    Logger.Log(LogLevel.Debug, $"FwLoadCellsAndInPlaceWindow closed: {fwLoadCellsAndInPlaceWindowClosed}");
                    _hardwareViewModel = null!;
                }
                _hardwareView.Close();
                _hardwareView = null!;
            }

            ((Window)sender).Closing -= OnMainWindowClosing; //Reset  Closing event now that it was closed from code
        }

        /// <summary>
        /// Builds the main window. A ConfigurationErrorsException during construction is treated as
        /// a corrupt configuration file: the file is deleted, a new process is started, and this
        /// one shuts down.
        /// </summary>
        private MainWindow? CreateMainWindow()
        {
            try
            {
                return new MainWindow();
            }
            catch (ConfigurationErrorsException exception)
            {
                Logger.Log(LogLevel.Fatal, "Caught ConfigurationErrorsException");

                // With no inner exception, nothing is deleted and the application only shuts down.
                var innerException = (ConfigurationErrorsException)exception.InnerException!;
                if (innerException != null)
                {
                    // Uses the filename from the outer exception and falls back to the inner one.
                    var corruptionFilename = exception.Filename ?? innerException.Filename;
                    if (corruptionFilename == null)
                    {
                        Logger.Log(LogLevel.Error, "Cannot determine corrupted filename");
                    }
                    else
                    {
                        Logger.Log(LogLevel.Fatal, "Deleting corrupt file " + corruptionFilename);
                        File.Delete(corruptionFilename);

                        // The new process is started from the resource assembly's location, and
                        // this process then shuts down at the end of the catch.
                        Logger.Log(LogLevel.Fatal, "Re-launching application");
                        // ReSharper disable once AssignNullToNotNullAttribute
                        if (ResourceAssembly.Location != null)
                            System.Diagnostics.Process.Start(ResourceAssembly.Location);
                    }
                }

                Current.Shutdown();
                return null;
            } 
        }
    }
}
