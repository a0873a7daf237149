namespace Cyclone.UserInterface.Interfaces.Factories;

using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using Common.Business;
using Cyclone.Business.Interfaces.Models;
using Cyclone.UserInterface.ViewModels;
using Cyclone.UserInterface.ViewModels.ParameterDomination;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.DataAccess.Entities;
using Common.Services.Interfaces;
using Cyclone.UserInterface.Interfaces.Controls;
using Cyclone.UserInterface.Interfaces.Primitives;
using Jaldetia.Common.Utilities.Wrappers;

/// <summary>
/// Provides an interface for factory methods for creating viewmodels.
/// </summary>
public interface IViewModelFactory
{
    /// <summary>
    /// List all possible error recovery sequence configuration.
    /// </summary>
    List<IErrorRecoverySequenceViewModel> ListErrorRecoverySequenceConfigurations { get; set; }

    /// <summary>
    /// Create a command history viewmodel with the specified command history model.
    /// </summary>
    /// <param name="commandHistory">The command history model the viewmodel will control.</param>
    /// <returns>The newly created viewmodel.</returns>
    ICommandHistoryViewModel CreateCommandHistoryViewModel(ICommandHistory commandHistory);

    /// <summary>
    /// Create a viewmodel for interacting with commands through the clientinterface.
    /// </summary>
    /// <param name="openSaveFileService">
    /// A service to use for interacting with commands that open/save files.
    /// </param>
    /// <param name="viewModelFactory">A factory for creating viewmodels.</param>
    /// <param name="viewFactory">A factory for creating views.</param>
    /// <param name="documentManagerViewModel">The document manager.</param>
    /// <returns>The newly created viewmodel.</returns>
    ICommandsViewModel CreateCommandsViewModel(
        IDocumentManagerViewModel documentManagerViewModel,
        IOpenSaveFileService openSaveFileService,
        IViewModelFactory viewModelFactory,
        IViewFactory viewFactory);

    /// <summary>
    /// Create a viewmodel for viewing/controlling the firmware log.
    /// </summary>
    /// <param name="loggingControl">The firmware log control this viewmodel controls.</param>
    /// <param name="logType">The log type.</param>
    /// <returns>The newly created viewmodel.</returns>
    ILoggingViewModel CreateFirmwareLogViewModel(ILoggingControl loggingControl, LogType logType);

    /// <summary>
    /// Create a viewmodel for viewing/controlling the Cyclone log.
    /// </summary>
    /// <param name="loggingControl">The Cyclone log control this viewmodel controls.</param>
    /// <param name="logType">The log type.</param>
    /// <returns>The newly created viewmodel.</returns>
    ILoggingViewModel CreateCycloneLogViewModel(ILoggingControl loggingControl, LogType logType);

    /// <summary>
    /// Create a viewmodel for viewing/controlling the TCL log.
    /// </summary>
    /// <param name="loggingControl">The TCL log control this viewmodel controls.</param>
    /// <param name="logType">The log type.</param>
    /// <returns>The newly created viewmodel.</returns>
    ILoggingViewModel CreateTclLogViewModel(ILoggingControl loggingControl, LogType logType);

    /// <summary>
    /// Create a viewmodel for managing the dock layout.
    /// </summary>
    /// <param name="fileSystem">The file system wrapper.</param>
    /// <param name="tools">The ToolViewModels that contain the UI for the various things the user can do.</param>
    /// <param name="documentManagerViewModel">The document manager.</param>
    /// <param name="layoutFilePath">The file location of the layout file.</param>
    /// <returns>The newly created viewmodel.</returns>
    IDockLayoutViewModel CreateDockLayoutViewModel(
        IFileSystem fileSystem,
        IDocumentManagerViewModel documentManagerViewModel,
        IList<IToolViewModel> tools,
        string layoutFilePath);

    /// <summary>
    /// Create a viewmodel for controlling/viewing the documents that are currently open.
    /// </summary>
    /// <param name="fileSystem">The file system wrapper.</param>
    /// <returns>The newly created viewmodel.</returns>
    IDocumentManagerViewModel CreateDocumentManagerViewModel(IFileSystem fileSystem);

