/*
 * Backs the simulated hardware window. It reads and writes sensor, axis, door, scale and LED
 * values on the simulated main board adapter, and it exposes commands that act on that board and
 * on the printer adapter. The constructor takes its services from InterfaceRepository and throws
 * if any is absent. The board's PropertyChanged events are relayed as change notices under this
 * class's property names, and a board IsConnected change refreshes all of them at once. It also
 * owns an error simulator, shown in a modal dialog, and a load-cell window that is built once and
 * then toggled between shown and hidden.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.ViewModels;
using Cyclone.UserInterface.Views.Dialog;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Common.Hardware;
using Common.Services;

namespace Cyclone.UserInterface.Simulation
{

    public class HardwareViewModel : ViewModelBase
    {
        #region Fields

        private readonly IPrinterAdapter _printerAdapter;
        private readonly IPrintManagerAdapter _printManagerAdapter;
        private IDelegateCommand _postLogMessageCommand;
        private IDelegateCommand _sendVersionCommand;
        private IDelegateCommand _togglePrinterConnectionCommand;
        private IDelegateCommand _postErrorMessageCommand;
        private IDelegateCommand _powerButtonPressedCommand;
        private IDelegateCommand _powerButtonReleasedCommand;
        private IDelegateCommand _configureErrorsCommand;
        private IDelegateCommand _fwLoadCellsAndInPlaceCommand;
        /// <summary>
        /// Source of nearly every value shown here. It is assigned only in the constructor, yet the
        /// getters still guard it with ?. and return fixed fallbacks when it is null.
        /// </summary>
        private ISimulatedMainBoardDeviceAdapter _simulatedMainBoardAdapter;
        private readonly ErrorSimulatorViewModel _errorSimulatorViewModel;
        /// <summary>
        /// Typed as ViewModelBase because it holds one of three load-cell view models, picked by
        /// machine type in the constructor.
        /// </summary>
        private readonly ViewModelBase _fwLoadCellsAndInPlaceViewModel;
        private readonly IViewFactory _viewFactory;
        private readonly IMachineConfigurationAdapter _machineConfigurationAdapter;
        /// <summary>
        /// Null until ConfigureFwLoadCellsAndInPlace first builds the window, and null again after
        /// that window is closed.
        /// </summary>
        private Window _fwLoadCellsAndInPlaceView;
        /// <summary>
        /// True while ConfigureFwLoadCellsAndInPlace has shown the load-cell window. The window's
        /// own visibility is not consulted.
        /// </summary>
        private bool _isShowingFwLoadCellsAndInPlaceWindow;


        #endregion

        #region Constructor

        /// <summary>
        /// serverGrpcIpAddress is used only in WindowHeader. The two printer lookups run before
        /// viewFactory is checked, so a missing printer adapter is reported ahead of a null
        /// viewFactory.
        /// </summary>
        public HardwareViewModel(IViewFactory viewFactory, string serverGrpcIpAddress)
            : base("HardwareViewModel")
        {
            // Each lookup that returns null throws NullReferenceException with the field's name as
            // its message.
            _printManagerAdapter = InterfaceRepository.Get<IPrintManagerAdapter>();
            if (_printManagerAdapter == null)
                throw new NullReferenceException("_printManagerAdapter");

            _printerAdapter = InterfaceRepository.Get<IPrinterAdapter>();
            if (_printerAdapter == null)
                throw new NullReferenceException("_printerAdapter");

            if (viewFactory == null) throw new ArgumentNullException("viewFactory");

            _machineConfigurationAdapter = InterfaceRepository.Get<IMachineConfigurationAdapter>();

            if (_machineConfigurationAdapter == null)
                throw new NullReferenceException("_machineConfigurationAdapter");

            _simulatedMainBoardAdapter = InterfaceRepository.Get<ISimulatedMainBoardDeviceAdapter>();

            if (_simulatedMainBoardAdapter == null)
                throw new NullReferenceException("_simulatedMainBoardAdapter");

            // Printer and print manager changes go to the handlers below, which raise
            // PrinterIsConnected and Errors.
            _printManagerAdapter.PropertyChanged += OnPrintManagerPropertyChanged;
            _printerAdapter.PropertyChanged += OnPrinterPropertyChanged;

            // The error simulator receives all three adapters: the two printer adapters here and
            // the board through SetMainBoard below.
            _errorSimulatorViewModel = new ErrorSimulatorViewModel(_printerAdapter, _printManagerAdapter);

            _simulatedMainBoardAdapter.PropertyChanged += OnMainBoardPropertyChanged;

            _errorSimulatorViewModel.SetMainBoard(_simulatedMainBoardAdapter);

            _viewFactory = viewFactory;

            _fwLoadCellsAndInPlaceView = null;
            _isShowingFwLoadCellsAndInPlaceWindow = false;

            // The machine type picks the load-cell view model; any type other than Solvato7 or
            // Arbel7 gets the 4KG variant. ConfigureFwLoadCellsAndInPlace chooses its view with
            // the same test, so the two must change together.
            if (_machineConfigurationAdapter.MachineType == MachineType.Solvato7)
                _fwLoadCellsAndInPlaceViewModel = new FwSolvatoLoadCellsAndInPlaceViewModel(_printerAdapter);
            else if (_machineConfigurationAdapter.MachineType == MachineType.Arbel7)
                _fwLoadCellsAndInPlaceViewModel = new FwArbelLoadCellsAndInPlaceViewModel(_printerAdapter);
            else
                _fwLoadCellsAndInPlaceViewModel = new FwSolvato4KGLoadCellsAndInPlaceViewModel(_printerAdapter);

            // For a server given as "srv", the header reads "Simulated Hardware [srv]".
            this.WindowHeader = "Simulated Hardware [" + serverGrpcIpAddress + "]";
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Axis positions are read-only here. They change on the board and reach the view through
        /// OnMainBoardPropertyChanged; 0 is returned when there is no board.
        /// </summary>
        public float PhAxisPosition
        {
            get { return _simulatedMainBoardAdapter?.PhAxisPosition ?? 0; }
        }

        public float UvAxisPosition
        {
            get { return _simulatedMainBoardAdapter?.UvAxisPosition ?? 0; }
        }

        public float ZAxisPosition
        {
            get { return _simulatedMainBoardAdapter?.ZAxisPosition ?? 0; }
        }

        public float ServiceStationAxisPosition
        {
            get { return _simulatedMainBoardAdapter?.ServiceStationAxisPosition ?? 0; }
        }

        /// <summary>
        /// Set only in the constructor and never announced as changed.
        /// </summary>
        public string WindowHeader { get; private set; }

        /// <summary>
        /// Each bool setter of this kind writes to the board when there is one and raises a change
        /// notice in either case. The getter's fallback of true applies only without a board.
        /// </summary>
        public bool WasteContainerPresent
        {
            get { return _simulatedMainBoardAdapter?.WasteContainerPresent ?? true; }
            set
            {
                if (_simulatedMainBoardAdapter != null)
                    _simulatedMainBoardAdapter.WasteContainerPresent = value;

                this.NotifyPropertyChanged(string.Empty, "WasteContainerPresent");
            }
        }

        public bool MainUvReady
        {
            get { return _simulatedMainBoardAdapter?.MainUvReady ?? false; }
            set
            {
                if (_simulatedMainBoardAdapter != null)
                    _simulatedMainBoardAdapter.MainUvReady = value;

                this.NotifyPropertyChanged(string.Empty, "MainUvReady");
            }
        }
        
        public bool RollerBathIsInPlace
        {
            get { return _simulatedMainBoardAdapter?.RollerBathIsInPlace ?? true; }
            set
            {
                if (_simulatedMainBoardAdapter != null)
                    _simulatedMainBoardAdapter.RollerBathIsInPlace = value;

                this.NotifyPropertyChanged(string.Empty, "RollerBathIsInPlace");
            }
        }

        /// <summary>
        /// CabinetFloodOk is neither relayed from board events nor refreshed by InitAllValues, so
        /// the view rereads it only after this setter runs.
        /// </summary>
        public bool CabinetFloodOk
        {
            get { return _simulatedMainBoardAdapter?.CabinetFloodOk ?? true; }
            set
            {
                if (_simulatedMainBoardAdapter != null)
                    _simulatedMainBoardAdapter.CabinetFloodOk = value;

                this.NotifyPropertyChanged(string.Empty, "CabinetFloodOk");
            }
        }

        public bool ServiceStationOpen
        {
            get { return _simulatedMainBoardAdapter?.ServiceStationOpen ?? false; }
            set
            {
                if (_simulatedMainBoardAdapter != null)
                    _simulatedMainBoardAdapter.ServiceStationOpen = value;

                this.NotifyPropertyChanged(string.Empty, "ServiceStationOpen");
            }
        }

        /// <summary>
        /// The setter returns early when the value matches the board's under Equals7DigitPrecision,
        /// or when there is no board, because ?. yields null and ?? true treats that as a match. So
        /// the write below runs only with a board and a changed value, and a repeated value raises
        /// no notice.
        /// </summary>
        public float ScaleWeight
        {
            get { return _simulatedMainBoardAdapter?.ScaleWeight ?? 0; }
            set
            {
                if (_simulatedMainBoardAdapter?.ScaleWeight.Equals7DigitPrecision(value) ?? true)
                    return;

                _simulatedMainBoardAdapter.ScaleWeight = value;
                this.NotifyPropertyChanged(string.Empty, "ScaleWeight");
            }
        }

        /// <summary>
        /// Like CabinetFloodOk, this is neither relayed from board events nor refreshed by
        /// InitAllValues.
        /// </summary>
        public bool ScaleSimulatedHardware
        {
            get { return _simulatedMainBoardAdapter?.ScaleSimulatedHardware ?? false; }
            set
            {
                if (_simulatedMainBoardAdapter != null)
                    _simulatedMainBoardAdapter.ScaleSimulatedHardware = value;

                this.NotifyPropertyChanged(string.Empty, "ScaleSimulatedHardware");
            }
        }

        /// <summary>
        /// Door states are read from the board's Doors array, indexed by the SafetyDoors value, and
        /// written through UpdateDoors. A board Doors change raises all five door properties
        /// together.
        /// </summary>
        public bool MaterialDoor
        {
            get { return _simulatedMainBoardAdapter?.Doors[(int)SafetyDoors.MaterialDoor] ?? false; }
            set
            {
                _simulatedMainBoardAdapter?.UpdateDoors(SafetyDoors.MaterialDoor, value);
                this.NotifyPropertyChanged(string.Empty, "MaterialDoor");
            }
        }

        public bool FrontDoorA
        {
            get { return _simulatedMainBoardAdapter?.Doors[(int)SafetyDoors.FrontDoorA] ?? false; }
            set
            {
                _simulatedMainBoardAdapter?.UpdateDoors(SafetyDoors.FrontDoorA, value);
                this.NotifyPropertyChanged(string.Empty, "FrontDoorA");
            }
        }

        public bool FrontDoorB
        {
            get { return _simulatedMainBoardAdapter?.Doors[(int)SafetyDoors.FrontDoorB] ?? false; }
            set
            {
                _simulatedMainBoardAdapter?.UpdateDoors(SafetyDoors.FrontDoorB, value);
                this.NotifyPropertyChanged(string.Empty, "FrontDoorB");
            }
        }

        public bool TopCoverA
        {
            get { return _simulatedMainBoardAdapter?.Doors[(int)SafetyDoors.TopCoverA] ?? false; }
            set
            {
                _simulatedMainBoardAdapter?.UpdateDoors(SafetyDoors.TopCoverA, value);
                this.NotifyPropertyChanged(string.Empty, "TopCoverA");
            }
        }

        public bool TopCoverB
        {
            get { return _simulatedMainBoardAdapter?.Doors[(int)SafetyDoors.TopCoverB] ?? false; }
            set
            {
                _simulatedMainBoardAdapter?.UpdateDoors(SafetyDoors.TopCoverB, value);
                this.NotifyPropertyChanged(string.Empty, "TopCoverB");
            }
        }

        /// <summary>
        /// Reads the board's InterlockEngaged. The board handler relays that name as
        /// InterlockEngerized, so the two strings have to stay in step with this property's name.
        /// </summary>
        public bool InterlockEngerized
        {
            get { return _simulatedMainBoardAdapter?.InterlockEngaged ?? false; }
        }

        public int WasteLedDutySide
        {
            get { return _simulatedMainBoardAdapter?.WasteLedDutySide ?? 0; }
        }

        public int WasteLedDutyTop
        {
            get { return _simulatedMainBoardAdapter?.WasteLedDutyTop ?? 0; }
        }

        /// <summary>
        /// Unlike the board-backed getters, this reads _printerAdapter directly; the constructor
        /// has already thrown if it was null.
        /// </summary>
        public bool PrinterIsConnected
        {
            get { return _printerAdapter.IsConnected; }
        }

        /// <summary>
        /// Same early-return rule as ScaleWeight: no write and no notice without a board or when
        /// the value is unchanged within Equals7DigitPrecision.
        /// </summary>
        public float PrintSpeedScaleFactor
        {
            get { return _simulatedMainBoardAdapter?.PrintSpeedScaleFactor ?? 0; }
            set
            {
                if (_simulatedMainBoardAdapter?.PrintSpeedScaleFactor.Equals7DigitPrecision(value) ?? true)
                    return;

                _simulatedMainBoardAdapter.PrintSpeedScaleFactor = value;
                this.NotifyPropertyChanged(string.Empty, "PrintSpeedScaleFactor");
            }
        }

        /// <summary>
        /// Compared exactly as an int. With no board the setter does nothing and raises no notice,
        /// unlike the bool setters.
        /// </summary>
        public int WasteLoadCellA2D
        {
            get { return _simulatedMainBoardAdapter?.WasteLoadCellA2D ?? 0; }
            set
            {
                if (_simulatedMainBoardAdapter != null)
                {
                    if (_simulatedMainBoardAdapter.WasteLoadCellA2D == value)
                        return;

                    _simulatedMainBoardAdapter.WasteLoadCellA2D = value;
                    this.NotifyPropertyChanged(string.Empty, "WasteLoadCellA2D");
                }
            }
        }

        /// <summary>
        /// Always true; no printer or board state is checked.
        /// </summary>
        public bool CanSendError
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each LED color falls back to black without a board.
        /// </summary>
        public Color LeftLedColor
        {
            get { return _simulatedMainBoardAdapter?.LeftLedColor ?? Colors.Black; }
        }

        public Color CenterLedColor
        {
            get { return _simulatedMainBoardAdapter?.CenterLedColor ?? Colors.Black; }
        }

        public Color RightLedColor
        {
            get { return _simulatedMainBoardAdapter?.RightLedColor ?? Colors.Black; }
        }


        #region Command Helper Properties

        /// <summary>
        /// Each command is built on first read and cached. These three use
        /// CanTogglePrinterConnection as their can-execute test, which is the board's
        /// IsSimulatedDeviceMonitor flag.
        /// </summary>
        public ICommand PostLogMessageCommand
        {
            get
            {
                return _postLogMessageCommand ??
                       (_postLogMessageCommand = new DelegateCommand(this.PostLogMessage, this.CanTogglePrinterConnection));
            }
        }

        public ICommand SendVersionCommand
        {
            get
            {
                return _sendVersionCommand ??
                       (_sendVersionCommand = new DelegateCommand(this.SendVersion, this.CanTogglePrinterConnection));
            }
        }

        public ICommand TogglePrinterConnectionCommand
        {
            get
            {
                return _togglePrinterConnectionCommand ??
                       (_togglePrinterConnectionCommand = new DelegateCommand(this.TogglePrinterConnection, this.CanTogglePrinterConnection));
            }
        }

        /// <summary>
        /// This command and the ones below have no can-execute test.
        /// </summary>
        public ICommand ConfigureErrorsCommand
        {
            get
            {
                return _configureErrorsCommand ??
                        (_configureErrorsCommand = new DelegateCommand(this.ConfigureErrors));
            }
        }

        public ICommand FwLoadCellsAndInPlaceCommand
        {
            get
            {
                return _fwLoadCellsAndInPlaceCommand ??
                       (_fwLoadCellsAndInPlaceCommand = new DelegateCommand(this.ConfigureFwLoadCellsAndInPlace));
            }
        }

        public ICommand PostErrorMessageCommand
        {
            get
            {
                return _postErrorMessageCommand ??
                       (_postErrorMessageCommand = new DelegateCommand(this.PostErrorMessage));
            }
        }

        public ICommand PowerButtonPressedCommand
        {
            get
            {
                return _powerButtonPressedCommand ??
                       (_powerButtonPressedCommand = new DelegateCommand(this.PowerButtonPressed));
            }
        }

        public ICommand PowerButtonReleasedCommand
        {
            get
            {
                return _powerButtonReleasedCommand ??
                       (_powerButtonReleasedCommand = new DelegateCommand(this.PowerButtonReleased));
            }
        }

        #endregion Command Helper Properties

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// UpdateVersion runs on a pool task, so the command returns before the version update
        /// finishes.
        /// </summary>
        private void SendVersion()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() => _printerAdapter.UpdateVersion());
        }

        private void PostLogMessage()
        {
            SendLogMessage(FirmwareLogLevel.TrackingDll, "Simulator Log Message");
        }

        /// <summary>
        /// Every log send, including the power button notes, runs on a background task, with level
        /// and message captured by the lambda.
        /// </summary>
        private void SendLogMessage(FirmwareLogLevel level, string message)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                _simulatedMainBoardAdapter.SendLogMessage(level, message);
            });
        }

        /// <summary>
        /// The parameter is ignored; the result depends only on the board adapter.
        /// </summary>
        private bool CanTogglePrinterConnection(object obj)
        {
            return _simulatedMainBoardAdapter.IsSimulatedDeviceMonitor;
        }

        /// <summary>
        /// The branch is chosen by the printer adapter's IsConnected, but the events are fired on
        /// the board adapter. PrinterIsConnected is raised only when the printer adapter later
        /// reports IsConnected to OnPrinterPropertyChanged.
        /// </summary>
        private void TogglePrinterConnection()
        {
            if (!_printerAdapter.IsConnected)
            {
                _simulatedMainBoardAdapter.FireDeviceConnectedEvent();

            }
            else
            {
                _simulatedMainBoardAdapter.FireDeviceDisconnectedEvent();
            }
        }

        /// <summary>
        /// Status changes are only logged, at Trace level. IsConnected is raised again as
        /// PrinterIsConnected, and every other name is ignored.
        /// </summary>
        private void OnPrinterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Status")
            {
                LogLevel level = LogLevel.Trace;
                Logger.Log(level, $"PropertyChanged; PrinterStatus = {_printerAdapter?.Status}");
            }

            switch (e.PropertyName)
            {
                case "IsConnected":
                    this.NotifyPropertyChanged("PrinterIsConnected", "OnPrinterPropertyChanged");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Most board property names map one to one onto this class's names, with two exceptions:
        /// InterlockEngaged becomes InterlockEngerized, and Doors fans out to the five door
        /// properties. A board IsConnected change refreshes everything through InitAllValues. Names
        /// not listed, such as CabinetFloodOk or ScaleSimulatedHardware, are dropped.
        /// </summary>
        private void OnMainBoardPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsConnected")
            {
                InitAllValues();
            }
            else if (e.PropertyName == "PhAxisPosition")
                this.NotifyPropertyChanged("PhAxisPosition", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "UvAxisPosition")
                this.NotifyPropertyChanged("UvAxisPosition", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "ZAxisPosition")
                this.NotifyPropertyChanged("ZAxisPosition", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "ServiceStationAxisPosition")
                this.NotifyPropertyChanged("ServiceStationAxisPosition", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "WasteContainerPresent")
                this.NotifyPropertyChanged("WasteContainerPresent", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "LeftLedColor")
                this.NotifyPropertyChanged("LeftLedColor", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "CenterLedColor")
                this.NotifyPropertyChanged("CenterLedColor", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "RightLedColor")
                this.NotifyPropertyChanged("RightLedColor", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "InterlockEngaged")
                this.NotifyPropertyChanged("InterlockEngerized", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "WasteLedDutyTop")
                this.NotifyPropertyChanged("WasteLedDutyTop", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "WasteLedDutySide")
                this.NotifyPropertyChanged("WasteLedDutySide", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "PrintSpeedScaleFactor")
                this.NotifyPropertyChanged("PrintSpeedScaleFactor", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "WasteLoadCellA2D")
                this.NotifyPropertyChanged("WasteLoadCellA2D", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "MainUvReady")
                this.NotifyPropertyChanged("MainUvReady", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "RollerBathIsInPlace")
                this.NotifyPropertyChanged("RollerBathIsInPlace", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "ServiceStationOpen")
                this.NotifyPropertyChanged("ServiceStationOpen", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "ScaleWeight")
                this.NotifyPropertyChanged("ScaleWeight", "OnMainBoardPropertyChanged");
            else if (e.PropertyName == "Doors")
            {
                this.NotifyPropertyChanged("MaterialDoor", "OnMainBoardPropertyChanged");
                this.NotifyPropertyChanged("FrontDoorA", "OnMainBoardPropertyChanged");
                this.NotifyPropertyChanged("FrontDoorB", "OnMainBoardPropertyChanged");
                this.NotifyPropertyChanged("TopCoverA", "OnMainBoardPropertyChanged");
                this.NotifyPropertyChanged("TopCoverB", "OnMainBoardPropertyChanged");
            }
        }

        /// <summary>
        /// Raises a notice for each board-backed property so bindings reread them after a
        /// connection change. CabinetFloodOk, ScaleSimulatedHardware and PrinterIsConnected are not
        /// among them.
        /// </summary>
        private void InitAllValues()
        {
            this.NotifyPropertyChanged("PhAxisPosition", "InitAllValues");
            this.NotifyPropertyChanged("UvAxisPosition", "InitAllValues");
            this.NotifyPropertyChanged("ZAxisPosition", "InitAllValues");
            this.NotifyPropertyChanged("ServiceStationAxisPosition", "InitAllValues");
            this.NotifyPropertyChanged("WasteContainerPresent", "InitAllValues");
            this.NotifyPropertyChanged("LeftLedColor", "InitAllValues");
            this.NotifyPropertyChanged("CenterLedColor", "InitAllValues");
            this.NotifyPropertyChanged("RightLedColor", "InitAllValues");
            this.NotifyPropertyChanged("InterlockEngerized", "InitAllValues");
            this.NotifyPropertyChanged("WasteLedDutyTop", "InitAllValues");
            this.NotifyPropertyChanged("WasteLedDutySide", "InitAllValues");
            this.NotifyPropertyChanged("PrintSpeedScaleFactor", "InitAllValues");
            this.NotifyPropertyChanged("WasteLoadCellA2D", "InitAllValues");
            this.NotifyPropertyChanged("MainUvReady", "InitAllValues");
            this.NotifyPropertyChanged("RollerBathIsInPlace", "InitAllValues");
            this.NotifyPropertyChanged("ServiceStationOpen", "InitAllValues");
            this.NotifyPropertyChanged("ScaleWeight", "InitAllValues");
            this.NotifyPropertyChanged("MaterialDoor", "InitAllValues");
            this.NotifyPropertyChanged("FrontDoorA", "InitAllValues");
            this.NotifyPropertyChanged("FrontDoorB", "InitAllValues");
            this.NotifyPropertyChanged("TopCoverA", "InitAllValues");
            this.NotifyPropertyChanged("TopCoverB", "InitAllValues");
            
        }

        /// <summary>
        /// Only a Status change whose new value is Error raises anything, and it does so under the
        /// name Errors. Other statuses and properties raise nothing.
        /// </summary>
        private void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Status")
            {
                if (_printManagerAdapter.Status == PrintManagerStatus.Error)
                    this.NotifyPropertyChanged("Errors", "OnPrintManagerPropertyChanged");
            }
        }

        /// <summary>
        /// Uses the same ErrorSimulatorViewModel instance that ConfigureErrors binds to its dialog.
        /// </summary>
        private void PostErrorMessage()
        {
            _errorSimulatorViewModel.RunErrorScript();
        }

        /// <summary>
        /// The log send is queued on a task while the flag is set at once, so the flag may reach
        /// the board before the message does.
        /// </summary>
        private void PowerButtonPressed()
        {
            SendLogMessage(FirmwareLogLevel.TrackingDll, "Power button pressed");
            _simulatedMainBoardAdapter.PowerButtonPressed = true;
        }

        private void PowerButtonReleased()
        {
            SendLogMessage(FirmwareLogLevel.TrackingDll, "Power button released");
            _simulatedMainBoardAdapter.PowerButtonPressed = false;
        }

        /// <summary>
        /// The dialog is modal, so ShowDialog blocks until it closes. The width given to the
        /// factory is replaced with 1000 before showing.
        /// </summary>
        private void ConfigureErrors()
        {
            var errorSimulatorDialog = _viewFactory.CreateThemedDialog("Error Simulator", 200, 200);
            errorSimulatorDialog.DialogContent = new ErrorSimulatorView();
            errorSimulatorDialog.DataContext = _errorSimulatorViewModel;
            errorSimulatorDialog.Width = 1000;
            errorSimulatorDialog.ShowDialog();
        }

        private void ConfigureFwLoadCellsAndInPlace()
        {
            // The window is built once and then shown or hidden, which keeps its state between
            // toggles. It is rebuilt only after it has been closed and cleared.
            if (_fwLoadCellsAndInPlaceView == null)
            {
                // Same three-way machine-type test as the constructor, so each view is paired with
                // the view model built for it.
                if (_machineConfigurationAdapter.MachineType == MachineType.Solvato7)
                {
                    _fwLoadCellsAndInPlaceView = new FwSolvatoLoadCellsAndInPlaceView()
                    {
                        DataContext = _fwLoadCellsAndInPlaceViewModel
                    };
                }
                else if(_machineConfigurationAdapter.MachineType == MachineType.Arbel7)
                {
                    _fwLoadCellsAndInPlaceView = new FwArbelLoadCellsAndInPlaceView()
                    {
                        DataContext = _fwLoadCellsAndInPlaceViewModel
                    };
                }
                else
                {
                    _fwLoadCellsAndInPlaceView = new FwSolvato4KGLoadCellsAndInPlaceView()
                    {
                        DataContext = _fwLoadCellsAndInPlaceViewModel
                    };
                }

                // The sender is compared with the current field, so a window that closes after
                // being replaced cannot clear its successor.
                _fwLoadCellsAndInPlaceView.Closed += (s, e) =>
                {
                    if (ReferenceEquals(s, _fwLoadCellsAndInPlaceView))
                    {
                        _fwLoadCellsAndInPlaceView = null;
                        _isShowingFwLoadCellsAndInPlaceWindow = false;
                    }
                };
            }

            // This flag, not the window's own visibility, tracks whether it is shown. If the user
            // closes the window directly, its Closed handler clears the flag and the window.
            if (_isShowingFwLoadCellsAndInPlaceWindow)
            {
                // Hide keeps the window and its DataContext, so the next call shows the same
                // instance again.
                _fwLoadCellsAndInPlaceView.Hide();
                _isShowingFwLoadCellsAndInPlaceWindow = false;
            }
            else
            {
                _fwLoadCellsAndInPlaceView.Show();
                _isShowingFwLoadCellsAndInPlaceWindow = true;
            }
        }

        /// <summary>
        /// Closes the window only when it is both built and shown; a hidden window is left as it
        /// is. Close raises the Closed handler, which already clears both fields, and the next two
        /// lines clear them again. Returns true in every case.
        /// </summary>
        public bool CloseFwLoadCellsAndInPlaceWindow()
        {
            if (_fwLoadCellsAndInPlaceView != null && _isShowingFwLoadCellsAndInPlaceWindow)
            {
                _fwLoadCellsAndInPlaceView.Close();
                _fwLoadCellsAndInPlaceView = null;
                _isShowingFwLoadCellsAndInPlaceWindow = false;
            }

            return true;
        }

        #endregion Private Methods
    }
}
