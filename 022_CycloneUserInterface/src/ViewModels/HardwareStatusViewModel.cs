/*
 * Shows live printer status and usage counters read from the printer adapter, and drives a scale
 * through the scale wrapper adapter. The printer-backed properties store nothing; each getter
 * reads the adapter when it is called. Each scale command calls the adapter and writes its outcome
 * as text into Answer. Connection state reaches the view only through the ScaleChanged handler,
 * which sets the button caption and CommandButtonEnabled. Dispose removes both event subscriptions
 * and nulls the adapter fields, and a running read loop stops at its next pass once it sees the
 * null scale adapter.
 */
using System;
using System.Windows.Input;
using Cyclone.Business.CommandRecipeBO.Resource;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.ViewModels.Dock;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Interfaces.Printer;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;
using Common.Business;
using System.Threading.Tasks;
using Jaldetia.Common.Utilities.Logging;

namespace Cyclone.UserInterface.ViewModels
{
    public partial class HardwareStatusViewModel : ToolViewModelBase, IHardwareStatusViewModel
    {
        private IPrinterAdapter _printerAdapter;
        private IMaterialManagerAdapter _materialManagerAdapter;
        private IScaleWrapperAdapter _scaleWrapperAdapter;
        private DelegateCommand _updateUsageCommand;
        private DelegateCommand _readScaleStatusCommand;
        private DelegateCommand _readImmediatelyScaleStatusCommand;
        private DelegateCommand _readScaleStatusCommandLoop;
        private DelegateCommand _readImmediatelyScaleStatusCommandLoop;
        private DelegateCommand _connectToScaleCommand;
        private DelegateCommand _resetScaleCommand;
        private DelegateCommand _tarringScaleCommand;
        /// <summary>
        /// Set only by the ScaleChanged handler; it is true only while the adapter reports a live
        /// connection.
        /// </summary>
        bool _commandButtonEnabled;
        /// <summary>
        /// Caption of the connect/disconnect button, kept in step with the connection by the
        /// ScaleChanged handler.
        /// </summary>
        string _connectScaleButtonContext;
        /// <summary>
        /// Text outcome of the last scale operation: a reading, a status message, or "..." while a
        /// call is under way.
        /// </summary>
        string _answer;

        /// <summary>
        /// Throws NullReferenceException naming whichever adapter InterfaceRepository lacks. The
        /// printer adapter is resolved and checked before the safety argument, so a missing printer
        /// adapter is reported even when safetyViewModel is null.
        /// </summary>
        public HardwareStatusViewModel(ISafetyViewModel safetyViewModel)
            : base("HardwareStatusViewModel", "HardwareStatus", "Hardware Status")
        {
            _printerAdapter = InterfaceRepository.Get<IPrinterAdapter>();
            if (_printerAdapter == null) throw new NullReferenceException(nameof(_printerAdapter));

            if (safetyViewModel == null)
                throw new ArgumentNullException(nameof(safetyViewModel));

            _materialManagerAdapter = InterfaceRepository.Get<IMaterialManagerAdapter>();
            if (_materialManagerAdapter == null) throw new NullReferenceException(nameof(_materialManagerAdapter));

            _scaleWrapperAdapter = InterfaceRepository.Get<IScaleWrapperAdapter>();
            if (_scaleWrapperAdapter == null) throw new NullReferenceException(nameof(_scaleWrapperAdapter));

            // Subscribed here and removed in Dispose, so printer changes reach this view model
            // only while it is alive.
            _printerAdapter.PropertyChanged += OnPrinterPropertyChanged;

            Safety = safetyViewModel;

            // Starting caption, before any ScaleChanged event; CommandButtonEnabled keeps its
            // default of false until a connection is reported.
            ConnectScaleButtonContext = "Connect";

            _scaleWrapperAdapter.ScaleChanged += ScaleStatusViewModelScaleChanged;
        }

        public bool PrinterIsConnected { get { return _printerAdapter.IsConnected; } }
        public PrinterStatus PrinterStatus { get { return _printerAdapter.Status; } }

        /// <summary>
        /// Each of these turns an adapter flag into fixed display text; for example, a true
        /// PowerButtonPressed shows "Pressed" and a false one shows "Released".
        /// </summary>
        public string PowerButtonPressed { get { return _printerAdapter.PowerButtonPressed ? "Pressed" : "Released"; } }
        public string BofaIsInstalled { get { return _printerAdapter.BofaIsInstalled ? "Connected" : "Disconnected"; } }
        public string CabinetFloodOk { get { return _printerAdapter.CabinetFloodOk ? "Ok" : "Not Ok"; } }
        public string RollerBathIsInPlace { get { return _printerAdapter.RollerBathIsInPlace ? "In place" : "Not in place"; } }
        public string ServiceStationOpen { get { return _printerAdapter.ServiceStationOpen ? "True" : "False"; } }