    /// <summary>
    /// Create a document using the specified document type and file path.
    /// </summary>
    /// <param name="documentType">The type of document to create.</param>
    /// <param name="filePath">The path of the file to load.</param>
    /// <returns>The newly created document.</returns>
    IDocumentViewModel CreateDocumentViewModel(DocumentType documentType, string filePath);

    /// <summary>
    /// Create a viewmodel for viewing/controlling the hardware status.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    IHardwareStatusViewModel CreateHardwareStatusViewModel();

    /// <summary>
    /// Create a viewmodel for viewing/controlling the JSON log.
    /// </summary>
    /// <param name="loggingControl">The JSON log control this viewmodel controls.</param>
    /// <param name="logType">The log type.</param>
    /// <returns>The newly created viewmodel.</returns>
    ILoggingViewModel CreateJsonLogViewModel(ILoggingControl loggingControl, LogType logType);

    /// <summary>
    /// Create a viewmodel for accessing the main menu.
    /// </summary>
    /// <param name="commandsViewModel">The commands.</param>
    /// <param name="tools">The ToolViewModels that contain the UI for the various things the user can do.</param>
    /// <param name="dockLayoutViewModel">The view model for the dock layout.</param>
    /// <returns>The newly created viewmodel.</returns>
    IMenuViewModel CreateMenuViewModel(ICommandsViewModel commandsViewModel, IList<IToolViewModel> tools, IDockLayoutViewModel dockLayoutViewModel);

    /// <summary>
    /// Create a viewmodel for managing the prints.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    IPrintManagerViewModel CreatePrintManagerViewModel();

    /// <summary>
    /// Create a viewmodel for managing the printer setup.
    /// </summary>
    /// <param name="openSaveFileService">The service that manages import/export of predefined actions.</param>
    /// <returns>The newly created viewmodel.</returns>
    IPrinterViewModel CreatePrinterViewModel(IOpenSaveFileService openSaveFileService);

    /// <summary>
    /// Create a viewmodel for accessing the main toolbar.
    /// </summary>
    /// <param name="commandsViewModel">The commands.</param>
    /// <param name="commandHistory">The command history.</param>
    /// <returns>The newly created viewmodel.</returns>
    IMainToolbarViewModel CreateToolbarViewModel(ICommandsViewModel commandsViewModel, ICommandHistory commandHistory);

    /// <summary>
    /// Create a viewmodel for monitoring communication with the printer.
    /// </summary>
    /// <param name="loggingControl">The usb traffic log control this viewmodel controls.</param>
    /// <param name="logType">The log type.</param>
    /// <returns>The newly created viewmodel.</returns>
    ILoggingViewModel CreateUsbTrafficViewModel(ILoggingControl loggingControl, LogType logType);

    /// <summary>
    /// Create a viewmodel for accessing the application state.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    IApplicationStateViewModel CreateApplicationStateViewModel();

    /// <summary>
    /// Create a viewmodel for accessing the client interface.
    /// </summary>
    /// <param name="openSaveFileService">
    /// The service handling the commands that open and save files.
    /// </param>
    /// <param name="viewFactory">A factory for creating views.</param>
    /// <param name="viewModelFactory">A factory for creating viewmodels.</param>
    /// <returns>The newly created viewmodel.</returns>
    IClientInterfaceViewModel CreateClientInterfaceViewModel(
        IOpenSaveFileService openSaveFileService,
        IViewModelFactory viewModelFactory,
        IViewFactory viewFactory);

    /// <summary>
    /// Create a viewmodel for handling Errors/Recoveries table.
    /// </summary>
    /// <param name="err">Error In State Recovery entity.</param>
    /// <param name="recoverySequenceConfigurations">list of sequence configurations availables.</param>
    /// <returns>The newly created viewmodel.</returns>
    IErrorRecoveryDataViewModel CreateErrorsRecoveriesDbDataViewModel(ErrorInStateRecovery err, IList<IErrorRecoverySequenceConfiguration> recoverySequenceConfigurations);

