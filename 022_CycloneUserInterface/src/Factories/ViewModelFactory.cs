/*
 * Builds the view models used by the user interface: document and dock panes, log views, operation
 * sequences and the single operations inside them, parameter domination tables and rows, and the
 * service panel. The constructor fetches four adapters from InterfaceRepository and takes a
 * parameter factory and a file service, and the Create methods later hand these to the view models
 * that need them. Sequence view models are chosen by OperationSequenceType and operation view
 * models by OperationPrimitive, and an unknown value throws instead of returning null. Many Create
 * methods pass this factory into the new view model. The only state shared between calls is the
 * error recovery list, the job queue manager property and the injected services.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.DataAccess.Entities;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Jobs;
using Common.Utilities;
using Cyclone.Business.Interfaces.Managers;
using Cyclone.Business.Interfaces.Models;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Controls;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Cyclone.UserInterface.Interfaces.Primitives;
using Cyclone.UserInterface.Logical;
using Cyclone.UserInterface.ViewModel;
using Cyclone.UserInterface.ViewModels;
using Cyclone.UserInterface.ViewModels.Dock;
using Cyclone.UserInterface.ViewModels.DragAndDrop;
using Cyclone.UserInterface.ViewModels.Logical;
using Cyclone.UserInterface.ViewModels.OperationSequence;
using Cyclone.UserInterface.ViewModels.ParameterDomination;
using Cyclone.UserInterface.ViewModels.Primitives;
using Cyclone.UserInterface.ViewModels.WaveformParametersViewModel;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Wrappers;

namespace Cyclone.UserInterface.Factories
{
    /// <summary>
    /// Implements IViewModelFactory by calling constructors directly. It keeps no cache: every
    /// Create method builds and returns a new object on each call, so two calls with the same
    /// arguments give two separate instances. State a view model needs from the printer,
    /// parameters, materials or hardware configuration is read from the adapters at the moment of
    /// the Create call, not when the factory is built.
    /// </summary>
    public class ViewModelFactory : IViewModelFactory
    {
        /// <summary>
        /// Starts as an empty list in the constructor and can be replaced by any caller.
        /// CreateErrorsListRecoverySequenceViewModel passes whichever list object this property
        /// holds at that moment. Assigning a new list here later does not change what view models
        /// created earlier received.
        /// </summary>
        public List<IErrorRecoverySequenceViewModel> ListErrorRecoverySequenceConfigurations { get; set; }

        /// <summary>
        /// Supplies ErrorTable to the error-related view models: both
        /// ErrorRecoverySequenceViewModel constructions, and the ErrorSimulator,
        /// RaiseErrorOperation, IgnoreError and ExitLoop operations. It also supplies RgbLedStrips
        /// to the service panel. ErrorTable is read again on each of those calls rather than stored
        /// by the factory.
        /// </summary>
        private readonly IPrinterAdapter _printerAdapter;
        /// <summary>
        /// Used only by CreateServiceViewModel, to read the integer values given to three of the
        /// linear axis view models.
        /// </summary>
        private readonly IParameterManagerAdapter _parameterManagerAdapter;
        /// <summary>
        /// Used only by CreateParametersLoaderViewModel.
        /// </summary>
        private readonly IParameterFactory _parameterFactory;
        /// <summary>
        /// Handed to the UpdateFromParameter, SaveStatusToParameter and IsParameterValid operation
        /// view models. Methods such as CreateCommandsViewModel, CreatePrinterViewModel,
        /// CreateClientInterfaceViewModel and CreateMaintenanceEditorViewModel take a file service
        /// as an argument instead, and that argument may be a different instance from this one.
        /// </summary>
        private readonly IOpenSaveFileService _openSaveFileService;        
        /// <summary>
        /// Its CartridgeCount sets how many material pump monitors the service panel gets. It is
        /// also the adapter given to each ChannelMaterialViewModel.
        /// </summary>
        private readonly IMaterialManagerAdapter _materialManagerAdapter;
        /// <summary>
        /// Its DoorConfigurations and FanConfigurations are enumerated by CreateServiceViewModel to
        /// build one door view model and one fan monitor per entry.
        /// </summary>
        private readonly IHardwareConfigurationAdapter _hardwareConfigurationAdapter;
        /// <summary>
        /// Not readonly, because it is set after construction through the JobQueueManager property.
        /// It is null until the property is assigned.
        /// </summary>
        private IJobQueueManager _jobQueueManager;

        /// <summary>
        /// All four adapters must already be registered in InterfaceRepository when the factory is
        /// constructed. A missing adapter throws NullReferenceException carrying the field name,
        /// and a null argument throws ArgumentNullException. The repository lookups run before the
        /// argument checks, so a missing adapter is reported even when an argument is also null.
        /// </summary>
        public ViewModelFactory(IParameterFactory parameterFactory, IOpenSaveFileService openSaveFileService)
        {
            // The null-coalescing throw stops construction at the first adapter the repository
            // cannot supply. Without it, a missing adapter would fail only later, inside whichever
            // Create method first used it.
            _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>() ?? throw new NullReferenceException(nameof(_parameterManagerAdapter));
            _printerAdapter = InterfaceRepository.Get<IPrinterAdapter>() ?? throw new NullReferenceException(nameof(_printerAdapter));
            _hardwareConfigurationAdapter = InterfaceRepository.Get<IHardwareConfigurationAdapter>() ?? throw new NullReferenceException(nameof(_hardwareConfigurationAdapter));
            _materialManagerAdapter = InterfaceRepository.Get<IMaterialManagerAdapter>() ?? throw new NullReferenceException(nameof(_materialManagerAdapter));
            // The list is created here so that the property is never null on a newly built
            // factory. CreateErrorsListRecoverySequenceViewModel can therefore be called before
            // anyone has added configurations to it.
            ListErrorRecoverySequenceConfigurations = new List<IErrorRecoverySequenceViewModel>();

            // Stored once and never reassigned. Every ParametersLoaderViewModel built later shares
            // this same parameter factory.
            _parameterFactory = parameterFactory ?? throw new ArgumentNullException(nameof(parameterFactory));
            _openSaveFileService = openSaveFileService ?? throw new ArgumentNullException(nameof(openSaveFileService));
        }

        #region general stuff

        /// <summary>
        /// Wraps the given command history without checking it; a null argument is passed on to the
        /// view model as is.
        /// </summary>
        public ICommandHistoryViewModel CreateCommandHistoryViewModel(ICommandHistory commandHistory)
        {
            return new CommandHistoryViewModel(commandHistory);
        }

        /// <summary>
        /// The parameters arrive as documentManagerViewModel then openSaveFileService, but
        /// CommandsViewModel takes them in the opposite order, so keep the swap when changing
        /// either signature. The factory is taken as an argument here rather than using this, so a
        /// caller may supply a different IViewModelFactory.
        /// </summary>
        public ICommandsViewModel CreateCommandsViewModel(IDocumentManagerViewModel documentManagerViewModel, IOpenSaveFileService openSaveFileService,
                                                              IViewModelFactory viewModelFactory, IViewFactory viewFactory)
        {
            return new CommandsViewModel(openSaveFileService, documentManagerViewModel, viewModelFactory, viewFactory);
        }

        #endregion

        #region Logging view models

        /// <summary>
        /// This method and the two that follow have the same shape. Each passes the logging control
        /// and LogType unchanged and differs only in the concrete log view model it builds.
        /// CreateJsonLogViewModel and CreateUsbTrafficViewModel, further down, follow the same
        /// pattern.
        /// </summary>
        public ILoggingViewModel CreateFirmwareLogViewModel(ILoggingControl loggingControl, LogType logType)
        {
            return new FirmwareLogViewModel(loggingControl, logType);
        }

        public ILoggingViewModel CreateCycloneLogViewModel(ILoggingControl loggingControl, LogType logType)
        {
            return new CycloneLogViewModel(loggingControl, logType);
        }

        public ILoggingViewModel CreateTclLogViewModel(ILoggingControl loggingControl, LogType logType)
        {
            return new TclLogViewModel(loggingControl, logType);
        }
        #endregion
        #region Dock view models

        /// <summary>
        /// Passes the tool list and layout file path through unchanged. Nothing here checks that
        /// the path exists or that the list is non-empty.
        /// </summary>
        public IDockLayoutViewModel CreateDockLayoutViewModel(IFileSystem fileSystem,
                                                              IDocumentManagerViewModel documentManagerViewModel,
                                                              IList<IToolViewModel> tools,
                                                              string layoutFilePath)
        {
            return new DockLayoutViewModel(fileSystem, documentManagerViewModel, tools, layoutFilePath);
        }

        /// <summary>
        /// Passes this factory as the first constructor argument instead of taking one from the
        /// caller, so the document manager always uses the same factory that created it.
        /// </summary>
        public IDocumentManagerViewModel CreateDocumentManagerViewModel(IFileSystem fileSystem)
        {
            return new DocumentManagerViewModel(this, fileSystem);
        }

        /// <summary>
        /// Chooses the editor view model from the document type. For example, DocumentType.Tcl with
        /// "startup.tcl" gives a TclEditorViewModel for that path. Only Json, Tcl and Text are
        /// handled, and any other value throws ArgumentOutOfRangeException naming documentType. The
        /// file path is not validated here.
        /// </summary>
        public IDocumentViewModel CreateDocumentViewModel(DocumentType documentType, string filePath)
        {
            switch (documentType)
            {
                case DocumentType.Json:
                    return new JsonEditorViewModel(filePath);
                case DocumentType.Tcl:
                    return new TclEditorViewModel(filePath);
                case DocumentType.Text:
                    return new TextEditorViewModel(filePath);
                default:
                    // A newly added DocumentType needs its own case above; otherwise opening a
                    // document of that type ends here with an exception.
                    throw new ArgumentOutOfRangeException(nameof(documentType));
            }
        }

        /// <summary>
        /// Each call creates a new SafetyViewModel, and only the HardwareStatusViewModel returned
        /// here receives it, so two hardware status view models never share safety state through
        /// this method.
        /// </summary>
        public IHardwareStatusViewModel CreateHardwareStatusViewModel()
        {
            var safetyViewModel = new SafetyViewModel();
            return new HardwareStatusViewModel(safetyViewModel);
        }

        /// <summary>
        /// Same shape as the logging methods above: the control and log type are passed through to
        /// a JSON log view model.
        /// </summary>
        public ILoggingViewModel CreateJsonLogViewModel(ILoggingControl loggingControl, LogType logType)
        {
            return new JsonLogViewModel(loggingControl, logType);
        }

        /// <summary>
        /// Combines the commands, the tool list and the dock layout into the menu view model. The
        /// same tool list given to CreateDockLayoutViewModel can be passed here, so both share one
        /// list object.
        /// </summary>
        public IMenuViewModel CreateMenuViewModel(ICommandsViewModel commandsViewModel, IList<IToolViewModel> tools,
                                                  IDockLayoutViewModel dockLayoutViewModel)
        {
            return new MenuViewModel(commandsViewModel, tools, dockLayoutViewModel);
        }

        /// <summary>
        /// Takes no arguments; the print manager view model is built with its default constructor.
        /// </summary>
        public IPrintManagerViewModel CreatePrintManagerViewModel()
        {
            return new PrintManagerViewModel();
        }

        /// <summary>
        /// Uses the file service passed by the caller, not the one injected into this factory.
        /// </summary>
        public IPrinterViewModel CreatePrinterViewModel(IOpenSaveFileService openSaveFileService)
        {
            return new PrinterViewModel(openSaveFileService);
        }

        /// <summary>
        /// The toolbar receives the commands view model and the command history directly, rather
        /// than a CommandHistoryViewModel.
        /// </summary>
        public IMainToolbarViewModel CreateToolbarViewModel(ICommandsViewModel commandsViewModel, ICommandHistory commandHistory)
        {
            return new MainToolbarViewModel(commandsViewModel, commandHistory);
        }

        /// <summary>
        /// Same shape as the other log view models: control and log type are passed through
        /// unchanged.
        /// </summary>
        public ILoggingViewModel CreateUsbTrafficViewModel(ILoggingControl loggingControl, LogType logType)
        {
            return new UsbTrafficViewModel(loggingControl, logType);
        }

        public IApplicationStateViewModel CreateApplicationStateViewModel()
        {
            return new ApplicationStateViewModel();
        }

        /// <summary>
        /// As with CreateCommandsViewModel, the factory and view factory come from the caller
        /// rather than from this instance.
        /// </summary>
        public IClientInterfaceViewModel CreateClientInterfaceViewModel(IOpenSaveFileService openSaveFileService,
                                                                        IViewModelFactory viewModelFactory, IViewFactory viewFactory)
        {
            return new ClientInterfaceViewModel(openSaveFileService, viewModelFactory, viewFactory);
        }
        #endregion

        #region Operation sequence view models

        /// <summary>
        /// Passes this factory along with the caller's view factory and operation configuration
        /// factory.
        /// </summary>
        public IPrimitivesViewModel CreatePrimitivesViewModel(IViewFactory viewFactory, IOperationConfigurationFactory operationConfigurationFactory)
        {
            return new PrimitivesViewModel(this, viewFactory, operationConfigurationFactory);
        }

        /// <summary>
        /// Rebuilds a sequence view model from a configuration that already exists. The
        /// configuration's SequenceType picks the concrete class. InJobMaintenance, ErrorRecovery
        /// and Wizard cast the configuration to their specific configuration interface, so a
        /// configuration whose SequenceType disagrees with its actual type throws
        /// InvalidCastException. A null configuration throws when SequenceType is read. Each branch
        /// passes this factory so the sequence can build its own operation view models.
        /// </summary>
        public IOperationSequenceViewModel CreateOperationalSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory,
                                                                              Common.CommandClient.Interfaces.IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
                                                                              IDragCanvas dragCanvas,
                                                                              IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory,
                                                                              IOperationSequenceConfiguration operationConfiguration)
        {
            switch (operationConfiguration.SequenceType)
            {
                case OperationSequenceType.InJobMaintenance:
                    // The explicit cast needs an object that implements
                    // IInJobMaintenanceSequenceConfiguration. A base configuration marked
                    // InJobMaintenance fails here rather than inside the view model.
                    return new InJobMaintenanceSequenceViewModel(operationConfigurationFactory, maintenanceSequencesAdapter, this,
                                                                 dragCanvas, drawingOperatorFactory, uiModelFactory, 
                                                                 (IInJobMaintenanceSequenceConfiguration)operationConfiguration);
                case OperationSequenceType.ErrorRecovery:
                    // ErrorRecovery is the only sequence type that also receives the printer's
                    // ErrorTable, read from the adapter at the moment of this call.
                    return new ErrorRecoverySequenceViewModel(operationConfigurationFactory,
                                                              maintenanceSequencesAdapter, this, dragCanvas,
                                                              drawingOperatorFactory, uiModelFactory,
                                                              _printerAdapter.ErrorTable,
                                                              (IErrorRecoverySequenceConfiguration)operationConfiguration);
                case OperationSequenceType.PrePrint:
                    // PrePrint, PostPrint, Shutdown, Startup, ReadyToPrint, Service and Bit all
                    // take the configuration as the base IOperationSequenceConfiguration, with no
                    // cast.
                    return new PrePrintSequenceViewModel(operationConfigurationFactory, maintenanceSequencesAdapter,
                                                         this, dragCanvas, drawingOperatorFactory, uiModelFactory, operationConfiguration);
                // Maintenance is the only case that passes its sequence type to the constructor
                // explicitly, because it uses the general OperationSequenceViewModel and not a
                // dedicated subclass.
                case OperationSequenceType.Maintenance:
                    return new OperationSequenceViewModel(OperationSequenceType.Maintenance,operationConfigurationFactory, maintenanceSequencesAdapter, this,
                                                          dragCanvas, drawingOperatorFactory, uiModelFactory, operationConfiguration);
                case OperationSequenceType.PostPrint:
                    return new PostPrintSequenceViewModel(operationConfigurationFactory, maintenanceSequencesAdapter, this,
                                                          dragCanvas, drawingOperatorFactory, uiModelFactory, operationConfiguration);
                case OperationSequenceType.Shutdown:
	                return new ShutdownSequenceViewModel(operationConfigurationFactory, maintenanceSequencesAdapter, this,
		                dragCanvas, drawingOperatorFactory, uiModelFactory, operationConfiguration);
                case OperationSequenceType.Startup:
	                return new StartupSequenceViewModel(operationConfigurationFactory, maintenanceSequencesAdapter, this,
		                dragCanvas, drawingOperatorFactory, uiModelFactory, operationConfiguration);
				case OperationSequenceType.ReadyToPrint:
	                return new ReadyToPrintSequenceViewModel(operationConfigurationFactory, maintenanceSequencesAdapter, this,
		                dragCanvas, drawingOperatorFactory, uiModelFactory, operationConfiguration);
                case OperationSequenceType.Wizard:
                    // As with InJobMaintenance, the cast to IWizardSequenceConfiguration throws if
                    // the configuration does not implement it.
                    return new WizardSequenceViewModel(operationConfigurationFactory, maintenanceSequencesAdapter, this,
                                                       dragCanvas, drawingOperatorFactory, uiModelFactory, 
                                                       (IWizardSequenceConfiguration)operationConfiguration);
                case OperationSequenceType.Service:
                    return new ServiceSequenceViewModel(operationConfigurationFactory, 
                                            maintenanceSequencesAdapter,
                                            this, 
                                            dragCanvas,
                                            drawingOperatorFactory,
                                            uiModelFactory, 
                                            operationConfiguration);
                case OperationSequenceType.Bit:
                    return new BitSequenceViewModel(operationConfigurationFactory,
                                                    maintenanceSequencesAdapter,
                                                    this,
                                                    dragCanvas,
                                                    drawingOperatorFactory,
                                                    uiModelFactory,
                                                    operationConfiguration);
                default:
                    // The message includes the SequenceType value, so a newly added sequence type
                    // that lacks a case here is named in the exception.
                    throw new InvalidOperationException($"Unrecognized SequenceType: {operationConfiguration.SequenceType}");
            }
        }

        /// <summary>
        /// Creates a new, empty sequence from a name and a Guid, with no existing configuration. It
        /// covers the same eleven sequence types as the overload above and passes the values to the
        /// matching constructors overloads, which take name and guid first. Neither name nor guid
        /// is checked, so a null name or Guid.Empty is passed through as is. ErrorRecovery again
        /// receives the printer's ErrorTable.
        /// </summary>
        public IOperationSequenceViewModel CreateOperationalSequenceViewModel(OperationSequenceType sequenceType, string name, Guid guid,
                                                                              IOperationConfigurationFactory operationConfigurationFactory,
                                                                              Common.CommandClient.Interfaces.IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
                                                                              IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory)
        {
            // An if/else chain over the same types as the switch above. A new sequence type has to
            // be added to both overloads, or one of the two ways of creating it will throw
            // InvalidOperationException.
            if (sequenceType == OperationSequenceType.InJobMaintenance)
                return new InJobMaintenanceSequenceViewModel(name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, this,
                                                             dragCanvas, drawingOperatorFactory, uiModelFactory);
            else if (sequenceType == OperationSequenceType.ErrorRecovery)
                return new ErrorRecoverySequenceViewModel(name, guid, operationConfigurationFactory,
                                                          maintenanceSequencesAdapter, this, dragCanvas,
                                                          drawingOperatorFactory, uiModelFactory,
                                                          _printerAdapter.ErrorTable);
            else if (sequenceType == OperationSequenceType.PrePrint)
                return new PrePrintSequenceViewModel(name, guid, operationConfigurationFactory, maintenanceSequencesAdapter,
                                                     this, dragCanvas, drawingOperatorFactory, uiModelFactory);
            else if (sequenceType == OperationSequenceType.PostPrint)
                return new PostPrintSequenceViewModel(name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, this,
                                                      dragCanvas, drawingOperatorFactory, uiModelFactory);
            else if (sequenceType == OperationSequenceType.Maintenance)
                return new OperationSequenceViewModel(OperationSequenceType.Maintenance, name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, this,
                                                      dragCanvas, drawingOperatorFactory, uiModelFactory);
            else if (sequenceType == OperationSequenceType.Shutdown)
	            return new ShutdownSequenceViewModel(name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, this,
		            dragCanvas, drawingOperatorFactory, uiModelFactory);
            else if (sequenceType == OperationSequenceType.Startup)
	            return new StartupSequenceViewModel(name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, this,
		            dragCanvas, drawingOperatorFactory, uiModelFactory);
			else if (sequenceType == OperationSequenceType.ReadyToPrint)
	            return new ReadyToPrintSequenceViewModel(name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, this,
		            dragCanvas, drawingOperatorFactory, uiModelFactory);
            else if (sequenceType == OperationSequenceType.Wizard)
                return new WizardSequenceViewModel(name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, this,
                                                   dragCanvas, drawingOperatorFactory, uiModelFactory);
            else if (sequenceType == OperationSequenceType.Service)
                return new ServiceSequenceViewModel(name, guid, operationConfigurationFactory, maintenanceSequencesAdapter,
                                        this, dragCanvas, drawingOperatorFactory, uiModelFactory);
            else if (sequenceType == OperationSequenceType.Bit)
                return new BitSequenceViewModel(name, guid, operationConfigurationFactory, maintenanceSequencesAdapter,
                                               this, dragCanvas, drawingOperatorFactory, uiModelFactory);
            else
                throw new InvalidOperationException($"Unrecognized OperationSequenceType: {sequenceType}");
        }

        /// <summary>
        /// Maps an OperationPrimitive to its operation view model. Most branches pass the token
        /// source, the configuration factory and the configuration. A group of prompt, selection,
        /// parameter and condition primitives (PromptYesNo, Repeat, SelectFromList, SetParameter,
        /// FileExists and others) receives no token source from this method. Some branches also
        /// pass dragCanvas, which defaults to null when the caller omits it. ErrorSimulator,
        /// RaiseErrorOperation, IgnoreError and ExitLoop get the printer's ErrorTable.
        /// UpdateFromParameter, SaveStatusToParameter and IsParameterValid get the injected file
        /// service. The configuration defaults to null and is passed through unchanged.
        /// </summary>
        public IOperationViewModel CreateOperationViewModel(OperationPrimitive primitive, CancellationTokenSource tokenSource,
                                                            IOperationConfigurationFactory operationConfigurationFactory,
                                                            IOperationConfiguration configuration = null, IDragCanvas dragCanvas = null)
        {
            // The branches are tested from top to bottom and the first match returns. Class names
            // do not always follow the primitive name: SelectFromList builds SelectionViewModel,
            // and HOWMain builds HowMainViewModel. Argument order also varies: PrimitiveDuration
            // takes dragCanvas before configuration, Wait also receives the primitive itself, and
            // RecoverPrintJob and LoopFromList take no token source. A primitive with no branch
            // here reaches the final else and throws InvalidOperationException naming it.
            if (primitive == OperationPrimitive.InitPlatterAxis)
                return new InitPlatterAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.InitPrintheadAxis)
                return new InitPrintheadAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.InitUvAxis)
                return new InitUvAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.InitServiceStationAxis)
                return new InitServiceStationAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.InitMaint)
                return new InitMaintViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MovePlatterAxis)
                return new MovePlatterAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MoveUvAxis)
                return new MoveUvAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MaintMoveToSs)
                return new MaintMoveToSsViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MaintWipe)
                return new MaintWipeViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.Purge)
                return new PurgeViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MovePrintheadAxis)
                return new MovePrintheadAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MoveServiceStationAxis)
                return new MoveServiceStationAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.FireAll)
                return new FireAllViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.PressVac)
                return new PressVacViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetBlockAutofill)
                return new SetBlockAutofillViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.RunRoller)
                return new RunRollerViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.AlongWasteCure)
                return new AlongWasteCureViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.FreezeWaste)
                return new FreezeWasteViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.RetractMaterial)
                return new RetractMaterialViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ErrorSimulator)
                return new ErrorSimulatorViewModel(tokenSource, operationConfigurationFactory, _printerAdapter.ErrorTable, configuration);
            else if (primitive == OperationPrimitive.AirBlast)
                return new AirBlastViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.WriteHeadboardReg)
                return new WriteHeadboardRegViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.WriteHeadboardDriverReg)
                return new WriteHeadboardDriverRegViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.PowerDown)
                return new PowerDownViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ReadHeadboardReg)
                return new ReadHeadboardRegViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetHeadboardVpp)
                return new SetHeadboardVppViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetHeadboardWaveform)
                return new SetHeadboardWaveformViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.RaiseErrorOperation)
                return new RaiseErrorOperationViewModel(tokenSource, operationConfigurationFactory, _printerAdapter.ErrorTable, configuration);
            else if (primitive == OperationPrimitive.HeatersOnOff)
                return new HeatersOnOffViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.LockUnlockDoor)
                return new LockUnlockDoorViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetMainUvIntensity)
                return new SetMainUvIntensityViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetLevelSenseState)
                return new SetLevelSenseStateViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.DisablePlatterAxis)
                return new DisablePlatterAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.DisablePrintheadAxis)
                return new DisablePrintheadAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.DisableServiceStationAxis)
                return new DisableServiceStationAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.DisableUvAxis)
                return new DisableUvAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ClearErrorState)
                return new ClearErrorStateViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.VacuumCalibration)
                return new VacuumCalibrationViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.PressureCalibration)
                return new PressureCalibrationViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetFirmwareState)
                return new SetFirmwareStateViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ReadWritePrintheadData)
                return new ReadWritePrintheadDataViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MaintMoveToWipeIn)
                return new MaintMoveToWipeInViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MaintWipeIn)
                return new MaintWipeInViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.RunPrintJob)
                return new RunPrintJobViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.EnvironmentFansOnOff)
                return new EnvironmentFansOnOffViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.PumpMove)
                return new PumpMoveViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MaskAlert)
                return new MaskAlertViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.EmptyHead)
                return new EmptyHeadViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.RecoverPrintJob)
                return new RecoverPrintJobViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CancelOnTravelIdMismatch)
                return new CancelOnTravelIdMismatchViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ParameterDominationOperation)
                return new ParameterDominationOperationViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CancelOnRollerKnock)
                return new CancelOnRollerKnockViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CalibrateCartridge)
                return new CalibrateCartridgeViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ClearActiveErrors)
                return new ClearActiveErrorsViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ReadWritePositionCompensation)
                return new ReadWritePositionCompensationViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.AirBlastFinalize)
                return new AirBlastFinalizeViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.HRWMain)
                return new HRWMainViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.EnableStop)
                return new EnableStopViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CancelOnFillingTimeout)
                return new CancelOnFillingTimeoutViewModel(tokenSource, operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.CancelOnThetaStall)
                return new CancelOnThetaStallViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.HOWMain)
                return new HowMainViewModel(tokenSource, operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.GeoCalibration)
                return new GeoCalibrationViewModel(tokenSource, operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.WetWastePump)
                return new WetWastePumpViewModel(tokenSource, operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.IgnoreError)
                return new IgnoreErrorViewModel(tokenSource, operationConfigurationFactory, _printerAdapter.ErrorTable, configuration);
            else if (primitive == OperationPrimitive.SaveExpectedMaterial)
                return new SaveExpectedMaterialViewModel(tokenSource, operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.DatabaseMigration)
                return new DatabaseMigrationViewModel(tokenSource, operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.CheckMissingNozzles)
                return new CheckMissingNozzlesViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetErrorPopupable)
                return new SetErrorPopupableViewModel(tokenSource, operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.BlockStatus)
                return new BlockStatusViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetIsLastOperation)
                return new SetIsLastOperationViewModel(tokenSource, operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.CancelOnThetaEncoderError)
                return new CancelOnThetaEncoderErrorViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ResetCounters)
                return new ResetCountersViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CacheTableOperation)
                return new CacheTableOperationViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.WiperCalibration)
                return new WiperCalibrationViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ServiceStationLed)
                return new ServiceStationLedViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ResetMainboard)
                return new ResetMainboardViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SelectCartridgesAndWasteContainer)
                return new SelectCartridgesAndWasteContainerViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.LoadCellCalibration)
                return new LoadCellCalibrationViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.EnvironmentSettings)
                return new EnvironmentSettingsViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MoveMaterialPump)
                return new MoveMaterialPumpViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.HaspFile)
                return new HaspFileViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MaterialManagerHowSuccess)
                return new MaterialManagerHowSuccessViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.StartMrwPrint)
                return new StartMrwPrintViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MrwSelectMaterials)
                return new MrwSelectMaterialsViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SaveMrwStatusSnapShot)
                return new SaveMrwStatusSnapShotViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.InitialPrinterSetup)
                return new InitialPrinterSetupViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.PostPrintUvScanning)
                return new PostPrintUvScanningViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.WetHOWMain)
                return new WetHOWMainViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.TimerOperation)
                return new TimerOperationViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.WetHOWSetHeadboardVpp)
                return new WetHOWSetHeadboardVppViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.WetHOWFireAll)
                return new WetHOWFireAllViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MoveThetaAxis)
                return new MoveThetaAxisViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CleanGCJobQueue)
                return new CleanGCJobQueueViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.LaunchInstallerCommand)
                return new LaunchInstallerCommandViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ExportC2VFile)
                return new ExportC2VFileViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.LoadV2CFile)
                return new LoadV2CFileViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.DisableActiveBay)
                return new DisableActiveBayViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CleansersMrwSuccessful)
                return new CleansersMrwSuccessfulViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SendMrwMessage)
                return new SendMrwMessageViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.BofaEnable)
                return new BofaEnableViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.BlockFloodSensorCalibration)
                return new BlockFloodSensorCalibrationViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SelectiveSetHeadboardVpp)
                return new SelectiveSetHeadboardVppViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetActiveCartridge)
                return new SetActiveCartridgeViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.TrayHeightAdjustment)
                return new TrayHeightAdjustmentViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.DisableRoller)
                return new DisableRollerViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.DisablePlatterTheta)
                return new DisablePlatterThetaViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment)
                return new MovePlatterAxisInTrayHeightAdjustmentViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.UpdateFwParametersFromDb)
                return new UpdateFwParametersFromDbViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.Bit)
                return new BitViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetBitId)
                return new SetBitIdViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CaptureCurrentHeaterTemperature)
                return new CaptureCurrentHeaterTemperatureViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.EnableHeater)
                return new EnableHeaterViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetHeaterState)
                return new SetHeaterStateViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.BitSample)
                return new BitSampleViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.HeatersOnMaxTemp)
                return new HeatersOnMaxTempViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.PreheaterFlushingOnOff)
                return new PreheaterFlushingOnOffViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.BitCheckHeadboardConnectionToMainboard)
                return new BitCheckHeadboardConnectionToMainboardViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.BitCheckFanSpeed)
                return new BitCheckFanSpeedViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.EnvironmentFansOnOffById)
                return new EnvironmentFansOnOffByIdViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.LoopFromList)
                return new LoopFromListViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.PreventResume)
                return new PreventResumeViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SaveDataToZipFile)
                return new SaveDataToZipFileViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.PromptToContinue)
                return new PromptToContinueViewModel(operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.PromptYesNo)
                return new PromptYesNoViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.Repeat)
                return new RepeatViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.Wait)
                return new WaitViewModel(primitive, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SelectFromList)
                return new SelectionViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.EnterValue)
                return new EnterValueViewModel(operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.StatusAction)
                return new StatusActionViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ParameterAction)
                return new ParameterActionViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SetParameter)
                return new SetParameterViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.UpdateFromParameter)
                return new UpdateFromParameterViewModel(operationConfigurationFactory, _openSaveFileService, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.SaveStatusToParameter)
                return new SaveStatusToParameterViewModel(operationConfigurationFactory, _openSaveFileService, configuration);
            else if (primitive == OperationPrimitive.SelectChannels)
                return new SelectChannelsViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.SelectPrintheads)
                return new SelectPrintheadsViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.ExitLoop)
                return new ExitLoopViewModel(operationConfigurationFactory, _printerAdapter.ErrorTable, configuration);
            else if (primitive == OperationPrimitive.PrimitiveDuration)
                return new PrimitiveDurationViewModel(operationConfigurationFactory, dragCanvas, configuration);
            else if (primitive == OperationPrimitive.GenericTrueFalse)
                return new GenericTrueFalseViewModel(operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.IsWetWasteEnabled)
                return new IsWetWasteEnabledViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.IsLoadCellCalibrationEnabledToContinue)
                return new IsLoadCellCalibrationEnabledToContinueViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.RecoverWizard)
                return new RecoverWizardViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.MoveThetaAbs)
                return new MoveThetaAbsViewModel(tokenSource, operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CancelAllJobs)
                return new CancelAllJobsViewModel(tokenSource, operationConfigurationFactory, configuration, dragCanvas);
            else if (primitive == OperationPrimitive.IsGeoCalibFileExist)
                return new IsGeoCalibFileExistViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.IsParameterValid)
                return new IsParameterValidViewModel(operationConfigurationFactory, _openSaveFileService, configuration);
            else if (primitive == OperationPrimitive.UsbDriveAvailable)
                return new UsbDriveAvailableViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.FileExists)
                return new FileExistsViewModel(operationConfigurationFactory, configuration);
            else if (primitive == OperationPrimitive.CheckMachineRestrictions)
                return new CheckMachineRestrictionsViewModel(operationConfigurationFactory, configuration);
            else
                throw new InvalidOperationException($"Unrecognized OperationPrimitive: {primitive}");
        }

        /// <summary>
        /// Holds a job queue manager assigned after construction. No other member of this class
        /// reads it, so assigning it changes no view model that this factory has already created.
        /// </summary>
        public IJobQueueManager JobQueueManager
        {
            get => _jobQueueManager;
            set
            {
                // On an interface-typed value, == compares references, so assigning the same
                // instance again returns before the field is written.
                if (value == _jobQueueManager)
                    return;

                _jobQueueManager = value;
            }
        }

        /// <summary>
        /// Builds a view model that refers to another sequence by its name. The name and the
        /// optional configuration are passed through without any check that such a sequence exists.
        /// </summary>
        public IOperationViewModel CreateEmbeddedSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory,
                                                                   Common.CommandClient.Interfaces.IMaintenanceSequencesAdapter maintenanceSequencesAdapter, string sequenceName, 
                                                                   IOperationConfiguration configuration = null)
        {
            return new EmbeddedSequenceViewModel(operationConfigurationFactory, maintenanceSequencesAdapter, sequenceName, configuration);
        }

        /// <summary>
        /// Passes the interval through as given. A TimeSpan.Zero or negative interval is not
        /// rejected by this method.
        /// </summary>
        public IOperationViewModel CreateEmbeddedSequenceBranchViewModel(IOperationConfigurationFactory operationConfigurationFactory,
                                                                         TimeSpan sequenceInterval, IOperationConfiguration configuration = null)
        {
            return new EmbeddedSequenceBranchViewModel(operationConfigurationFactory, sequenceInterval, configuration);
        }

        #endregion

        /// <summary>
        /// Creates one ChannelMaterialViewModel for each channel index from 0 up to CartridgeCount
        /// minus 1. For example, a count of 4 gives models for indices 0, 1, 2 and 3, and a count
        /// of 0 gives an empty collection. The loop bound comes from an adapter fetched again from
        /// InterfaceRepository on every call, which throws if none is registered at that moment.
        /// Each model, however, receives the adapter stored by the constructor.
        /// </summary>
        public IChannelMaterialsViewModel CreateChannelMaterialsViewModel()
        {
            var materialManagerAdapter = InterfaceRepository.Get<IMaterialManagerAdapter>() ?? throw new NullReferenceException("materialManagerAdapter");
            var models = new List<IChannelMaterialViewModel>();

            // CartridgeCount is read on every pass of the loop condition, not once before the
            // loop.
            for (int channelIndex = 0; channelIndex < materialManagerAdapter.CartridgeCount; channelIndex++)
            {
                models.Add(new ChannelMaterialViewModel(channelIndex, _materialManagerAdapter));
            }

            // The list is filled completely before it is wrapped, so the ChannelMaterialsViewModel
            // receives models in ascending channel order.
            return new ChannelMaterialsViewModel(models);
        }

        /// <summary>
        /// Every dependency comes from the caller, including the view model factory. Nothing is
        /// taken from this instance's fields.
        /// </summary>
        public IMaintenanceEditorViewModel CreateMaintenanceEditorViewModel(IViewModelFactory viewModelFactory, IViewFactory viewFactory,
                                                                            IOperationConfigurationFactory operationConfigurationFactory, 
                                                                            IOpenSaveFileService openSaveFileService,
                                                                            IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory)
        {
            return new MaintenanceEditorViewModel(viewModelFactory, viewFactory, operationConfigurationFactory, openSaveFileService,
                                                  drawingOperatorFactory, uiModelFactory);
        }

        /// <summary>
        /// Wraps the given choices for single selection. The list is passed on as given, with no
        /// check for null or empty.
        /// </summary>
        public SelectableListViewModel CreateSelectableListViewModel(IList<string> selectionChoices)
        {
            return new SelectableListViewModel(selectionChoices);
        }

        /// <summary>
        /// The multi-selection counterpart, used with the choices for a loop-from-list operation.
        /// </summary>
        public MultiSelectableListViewModel CreateMultiSelectableListViewModel(IList<string> loopFromListChoices)
        {
            return new MultiSelectableListViewModel(loopFromListChoices);
        }

        /// <summary>
        /// Passes the array of runtime values through as given.
        /// </summary>
        public EnterRuntimeValuesViewModel CreateEnterRuntimeValuesViewModel(ICoreValue[] propertyMap)
        {
            return new EnterRuntimeValuesViewModel(propertyMap);
        }

        /// <summary>
        /// Passes the parameter array through as given.
        /// </summary>
        public EnterParametersViewModel CreateEnterParametersViewModel(IParameter[] parameters)
        {
            return new EnterParametersViewModel(parameters);
        }

        public ResetErrorStateViewModel CreateResetErrorStateViewModel()
        {
            return new ResetErrorStateViewModel();
        }

        /// <summary>
        /// Each tuple pairs an OperationPrimitive with a string, and the list is passed on as
        /// given.
        /// </summary>
        public ConfigureCategoriesViewModel CreateConfigureCategoriesViewModel(IList<Tuple<OperationPrimitive, string>> primitiveSortCategories)
        {
            return new ConfigureCategoriesViewModel(primitiveSortCategories);
        }

        /// <summary>
        /// Uses the parameter factory injected through the constructor, so every loader built by
        /// this factory shares it.
        /// </summary>
        public ParametersLoaderViewModel CreateParametersLoaderViewModel()
        {
            return new ParametersLoaderViewModel(_parameterFactory);
        }

        /// <summary>
        /// Passes the current ListErrorRecoverySequenceConfigurations list. The list belongs to the
        /// factory, so additions made through the property after this call are visible through the
        /// same list object.
        /// </summary>
        public ErrorsListRecoverySequenceViewModel CreateErrorsListRecoverySequenceViewModel()
        {
            return new ErrorsListRecoverySequenceViewModel(ListErrorRecoverySequenceConfigurations);
        }
        #region Misc window View Models

        /// <summary>
        /// This window group and the parameter domination group that follows build their view
        /// models either with no arguments or with a single argument that is passed on unchanged.
        /// </summary>
        public ParametersViewModel CreateParametersViewModel()
        {
            return new ParametersViewModel();
        }

        public CountersViewModel CreateCountersViewModel()
        {
            return new CountersViewModel();
        }

        /// <summary>
        /// The bool array is passed as given; its length is not checked against any channel count
        /// here.
        /// </summary>
        public SelectedChannelsViewModel CreateSelectedChannelsViewModel(bool[] selectedChannels)
        {
            return new SelectedChannelsViewModel(selectedChannels);
        }

        /// <summary>
        /// As with the channel selection above, the bool array is passed through without a length
        /// check.
        /// </summary>
        public SelectedPrintheadsViewModel CreateSelectedPrintheadsViewModel(bool[] selectedPrintheads)
        {
            return new SelectedPrintheadsViewModel(selectedPrintheads);
        }

        public SelectedSingleChannelViewModel CreateSelectedSingleChannelViewModel()
        {
            return new SelectedSingleChannelViewModel();
        }

        public SelectedSinglePrintheadViewModel CreateSelectedSinglePrintheadViewModel()
        {
            return new SelectedSinglePrintheadViewModel();
        }

        /// <summary>
        /// The dialog text is passed through unchanged; a null or empty string is not rejected.
        /// </summary>
        public ThemedDialogViewModel CreateThemedDialogViewModel(string text)
        {
            return new ThemedDialogViewModel(text);
        }

        public MaintenanceDataViewModel CreateMaintenanceDataViewModel()
        {
            return new MaintenanceDataViewModel();
        }

        public ILicenseInfoViewModel CreateLicenseInfoViewModel()
        {
            return new LicenseInfoViewModel();
        }

        #endregion

        #region Parameter Domination View models
        /// <summary>
        /// Each parameter domination table view model in this group receives this factory. The
        /// matching row-level Create…DataViewModel methods appear further down in the same region.
        /// </summary>
        public ParameterDominationViewModel CreateParameterDominationViewModel()
        {
            return new ParameterDominationViewModel(this);
        }

        public CalibrationTableViewModel CreateCalibrationTableViewModel()
        {
            return new CalibrationTableViewModel(this);
        }

        public MaterialTableViewModel CreateMaterialTableViewModel()
        {
            return new MaterialTableViewModel(this);
        }

        public ModeMaterialTableViewModel CreateModeMaterialTableViewModel()
        {
            return new ModeMaterialTableViewModel(this);
        }

        public ErrorRecoveryTableViewModel CreateErrorRecoveryTableViewModel()
        {
            return new ErrorRecoveryTableViewModel(this);
        }

        /// <summary>
        /// Builds the MRW table view model with this factory, in the same way as the other table
        /// view models.
        /// </summary>
        public MrwTableViewModel CreaMrwTableViewModel()
        {
            return new MrwTableViewModel(this);
        }

        public AlertActionTableViewModel CreateAlertActionTableViewModel()
        {
            return new AlertActionTableViewModel(this);
        }

        public PrintModeTableViewModel CreatePrintModeTableViewModel()
        {
            return new PrintModeTableViewModel(this);
        }

        public RuleParameterTableViewModel CreateRuleParameterTableViewModel()
        {
            return new RuleParameterTableViewModel(this);
        }

        public WaveformTableViewModel CreateWaveformTableViewModel()
        {
            return new WaveformTableViewModel(this);
        }

        /// <summary>
        /// Names the type with its full namespace, which pins it to the ParameterDomination
        /// namespace among the several view model namespaces imported above.
        /// </summary>
        public Cyclone.UserInterface.ViewModels.ParameterDomination.CalibrationDataViewModel CreateCalibrationDataViewModel(ICalibrationData calibrationData)
        {
            return new Cyclone.UserInterface.ViewModels.ParameterDomination.CalibrationDataViewModel(calibrationData);
        }

        /// <summary>
        /// Also fully qualified, for the same reason as the calibration data view model above.
        /// </summary>
        public Cyclone.UserInterface.ViewModels.ParameterDomination.MaterialDataViewModel CreateMaterialDataViewModel(IMaterialData materialData)
        {
            return new Cyclone.UserInterface.ViewModels.ParameterDomination.MaterialDataViewModel(materialData);
        }

        public AlertActionDataViewModel CreateAlertActionDataViewModel(IAlertActionData alertActionData)
        {
            return new AlertActionDataViewModel(alertActionData);
        }

        /// <summary>
        /// Receives the MRW row together with the material data list, both passed as given.
        /// </summary>
        public MrwDataViewModel CreateMrwDataViewModel(IMrwData mrwData, IList<IMaterialData> materialDataList)
        {
            return new MrwDataViewModel(mrwData, materialDataList);
        }

        public PrintModeDataViewModel CreatePrintModeDataViewModel(IPrintModeData printModeData)
        {
            return new PrintModeDataViewModel(printModeData);
        }

        public RuleParameterDataViewModel CreateRuleParameterDataViewModel(IRuleParameterData ruleParameterData)
        {
            return new RuleParameterDataViewModel(ruleParameterData);
        }

        /// <summary>
        /// Receives the waveform row together with the calibration data list, both passed as given.
        /// </summary>
        public WaveformDataViewModel CreateWaveformDataViewModel(IWaveformData waveformData, IList<ICalibrationData> calibrationDataList)
        {
            return new WaveformDataViewModel(waveformData, calibrationDataList);
        }

        /// <summary>
        /// Passes the mode-material row and four lookup lists through unchanged, in the same order
        /// as the parameters.
        /// </summary>
        public ModeMaterialDataViewModel CreateModeMaterialDataViewModel(IModeMaterialData modeMaterialData, IList<IMaterialData> materialDataList,
                                                                        IList<IPrintModeData> printmodeDataList, IList<IWaveformData> waveformDataList,
                                                                        IList<string> IJMaintenenceNameList)
        {
            return new ModeMaterialDataViewModel(modeMaterialData, materialDataList, printmodeDataList, waveformDataList, IJMaintenenceNameList);
        }

        /// <summary>
        /// Pairs one ErrorInStateRecovery entity with the list of available error recovery
        /// configurations, both passed as given.
        /// </summary>
        public IErrorRecoveryDataViewModel CreateErrorsRecoveriesDbDataViewModel(ErrorInStateRecovery err, IList<IErrorRecoverySequenceConfiguration> errorRecoveryConfigurationsList)
        {
            return new ErrorRecoveryDataViewModel(err, errorRecoveryConfigurationsList);
        }

        #endregion

        /// <summary>
        /// Builds the service panel from current hardware and parameter state. It creates six axis
        /// view models in a fixed order, one RGB strip view model per printer strip, one door view
        /// model per door configuration, one fan monitor per fan configuration and one material
        /// pump monitor per cartridge. For example, 2 doors, 3 fans and 4 cartridges give 2 door
        /// view models wrapped in a DoorsViewModel, 3 fan monitors, and pump monitors for indices 0
        /// to 3. All of these counts and values are read once, on each call.
        /// </summary>
        public IServiceViewModel CreateServiceViewModel()
        {
            // Three linear axes get an integer read from the parameter manager at this moment, the
            // roller linear axis gets a constant 0, and the two rotational axes get no value. The
            // order of this array is the order ServiceViewModel receives.
            var axisViewModels = new IAxisViewModel[]
                                 {
                                     new LinearAxisViewModel(Axis.PlatterLinear, _parameterManagerAdapter.GetIntegerValue(ParameterIDs.PLATTER_HOME_POSITION)),
                                     new LinearAxisViewModel(Axis.Printhead, _parameterManagerAdapter.GetIntegerValue(ParameterIDs.PRINTHEAD_MIN_SOFT_LIMIT)),
                                     new LinearAxisViewModel(Axis.Uv, _parameterManagerAdapter.GetIntegerValue(ParameterIDs.UV_HOME_POSITION)),
                                     new LinearAxisViewModel(Axis.RollerLinear, 0),
                                     new RotationalAxisViewModel(Axis.PlatterTheta),
                                     new RotationalAxisViewModel(Axis.RollerTheta)
                                 };

            var rgbLedStripViewModels = new List<IRgbLedStripViewModel>();

            // The strip's Name and Index are copied into the new view model; the strip object
            // itself is not passed.
            foreach (var strip in _printerAdapter.RgbLedStrips)
            {
                rgbLedStripViewModels.Add(new RgbLightStripViewModel(strip.Name, strip.Index));
            }

            // Both lamp view models get fixed label strings here rather than values from
            // configuration.
            var mainUvLampViewModel = new MainUvLampViewModel("Main UV Lamp");
            var sSLedViewModel = new SSLedViewModel("SS LED View Model");

            var doorViewModels = new List<IDoorViewModel>();

            // Uses the configuration's Name and Index, so doors appear in the order the hardware
            // configuration lists them.
            foreach (var configuration in _hardwareConfigurationAdapter.DoorConfigurations)
            {
                doorViewModels.Add(new DoorViewModel(configuration.Name, configuration.Index));
            }

            // The individual door view models are grouped into one DoorsViewModel, which is what
            // ServiceViewModel receives.
            var doorsViewModel = new DoorsViewModel(doorViewModels);
            // These four monitors take no arguments; each call creates new ones that are not
            // shared with any other service view model.
            var wasteCuringViewModel = new WasteCuringMonitorViewModel();
            var environmentMonitorViewModel = new EnvironmentMonitorViewModel();
            var pressvacMonitorViewModel = new PressvacMonitorViewModel();
            var printBlockServiceMonitorViewModel = new PrintBlockServiceMonitorViewModel();
            
            var fanMonitorViewModels = new List<IFanMonitorViewModel>();

            // Same pattern as the doors: one fan monitor per fan configuration, with that
            // configuration's Name and Index.
            foreach (var config in _hardwareConfigurationAdapter.FanConfigurations)
            { 
                fanMonitorViewModels.Add(new FanMonitorViewModel(config.Name, config.Index));
            }

            var materialPumpMonitorViewModels = new List<IMaterialPumpMonitorViewModel>();

            // Uses the cartridge count from the adapter stored at construction. A count of 0
            // leaves the pump monitor list empty.
            for (int index = 0; index < _materialManagerAdapter.CartridgeCount; index++)
                materialPumpMonitorViewModels.Add(new MaterialPumpMonitorViewModel(index));

            // Arguments are positional and must stay in the order of the ServiceViewModel
            // constructor. Both the axis array and the lists are passed as built above.
            return new ServiceViewModel(axisViewModels, rgbLedStripViewModels, mainUvLampViewModel, sSLedViewModel,
                                        doorsViewModel, wasteCuringViewModel, environmentMonitorViewModel,
                                        pressvacMonitorViewModel, printBlockServiceMonitorViewModel, fanMonitorViewModels,
										materialPumpMonitorViewModels);
        }

        #region 
        /// <summary>
        /// Receives this factory, like the parameter domination table view models.
        /// </summary>
        public ITranslationViewModel CreateTranslationViewModel()
        {
            return new TranslationViewModel(this);
        }

        /// <summary>
        /// Passes the wizard name and screen name through unchanged. Neither is checked for null or
        /// empty.
        /// </summary>
        public ITranslationDataViewModel CreateTranslationDataViewModel(string wizardName, string screenName)
        {
            return new TranslationDataViewModel(wizardName, screenName);
        }
        #endregion
    }
}
