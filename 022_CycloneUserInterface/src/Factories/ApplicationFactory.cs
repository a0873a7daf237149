/*
 * Builds the application's root view model and the dockable tool panes it hosts.
 * CreateAppViewModel creates one file system and one open/save file service, and shares them among
 * the document manager, the commands view model and several tools. It builds the tools first
 * through CreateTools. It then passes that same list to the dock layout, the menu and the final
 * AppViewModel, and takes the command history and hardware status panes out of it. Which extra
 * panes appear depends on the simulated flag and on the log types the message logging adapter
 * reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cyclone.Business.Interfaces.Models;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.ViewModels;
using Cyclone.UserInterface.ViewModels.Dialog;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Wrappers;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Logging;
using Common.CommandClient;
using Common.Business;
using System.Linq;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Common.Business.Interfaces.Adapters;
using Common.Business.Interfaces.Manufacturing;
using Common.Business.Interfaces.Models;
using Cyclone.UserInterface.Interfaces.Frames;
using Cyclone.UserInterface.Frames;
using Cyclone.UserInterface.Models.Frames;
using Cyclone.UserInterface.Models.Adapters;
using Common.Logging;

namespace Cyclone.UserInterface.Factories
{
    public class ApplicationFactory
        : IApplicationFactory
    {
        /// <summary>
        /// Used to create the primitives pane, the maintenance editor pane and each log pane's
        /// logging control. The commands and client interface view models get the viewFactory
        /// argument of CreateAppViewModel instead.
        /// </summary>
        private readonly IViewFactory _viewFactory;
        /// <summary>
        /// Every view model in this class is created through this field; the viewModelFactory
        /// argument of CreateAppViewModel is only passed on to the commands view model.
        /// </summary>
        private readonly IViewModelFactory _viewModelFactory;
        /// <summary>
        /// When true, CreateTools appends a translation pane after the fixed set of tools.
        /// </summary>
        private readonly bool _isSimulated;

        public ApplicationFactory(IViewFactory viewFactory,
            IViewModelFactory viewModelFactory,
            bool isSimulated)
        {
            _viewFactory = viewFactory;
            _viewModelFactory = viewModelFactory;
            _isSimulated = isSimulated;
        }

        /// <summary>
        /// Tools are built before the dock layout and menu because both take the finished tool
        /// list. The method throws from First if no tool implements ICommandHistoryViewModel or
        /// IHardwareStatusViewModel.
        /// </summary>
        public IAppViewModel CreateAppViewModel(
            string versionString,
            IOperationConfigurationFactory operationConfigurationFactory,
            string layoutFileName,
            ICommandHistory commandHistory,
            IDrawingOperatorFactory drawingOperatorFactory,
            IUIModelFactory uiModelFactory, 
            IViewFactory viewFactory,
            IViewModelFactory viewModelFactory,
            IDictionary<LogType, IMessageLoggingModel> loggingModels,
            int maxLogLines)
        {
            // These two instances are shared. The file system goes to the document manager and the
            // dock layout; the open/save service goes to the commands view model and to the
            // printer, client interface and maintenance editor panes.
            var fileSystem = new FileSystem();
            var openSaveFileService = new OpenSaveFileService();
            var documentManagerViewModel = _viewModelFactory.CreateDocumentManagerViewModel(fileSystem);

            var commandsViewModel = _viewModelFactory.CreateCommandsViewModel(documentManagerViewModel,
                openSaveFileService,
                viewModelFactory,
                viewFactory);

            // The layout file is resolved inside the data folder; per Path.Combine, an absolute
            // layoutFileName would replace the data folder path entirely.
            var layoutPath = Path.Combine(AppUtilities.GetDataFolderPath(), layoutFileName);

            var toolViewModels = CreateTools(openSaveFileService,
                commandHistory,
                operationConfigurationFactory,
                drawingOperatorFactory,
                uiModelFactory, 
                viewFactory,
                loggingModels, 
                maxLogLines);

            var dockLayoutViewModel =
                _viewModelFactory.CreateDockLayoutViewModel(fileSystem,
                    documentManagerViewModel,
                    toolViewModels,
                    layoutPath);

            var menuViewModel = _viewModelFactory.CreateMenuViewModel(commandsViewModel,
                toolViewModels,
                dockLayoutViewModel);

            var toolbarViewModel = _viewModelFactory.CreateToolbarViewModel(commandsViewModel, commandHistory);

            var applicationStateViewModel = _viewModelFactory.CreateApplicationStateViewModel();

            // First throws InvalidOperationException when no pane matches; when one does, the as
            // cast cannot give null because the predicate has already tested the type.
            var commandHistoryModelViewModel = toolViewModels.First(t => t is ICommandHistoryViewModel) as ICommandHistoryViewModel;
            var hardwareStatusViewModel = toolViewModels.First(t => t is IHardwareStatusViewModel) as IHardwareStatusViewModel;

            // The same list instance goes to the dock layout, the menu and the AppViewModel, so
            // all three see one set of panes.
            var appViewModel = new AppViewModel(versionString,
                commandHistoryModelViewModel,
                commandsViewModel,
                dockLayoutViewModel,
                hardwareStatusViewModel,
                menuViewModel,
                toolbarViewModel,
                documentManagerViewModel,
                applicationStateViewModel,
                toolViewModels);

            return appViewModel;
        }

        /// <summary>
        /// Returns 14 fixed panes in a set order, then appends optional ones in order: the
        /// translation pane when simulated, then log panes for Tcl, Usb, Firmware, Json and
        /// Cyclone, each only if the adapter lists that log type. For example, a simulated run
        /// whose adapter lists Tcl and Json yields 17 panes: translation at index 14, Tcl at 15 and
        /// Json at 16. The result holds between 14 and 20 entries.
        /// </summary>
        private IList<IToolViewModel> CreateTools(IOpenSaveFileService openSaveFileService, 
            ICommandHistory commandHistory,
            IOperationConfigurationFactory operationConfigurationFactory,
            IDrawingOperatorFactory drawingOperatorFactory,
            IUIModelFactory uiModelFactory, 
            IViewFactory viewFactory,
            IDictionary<LogType, IMessageLoggingModel> loggingModels,
            int maxLogLines)
        {
            var toolViewModels = new List<IToolViewModel>
            {
                _viewModelFactory.CreateCommandHistoryViewModel(commandHistory),
                _viewModelFactory.CreateHardwareStatusViewModel(),
                _viewModelFactory.CreatePrintManagerViewModel(),
                _viewModelFactory.CreatePrinterViewModel(openSaveFileService),
                _viewModelFactory.CreateClientInterfaceViewModel(openSaveFileService, _viewModelFactory, viewFactory),
                _viewModelFactory.CreatePrimitivesViewModel(_viewFactory, operationConfigurationFactory),
                _viewModelFactory.CreateChannelMaterialsViewModel(),
                _viewModelFactory.CreateMaintenanceEditorViewModel(_viewModelFactory,
                    _viewFactory,
                    operationConfigurationFactory,
                    openSaveFileService,
                    drawingOperatorFactory,
                    uiModelFactory),
                _viewModelFactory.CreateParametersViewModel(),
                _viewModelFactory.CreateMaintenanceDataViewModel(),
                _viewModelFactory.CreateLicenseInfoViewModel(),
                _viewModelFactory.CreateCountersViewModel(),
                _viewModelFactory.CreateServiceViewModel(),
                _viewModelFactory.CreateParameterDominationViewModel()
            };

            if (_isSimulated)
            {
                toolViewModels.Add(_viewModelFactory.CreateTranslationViewModel());
            }

            // The adapter is looked up in the global InterfaceRepository, so it must be registered
            // before this runs. If the lookup yields null, a NullReferenceException carrying the
            // variable name is thrown and no list is returned.
            var messageLoggingAdapter = InterfaceRepository.Get<IMessageLoggingModelAdapter>();

            if (messageLoggingAdapter == null) throw new NullReferenceException(nameof(messageLoggingAdapter));

            var lt = messageLoggingAdapter.LogTypes;
            // A null LogTypes collection acts like an empty one: every log check fails and no log
            // pane is added.
            if (lt != null && lt.Contains(LogType.Tcl))
            {
                // Each log pane gets its own logging control, created with maxLogLines, rather
                // than sharing one.
                var tclLogViewModel = _viewModelFactory.CreateTclLogViewModel(_viewFactory.CreateLoggingControl(maxLogLines),
                    LogType.Tcl);

                toolViewModels.Add(tclLogViewModel);
            }

            if (lt != null && lt.Contains(LogType.Usb))
            {
                var usbTrafficViewModel = _viewModelFactory.CreateUsbTrafficViewModel(_viewFactory.CreateLoggingControl(maxLogLines),
                    LogType.Usb);

                toolViewModels.Add(usbTrafficViewModel);
            }

            if (lt != null && lt.Contains(LogType.Firmware))
            {
                var fwLogViewModel = _viewModelFactory.CreateFirmwareLogViewModel(_viewFactory.CreateLoggingControl(maxLogLines),
                    LogType.Firmware);

                toolViewModels.Add(fwLogViewModel);
            }

            if (lt != null && lt.Contains(LogType.Json))
            {
                var cycloneJsonLogViewModel = _viewModelFactory.CreateJsonLogViewModel(_viewFactory.CreateLoggingControl(maxLogLines),
                    LogType.Json);

                toolViewModels.Add(cycloneJsonLogViewModel);
            }

            if (lt != null && lt.Contains(LogType.Cyclone))
            {
                var cycloneLogViewModel = _viewModelFactory.CreateCycloneLogViewModel(_viewFactory.CreateLoggingControl(maxLogLines), LogType.Cyclone);
                toolViewModels.Add(cycloneLogViewModel);
            }

            return toolViewModels;
        }
    }
}