    /// <summary>
    /// Create a viewmodel for handling access to primitives from places other than the sequence editor.
    /// </summary>
    /// <param name="viewFactory">A factory for creating views.</param>
    /// <param name="operationConfigurationFactory">A factory for creating operation configurations.</param>
    /// <returns>The newly created viewmodel.</returns>
    IPrimitivesViewModel CreatePrimitivesViewModel(
        IViewFactory viewFactory,
        IOperationConfigurationFactory operationConfigurationFactory);

    /// <summary>
    /// Create a viewmodel for controlling the specified operation.
    /// </summary>
    /// <param name="operationPrimitive">The primitive the viewmodel will be created for.</param>
    /// <param name="tokenSource">The cancellation token source.</param>
    /// <param name="configuration">The optional configuration of this operation viewmodel.</param>
    /// <param name="operationConfigurationFactory">A factory for creating operation configurations.</param>
    /// <param name="dragCanvas">The optional DragCanvas for regular primitives.</param>
    /// <returns>The newly created viewmodel.</returns>
    IOperationViewModel CreateOperationViewModel(
        OperationPrimitive operationPrimitive,
        CancellationTokenSource tokenSource,
        IOperationConfigurationFactory operationConfigurationFactory,
        IOperationConfiguration configuration = null,
        IDragCanvas dragCanvas = null);

    /// <summary>
    /// Create an empty embedded sequence operation viewmodel for controlling the embedded sequence selection.
    /// </summary>
    /// <param name="operationConfigurationFactory">A factory for creating operation configurations.</param>
    /// <param name="maintenanceSequencesAdapter">The maintenance sequences adapter.</param>
    /// <param name="sequenceName">The name of the sequence that will be created. This means current sequence name for error recovery sequence and name selected for selectable error sequence.</param>
    /// <param name="configuration">The optional configuration of this operation viewmodel.</param>
    /// <returns>The newly created viewmodel.</returns>
    IOperationViewModel CreateEmbeddedSequenceViewModel(
        IOperationConfigurationFactory operationConfigurationFactory,
        IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
        string sequenceName,
        IOperationConfiguration configuration = null);

    /// <summary>
    /// Create an embedded sequence branch operation viewmodel for controlling the embedded sequence in non-printing branch selection.
    /// </summary>
    /// <param name="operationConfigurationFactory">A factory for creating operation configurations.</param>
    /// <param name="sequenceInterval">the sequence execution interval upon which the sequence is added to the tree.</param>
    /// <param name="configuration">The optional configuration of this operation viewmodel.</param>
    /// <returns>The newly created viewmodel.</returns>
    IOperationViewModel CreateEmbeddedSequenceBranchViewModel(
        IOperationConfigurationFactory operationConfigurationFactory,
        TimeSpan sequenceInterval,
        IOperationConfiguration configuration = null);

    /// <summary>
    /// Create a channel material viewmodel.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    IChannelMaterialsViewModel CreateChannelMaterialsViewModel();

    /// <summary>
    /// Create a viewmodel for creating, editing, and saving maintenance sequences.
    /// </summary>
    /// <param name="viewModelFactory">The factory that is used to create viewmodels.</param>
    /// <param name="viewFactory">The factory that is used to create views.</param>
    /// <param name="operationConfigurationFactory">The factory that is used to create operation configurations.</param>
    /// <param name="openSaveFileService">The service that is used to open and save sequences.</param>
    /// <param name="drawingOperatorFactory">A factory for creating drawing operators.</param>
    /// <param name="uiModelFactory">The factory that is used to create ui models.</param>
    /// <returns>The newly created viewmodel.</returns>
    IMaintenanceEditorViewModel CreateMaintenanceEditorViewModel(
        IViewModelFactory viewModelFactory,
        IViewFactory viewFactory,
        IOperationConfigurationFactory operationConfigurationFactory,
        IOpenSaveFileService openSaveFileService,
        IDrawingOperatorFactory drawingOperatorFactory,
        IUIModelFactory uiModelFactory);