        public IVersionResource PrinterVersion { get { return _printerAdapter.Version; } }

        /// <summary>
        /// Gets the safety view model.
        /// </summary>
        public ISafetyViewModel Safety { get; private set; }

        public IPressVac PressVac { get { return _printerAdapter.PressVac; } }

        public TimeSpan PrintTime { get { return _printerAdapter.PrintTime; } }
        public TimeSpan OnTime { get { return _printerAdapter.OnTime; } }
        public long PrintedTravels { get { return _printerAdapter.PrintedTravels; } }
        public long NumWipes { get { return _printerAdapter.NumWipes; } }

        public ICommand UpdateUsageCommand
        {
            // Each command is created on first access and then cached, so every binding gets the
            // same instance; the properties below follow the same pattern.
            get { return _updateUsageCommand ?? (_updateUsageCommand = new DelegateCommand(UpdateUsage, CanUpdateUsage)); }
        }
        public ICommand ReadStableWeightCommand
        {
            get { return _readScaleStatusCommand ?? (_readScaleStatusCommand = new DelegateCommand(ReadScaleStatus, CanUseScale)); }
        }

        public ICommand ReadImmediatelyStableWeightCommand
        {
            get { return _readImmediatelyScaleStatusCommand ?? (_readImmediatelyScaleStatusCommand = new DelegateCommand(ReadImmediatelyScaleStatus, CanUseScale)); }
        }

        public ICommand ReadImmediatelyStableWeightCommandLoop
        {
            get { return _readImmediatelyScaleStatusCommandLoop ?? (_readImmediatelyScaleStatusCommandLoop = new DelegateCommand(ReadImmediatelyScaleStatusLoop, CanUseScale)); }
        }
        public ICommand ReadStableWeightCommandLoop
        {
            get { return _readScaleStatusCommandLoop ?? (_readScaleStatusCommandLoop = new DelegateCommand(ReadScaleStatusLoop, CanUseScale)); }
        }

        public ICommand ConnectToScaleCommand
        {
            get { return _connectToScaleCommand ?? (_connectToScaleCommand = new DelegateCommand(ConnectToScale, CanConnectToScale)); }
        }
        public ICommand ResetScaleCommand
        {
            get { return _resetScaleCommand ?? (_resetScaleCommand = new DelegateCommand(ResetScaleStatus, CanUseScale)); }
        }
        public ICommand TarringScaleCommand
        {
            get { return _tarringScaleCommand ?? (_tarringScaleCommand = new DelegateCommand(TarringScaleStatus, CanUseScale)); }
        }

        private void UpdateUsage()
        {
            _printerAdapter.UpdateUsage();
        }

        /// <summary>
        /// Usage can be refreshed only while the printer reports a connection.
        /// </summary>
        private bool CanUpdateUsage(object o)
        {
            return PrinterIsConnected;
        }

        /// <summary>
        /// Subscriptions are released only on managed disposal. The Safety view model passed to the
        /// constructor is disposed here, so this object owns it and callers must not use it
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_scaleWrapperAdapter != null)
                {
                    _scaleWrapperAdapter.ScaleChanged -= ScaleStatusViewModelScaleChanged;
                    // The read loops check this field for null, so clearing it ends any loop at
                    // its next pass.
                    _scaleWrapperAdapter = null;
                }

                if (_printerAdapter != null)
                {
                    _printerAdapter.PropertyChanged -= OnPrinterPropertyChanged;
                    _printerAdapter = null;
                }