    /// <summary>
    /// Create a viewmodel for an operation sequence.
    /// </summary>
    /// <param name="operationConfigurationFactory">The factory that is used to create operation configurations.</param>
    /// <param name="maintenanceSequencesAdapter">The maintenance sequence adapter used to get embedded sequences.</param>
    /// <param name="dragCanvas">The drag canvas to use for the viewmodel.</param>
    /// <param name="drawingOperatorFactory">A factory for creating drawing operators.</param>
    /// <param name="uiModelFactory">A factory for creating ui models.</param>
    /// <param name="operationConfiguration">The operation configuration to use for the viewmodel.</param>
    /// <returns>The newly created viewmodel.</returns>
    IOperationSequenceViewModel CreateOperationalSequenceViewModel(
        IOperationConfigurationFactory operationConfigurationFactory,
        IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
        IDragCanvas dragCanvas,
        IDrawingOperatorFactory drawingOperatorFactory,
        IUIModelFactory uiModelFactory,
        IOperationSequenceConfiguration operationConfiguration);

    /// <summary>
    /// Create a viewmodel for an operation sequence.
    /// </summary>
    /// <param name="sequenceType">The type of sequence this is.</param>
    /// <param name="name">The name of this sequence.</param>
    /// <param name="guid">The guid this sequence.</param>
    /// <param name="operationConfigurationFactory">The factory that is used to create operation configurations.</param>
    /// <param name="maintenanceSequencesAdapter">The maintenance sequence adapter used to get embedded sequences.</param>
    /// <param name="dragCanvas">The drag canvas to use for the viewmodel.</param>
    /// <param name="drawingOperatorFactory">A factory for creating drawing operators.</param>
    /// <param name="uiModelFactory">A factory for creating ui models.</param>
    /// <returns>The newly created viewmodel.</returns>
    IOperationSequenceViewModel CreateOperationalSequenceViewModel(
        OperationSequenceType sequenceType,
        string name,
        Guid guid,
        IOperationConfigurationFactory operationConfigurationFactory,
        IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
        IDragCanvas dragCanvas,
        IDrawingOperatorFactory drawingOperatorFactory,
        IUIModelFactory uiModelFactory);

    /// <summary>
    /// Create a viewmodel that allows the user to select something from a list of choices.
    /// </summary>
    /// <param name="selectionChoices">The choices the user can select from.</param>
    /// <returns>The newly created viewmodel.</returns>
    SelectableListViewModel CreateSelectableListViewModel(IList<string> selectionChoices);

    /// <summary>
    /// Create a viewmodel that allows the user to select several choices from a list of choices.
    /// </summary>
    /// <param name="selectionChoices">The choices the user can select from.</param>
    /// <returns>The newly created viewmodel.</returns>
    MultiSelectableListViewModel CreateMultiSelectableListViewModel(IList<string> selectionChoices);

    /// <summary>
    /// Create a viewmodel that allows the user to enter runtime values.
    /// </summary>
    /// <param name="propertyMap">The core values to select runtime inputs for user to change.</param>
    /// <returns>The newly created viewmodel.</returns>
    EnterRuntimeValuesViewModel CreateEnterRuntimeValuesViewModel(ICoreValue[] propertyMap);

    /// <summary>
    /// Create a viewmodel that shows a list of errors, recoveries and states.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    ResetErrorStateViewModel CreateResetErrorStateViewModel();

    /// <summary>
    /// Create a viewmodel that allows the user to enter a set of configuration categories.
    /// </summary>
    /// <param name="primitiveSortCategories">The sort categories for the primitives.</param>
    /// <returns>The newly created viewmodel.</returns>
    ConfigureCategoriesViewModel CreateConfigureCategoriesViewModel(IList<Tuple<OperationPrimitive, string>> primitiveSortCategories);

    /// <summary>
    /// Create a viewmodel that allows the user to select a list of errors to pair with a RecoverySequence.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    ErrorsListRecoverySequenceViewModel CreateErrorsListRecoverySequenceViewModel();

    /// <summary>
    /// Create a viewmodel that allows the user to load existing parameters.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    ParametersLoaderViewModel CreateParametersLoaderViewModel();

    /// <summary>
    /// Create a viewmodel that allows the user to set parameters.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    ParametersViewModel CreateParametersViewModel();

    /// <summary>
    /// Create a viewmodel for handling counters.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    CountersViewModel CreateCountersViewModel();

    /// <summary>
    /// Create a viewmodel that allows the user to enter a set of parameters.
    /// </summary>
    /// <param name="parameters">The parameters to enter.</param>
    /// <returns>The newly created viewmodel.</returns>
    EnterParametersViewModel CreateEnterParametersViewModel(IParameter[] parameters);

    /// <summary>
    /// Create a viewmodel that allows the user to select a set of channels.
    /// </summary>
    /// <param name="selectedChannels">The currently selected channels.</param>
    /// <returns>The newly created viewmodel.</returns>
    SelectedChannelsViewModel CreateSelectedChannelsViewModel(bool[] selectedChannels);

    /// <summary>
    /// Create a viewmodel that allows the user to select a set of printheads.
    /// </summary>
    /// <param name="selectedPrintheads">The currently selected printheads.</param>
    /// <returns>The newly created viewmodel.</returns>
    SelectedPrintheadsViewModel CreateSelectedPrintheadsViewModel(bool[] selectedPrintheads);

    /// <summary>
    /// Create a viewmodel that allows the user to select a single channel.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    SelectedSingleChannelViewModel CreateSelectedSingleChannelViewModel();

    /// <summary>
    /// Create a viewmodel that allows the user to select a single printhead.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    SelectedSinglePrintheadViewModel CreateSelectedSinglePrintheadViewModel();

    /// <summary>
    /// Create a dialog that allows themes.
    /// </summary>
    /// <param name="text">The message to display on the dialog.</param>
    /// <returns>The newly created viewmodel.</returns>
    ThemedDialogViewModel CreateThemedDialogViewModel(string text);

    /// <summary>
    /// Create a viewmodel for handling maintenance data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    MaintenanceDataViewModel CreateMaintenanceDataViewModel();

    /// <summary>
    /// Create a viewmodel for handling license data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    ILicenseInfoViewModel CreateLicenseInfoViewModel();

    /// <summary>
    /// Create a viewmodel for handling parameter domination data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    ParameterDominationViewModel CreateParameterDominationViewModel();

    /// <summary>
    /// Create a viewmodel for handling calibration data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    CalibrationTableViewModel CreateCalibrationTableViewModel();

    /// <summary>
    /// Create a viewmodel for handling Material data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    MaterialTableViewModel CreateMaterialTableViewModel();

    /// <summary>
    /// Create a viewmodel for handling mode+material data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    ModeMaterialTableViewModel CreateModeMaterialTableViewModel();

    /// <summary>
    /// Create a viewmodel for handling Errors/Recoveries table.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    ErrorRecoveryTableViewModel CreateErrorRecoveryTableViewModel();

    /// <summary>
    /// Create a viewmodel for handling print mode data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    PrintModeTableViewModel CreatePrintModeTableViewModel();

    /// <summary>
    /// Create a viewmodel for handling rule data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    RuleParameterTableViewModel CreateRuleParameterTableViewModel();

    /// <summary>
    /// Create a viewmodel for handling waveform data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    WaveformTableViewModel CreateWaveformTableViewModel();

    /// <summary>
    /// Create a viewmodel for handling Manual Wipe data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    MrwTableViewModel CreaMrwTableViewModel();

    /// <summary>
    /// Create a viewmodel for handling alert action data.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    AlertActionTableViewModel CreateAlertActionTableViewModel();

    /// <summary>
    /// Create a viewmodel for handling alert action data.
    /// </summary>
    /// <param name="alertActionData">The Alert Action data to use in the viewmodel.</param>
    /// <returns>The newly created viewmodel.</returns>
    AlertActionDataViewModel CreateAlertActionDataViewModel(IAlertActionData alertActionData);