                if (Safety != null)
                {
                    Safety.Dispose();
                    Safety = null;
                }

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Chooses one of three states. A false IsConnect means disconnected. A true IsConnect
        /// means connected only if the adapter also reports IsConnected; otherwise the connect
        /// attempt is shown as failed and the scale buttons stay disabled.
        /// </summary>
        void ScaleStatusViewModelScaleChanged(object sender, ScaleEventArgs e)
        {
            bool isConnect = e.IsConnect;
            if (!isConnect)
            {
                ConnectScaleButtonContext = "Connect";
                CommandButtonEnabled = false;
                Answer = "disconnect succeeded";
            }
            else if (_scaleWrapperAdapter.IsConnected)
            {
                CommandButtonEnabled = true;
                ConnectScaleButtonContext = "Disconnect";
                Answer = "connect succeeded";
            }
            else
            {
                ConnectScaleButtonContext = "Connect";
                CommandButtonEnabled = false;
                Answer = "connect not succeeded";
            }
        }
        void ResetScaleStatus()
        {
            // Answer's setter ignores equal values, so it is reset here first. Without the reset,
            // two identical outcomes in a row would raise no change notification.
            Answer = "...";
            if (_scaleWrapperAdapter.ResetScale())
            {
                Logger.Log(LogLevel.Debug, $"-----------Reset succeeded-----------");
                Answer = "Reset Succeeded";
            }
            else
            {
                Answer = "Reset unsucceeded";
            }
        }
        void TarringScaleStatus()
        {
            Answer = "...";
            if (_scaleWrapperAdapter.TareScale())
            {
                Logger.Log(LogLevel.Debug, $"-----------Tare succeeded-----------");
                Answer = " Tare Succeeded";
            }
            else
            {
                Answer = "Tare unsucceeded";
            }
        }
        void ReadScaleStatus()
        {
            Logger.Log(LogLevel.Debug, $"-----------Enter to Read-----------");
            Answer = "...";
            // The read fills number through ref. If the call reported success without writing to
            // it, Answer would show "NaN".
            float number = float.NaN;
            if (_scaleWrapperAdapter.ReadFromScale(ref number))
            {
                Logger.Log(LogLevel.Debug, $"-----------Read succeeded-----------");
                Answer = number.ToString();
            }
            else
            {
                Answer = "Read unsucceeded";
            }
        }
        void ReadImmediatelyScaleStatus()
        {
            Logger.Log(LogLevel.Debug, $"-----------Enter to Read Immediately-----------");
            Answer = "...";
            float number = float.NaN;
            if (_scaleWrapperAdapter.ReadImmediatelyFromScale(ref number))
            {
                Logger.Log(LogLevel.Debug, $"-----------Read succeeded-----------");
                Answer = number.ToString();
            }
            else
            {
                Answer = "Read Immed unsucceeded";
            }
        }
        /// <summary>
        /// Runs ten reads one second apart on a thread-pool task, about ten seconds in all. The
        /// method returns to its caller at the await, and the loop leaves early if Dispose has
        /// nulled the adapter.
        /// </summary>
        async void ReadScaleStatusLoop()
        {
            Logger.Log(LogLevel.Debug, $"-----------Enter ReadScaleStatusLoop-----------");
            Answer ="...";
            await Task.Run(async () =>
            {
                for (int i = 0; i < 10; i++)
                {
                    if (_scaleWrapperAdapter == null)
                        break;
                    // The read runs on the pool thread, so its Answer updates are raised from that
                    // thread.
                    ReadScaleStatus();
                    await Task.Delay(TimeSpan.FromSeconds(1.0));
                }
            });
        }

        /// <summary>
        /// Same ten-pass, one-second loop as ReadScaleStatusLoop, but each pass uses the immediate
        /// read.
        /// </summary>
        async void ReadImmediatelyScaleStatusLoop()
        {
            Logger.Log(LogLevel.Debug, $"-----------Enter ReadImmediatelyScaleStatusLoop-----------");
            Answer = "...";
            await Task.Run(async () =>
            {
                for (int i = 0; i < 10; i++)
                {
                    if (_scaleWrapperAdapter == null)
                        break;
                    ReadImmediatelyScaleStatus();
                    await Task.Delay(TimeSpan.FromSeconds(1.0));
                }
            });
        }

        /// <summary>
        /// Toggles the connection: if connected it closes; otherwise it connects and closes again
        /// if the connect fails. The caption and button state are not touched here; they change
        /// only in the ScaleChanged handler.
        /// </summary>
        private void ConnectToScale()
        {
            if (_scaleWrapperAdapter.IsConnected)
            {
                _scaleWrapperAdapter.Close();
                return;
            }
            if (!_scaleWrapperAdapter.Connect())
                _scaleWrapperAdapter.Close();
        }
        public string Answer
        {
            get { return _answer; }
            set
            {
                if (value == _answer)
                    return;
                _answer = value;
                NotifyPropertyChanged("", nameof(Answer));
            }
        }

        /// <summary>
        /// Always true, so the scale commands are never disabled by this check; connection state is
        /// tracked separately in CommandButtonEnabled.
        /// </summary>
        private bool CanUseScale(object o)
        {
            return true;
        }
        private bool CanConnectToScale(object o)
        {
            return true;
        }

        public bool CommandButtonEnabled
        {
            get
            {
                return _commandButtonEnabled;
            }
            set
            {
                if (value == _commandButtonEnabled)
                    return;
                _commandButtonEnabled = value;
                NotifyPropertyChanged("", nameof(CommandButtonEnabled));
            }
        }

        public string ConnectScaleButtonContext
        {
            get
            {
                return _connectScaleButtonContext;
            }
            set
            {
                if (value == _connectScaleButtonContext)
                    return;
                _connectScaleButtonContext = value;
                NotifyPropertyChanged("", nameof(ConnectScaleButtonContext));
            }
        }
    }
}