    /// <summary>
    /// Create a viewmodel for handling calibration data.
    /// </summary>
    /// <param name="calibrationData">The calibration data to use in the viewmodel.</param>
    /// <returns>The newly created viewmodel.</returns>
    CalibrationDataViewModel CreateCalibrationDataViewModel(ICalibrationData calibrationData);

    /// <summary>
    /// Create a viewmodel for handling Mode+Material data.
    /// </summary>
    /// <param name="modeMaterialData">The modeMaterialName data to use in the viewmodel.</param>
    /// <param name="materialDataList">The Material data used to populate the MaterialName combo box.</param>
    /// <param name="printModeDataList">The PrintMode data used to populate the PrintModeName combo box.</param>
    /// <param name="waveformDataList">The Waveform data used to populate the WaveformName combo box.</param>
    /// <param name="IJMaintenenceNameList">The IJMaintenenceName list used to populate the InJobMaintenenceName combo box.</param>
    /// <returns>The newly created viewmodel.</returns>
    ModeMaterialDataViewModel CreateModeMaterialDataViewModel(IModeMaterialData modeMaterialData, IList<IMaterialData> materialDataList, IList<IPrintModeData> printModeDataList, IList<IWaveformData> waveformDataList, IList<string> IJMaintenenceNameList);

    /// <summary>
    /// Create a viewmodel for handling Material data.
    /// </summary>
    /// <param name="materialData">The material data to use in the viewmodel.</param>
    /// <returns>The newly created viewmodel.</returns>
    MaterialDataViewModel CreateMaterialDataViewModel(IMaterialData materialData);

    /// <summary>
    /// Create a viewmodel for handling Mrw data.
    /// </summary>
    /// <param name="mrwData">The mrw data to use in the viewmodel.</param>
    /// <param name="materialDataList">The Material data used to populate the material combo box.</param>
    /// <returns>The newly created viewmodel.</returns>
    MrwDataViewModel CreateMrwDataViewModel(IMrwData mrwData, IList<IMaterialData> materialDataList);

    /// <summary>
    /// Create a viewmodel for handling print mode data.
    /// </summary>
    /// <param name="printModeData">The print mode data to use in the viewmodel.</param>
    /// <returns>The newly created viewmodel.</returns>
    PrintModeDataViewModel CreatePrintModeDataViewModel(IPrintModeData printModeData);

    /// <summary>
    /// Create a viewmodel for handling rule data.
    /// </summary>
    /// <param name="ruleParameterData">The rule data to use in the viewmodel.</param>
    /// <returns>The newly created viewmodel.</returns>
    RuleParameterDataViewModel CreateRuleParameterDataViewModel(IRuleParameterData ruleParameterData);

    /// <summary>
    /// Create a viewmodel for handling waveform data.
    /// </summary>
    /// <param name="waveformData">The waveform data to use in the viewmodel.</param>
    /// <param name="calibrationDataList">The calibration list to use to populate the AssociatedCal combo box.</param>
    /// <returns>The newly created viewmodel.</returns>
    WaveformDataViewModel CreateWaveformDataViewModel(IWaveformData waveformData, IList<ICalibrationData> calibrationDataList);

    /// <summary>
    /// Create a viewmodel for handling services within the qClient.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    IServiceViewModel CreateServiceViewModel();

    /// <summary>
    /// Create a viewmodel for handling languages and translations within the qClient.
    /// </summary>
    /// <returns>The newly created viewmodel.</returns>
    ITranslationViewModel CreateTranslationViewModel();

    /// <summary>
    /// Create a viewmodel for a translation data within the qClient.
    /// </summary>
    /// <param name="wizardName">The wizard with the translation.</param>
    /// <param name="screenName">The screen within the wizard with the translation.</param>
    /// <returns>The newly created viewmodel.</returns>
    ITranslationDataViewModel CreateTranslationDataViewModel(string wizardName, string screenName);
}
