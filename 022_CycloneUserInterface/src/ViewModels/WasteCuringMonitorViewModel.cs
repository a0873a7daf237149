/*
 * Mirrors waste cartridge and wet waste pump readings for display, and sends pump and waste cure
 * commands through the command handler adapter. Update copies one pair of data snapshots into
 * properties whose setters raise a change notification only when the value differs. Operator input
 * flows the other way. Changing SetSideDuty or SetTopDuty immediately sends both requested duties
 * with EnableWasteCure. The start and stop commands call MoveWastePump with a fixed pump index and
 * either the matching speed set point or zero. Reported duties (SideDuty, TopDuty) and requested
 * duties (SetSideDuty, SetTopDuty) are kept in separate fields.
 */
using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Windows.Input;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// Implements IWasteCuringData itself, so its readings carry the same property names as the
    /// data object passed to Update.
    /// </summary>
    public class WasteCuringMonitorViewModel : ViewModelBase, IWasteCuringMonitorViewModel, IWasteCuringData
    {
        #region Fields

        /// <summary>
        /// Looked up once in the constructor; every pump command and UpdateWasteLeds send through
        /// it.
        /// </summary>
        private readonly ICommandHandlerAdapter _commandHandlerAdapter;
        private bool _present;
        private int _sideDuty;
        private int _topDuty;
        private int _levelTopReference;
        private int _levelBottomReference;
        private int _levelReading;
        private int _levelPercent;
        /// <summary>
        /// Requested duties, kept apart from _sideDuty and _topDuty, which hold the values reported
        /// through Update.
        /// </summary>
        private int _setTopDuty;
        private int _setSideDuty;

        /// <summary>
        /// Pump statuses copied from IWetWastePumpsData in Update; their setters are private, so
        /// only this class can change them.
        /// </summary>
        private int _rollerPumpInnerStatus;
        private int _rollerPumpMiddleStatus;
        private int _rollerPumpOuterStatus;
        private int _serviceStationPumpStatus;
        #endregion
        #region Constructor

        public WasteCuringMonitorViewModel()
            : base("WasteCuringMonitorViewModel")
        {
            // Resolved from InterfaceRepository; a missing registration makes construction throw.
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter == null)
                throw new NullReferenceException("_commandHandlerAdapter");
        }
        #endregion

        #region Properties

        public bool Present
        {
            get { return _present; }
            private set
            {
                if (_present == value)
                    return;
                // Logged only on an actual change, because the equality check above returns first.
                Logger.Log(LogLevel.Internal, $"Setting waste cartridge present to {value}");
                _present = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The setter is public, but a change here only notifies; nothing is sent to the hardware,
        /// unlike SetSideDuty.
        /// </summary>
        public int SideDuty
        {
            get { return _sideDuty; }
            set
            {
                if (_sideDuty == value)
                    return;
                _sideDuty = value;
                NotifyPropertyChanged();
            }
        }

        public int TopDuty
        {
            get { return _topDuty; }
            set
            {
                if (_topDuty == value)
                    return;
                _topDuty = value;
                NotifyPropertyChanged();
            }
        }
        public int LevelTopReferenceReading
        {
            get { return _levelTopReference; }
            private set
            {
                if (_levelTopReference == value)
                    return;
                _levelTopReference = value;
                NotifyPropertyChanged();
            }
        }

        public int LevelBottomReferenceReading
        {
            get { return _levelBottomReference; }
            private set
            {
                if (_levelBottomReference == value)
                    return;
                _levelBottomReference = value;
                NotifyPropertyChanged();
            }
        }

        public int LevelReading
        {
            get { return _levelReading; }
            private set
            {
                if (_levelReading == value)
                    return;
                _levelReading = value;
                NotifyPropertyChanged();
            }
        }

        public int LevelPercent
        {
            get { return _levelPercent; }
            private set
            {
                if (_levelPercent == value)
                    return;
                _levelPercent = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Each change sends both requested duties at once; for example, setting 40 while
        /// SetTopDuty is 10 calls EnableWasteCure(40, 10). Setting the same value again sends
        /// nothing.
        /// </summary>
        public int SetSideDuty
        {
            get { return _setSideDuty; }
            set
            {
                if (_setSideDuty == value)
                    return;
                _setSideDuty = value;
                // The command goes out before the notification, so bound views are told of the new
                // value only after the adapter has been called.
                UpdateWasteLeds();
                NotifyPropertyChanged();
            }
        }

        public int SetTopDuty
        {
            get { return _setTopDuty; }
            set
            {
                if (_setTopDuty == value)
                    return;
                // Mirrors SetSideDuty; with SetSideDuty at 40, setting 25 here sends
                // EnableWasteCure(40, 25).
                _setTopDuty = value;
                UpdateWasteLeds();
                NotifyPropertyChanged();
            }
        }
        public int RollerPumpInnerStatus
        {
            get { return _rollerPumpInnerStatus; }
            private set
            {
                if (value == _rollerPumpInnerStatus)
                    return;
                _rollerPumpInnerStatus = value;
                NotifyPropertyChanged();
            }
        }
        public int RollerPumpMiddleStatus
        {
            get { return _rollerPumpMiddleStatus; }
            private set
            {
                if (value == _rollerPumpMiddleStatus)
                    return;
                _rollerPumpMiddleStatus = value;
                NotifyPropertyChanged();
            }
        }
        public int RollerPumpOuterStatus
        {
            get { return _rollerPumpOuterStatus; }
            private set
            {
                if (value == _rollerPumpOuterStatus)
                    return;
                _rollerPumpOuterStatus = value;
                NotifyPropertyChanged();
            }
        }
        public int ServiceStationPumpStatus
        {
            get { return _serviceStationPumpStatus; }
            private set
            {
                if (value == _serviceStationPumpStatus)
                    return;
                _serviceStationPumpStatus = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Speed set points are plain auto-properties with no notification; each start command
        /// reads the value current at the moment it runs.
        /// </summary>
        public int RollerPumpSpeedInnerSetPoint { get; set; }
        public int RollerPumpSpeedMiddleSetPoint { get; set; }
        public int RollerPumpSpeedOuterSetPoint { get; set; }
        public int ServiceStationPumpSpeedSetPoint { get; set; }
        #endregion
       
        #region ICommands

        /// <summary>
        /// Backing fields for the pump commands, created on first read; none has a CanExecute
        /// predicate, so all stay enabled regardless of pump status.
        /// </summary>
        private ICommand _rollerPumpInnerStartCommand;
        private ICommand _rollerPumpInnerStopCommand;

        private ICommand _rollerPumpMiddleStartCommand;
        private ICommand _rollerPumpMiddleStopCommand;

        private ICommand _rollerPumpOuterStartCommand;
        private ICommand _rollerPumpOuterStopCommand;

        private ICommand _serviceStationPumpStartCommand;
        private ICommand _serviceStationPumpStopCommand;

        public ICommand RollerPumpInnerStartCommand
        {
            get
            {
                return _rollerPumpInnerStartCommand ??
                       (_rollerPumpInnerStartCommand = new DelegateCommand(RollerPumpInnerStart));
            }
        }
        public ICommand RollerPumpInnerStopCommand
        {
            get
            {
                return _rollerPumpInnerStopCommand ??
                       (_rollerPumpInnerStopCommand = new DelegateCommand(RollerPumpInnerStop));
            }
        }
        public ICommand RollerPumpMiddleStartCommand
        {
            get
            {
                return _rollerPumpMiddleStartCommand ??
                       (_rollerPumpMiddleStartCommand = new DelegateCommand(RollerPumpMiddleStart));
            }
        }

        public ICommand RollerPumpMiddleStopCommand
        {
            get
            {
                return _rollerPumpMiddleStopCommand ??
                       (_rollerPumpMiddleStopCommand = new DelegateCommand(RollerPumpMiddleStop));
            }
        }

        public ICommand RollerPumpOuterStartCommand
        {
            get
            {
                return _rollerPumpOuterStartCommand ??
                       (_rollerPumpOuterStartCommand = new DelegateCommand(RollerPumpOuterStart));
            }
        }
        public ICommand RollerPumpOuterStopCommand
        {
            get
            {
                return _rollerPumpOuterStopCommand ??
                       (_rollerPumpOuterStopCommand = new DelegateCommand(RollerPumpOuterStop));
            }
        }

        public ICommand ServiceStationPumpStartCommand
        {
            get
            {
                return _serviceStationPumpStartCommand ??
                       (_serviceStationPumpStartCommand = new DelegateCommand(ServiceStationPumpStart));
            }
        }

        public ICommand ServiceStationPumpStopCommand
        {
            get
            {
                return _serviceStationPumpStopCommand ??
                       (_serviceStationPumpStopCommand = new DelegateCommand(ServiceStationPumpStop));
            }
        }

        /// <summary>
        /// Pump indices used by these handlers: 0 inner roller, 1 middle roller, 2 outer roller, 3
        /// service station; each stop sends speed 0 to the same index as its start.
        /// </summary>
        private void ServiceStationPumpStart()
        {
            // A set point of 0 makes this the same call as ServiceStationPumpStop.
            _commandHandlerAdapter.MoveWastePump(3, ServiceStationPumpSpeedSetPoint);
        }
        private void ServiceStationPumpStop()
        {
            _commandHandlerAdapter.MoveWastePump(3, 0);
        }
        private void RollerPumpInnerStart() {
            _commandHandlerAdapter.MoveWastePump(0, RollerPumpSpeedInnerSetPoint);
        }
        private void RollerPumpInnerStop()
        {
            _commandHandlerAdapter.MoveWastePump(0, 0);
        }
        private void RollerPumpMiddleStart()
        {
            _commandHandlerAdapter.MoveWastePump(1, RollerPumpSpeedMiddleSetPoint);
        }
        private void RollerPumpMiddleStop()
        {
            _commandHandlerAdapter.MoveWastePump(1, 0);
        }
        private void RollerPumpOuterStart()
        {
            _commandHandlerAdapter.MoveWastePump(2, RollerPumpSpeedOuterSetPoint);
        }
        private void RollerPumpOuterStop()
        {
            _commandHandlerAdapter.MoveWastePump(2, 0);
        }
        #endregion
        /// <summary>
        /// Both snapshots must be non-null because their members are read without checks. Each
        /// assignment goes through a setter that notifies only on change, so unchanged readings
        /// raise nothing.
        /// </summary>
        public void Update(IWasteCuringData data, IWetWastePumpsData wasteData)
        {
            Present = data.Present;
            LevelBottomReferenceReading = data.LevelBottomReferenceReading;
            LevelTopReferenceReading = data.LevelTopReferenceReading;
            LevelReading = data.LevelReading;
            LevelPercent = data.LevelPercent;
            // Reported duties are written here and never sent back to the adapter; only
            // SetSideDuty and SetTopDuty trigger EnableWasteCure.
            SideDuty = data.SideDuty;
            TopDuty = data.TopDuty;

            // The pump statuses come from the second snapshot, so both arguments are needed even
            // when only the cartridge readings changed.
            RollerPumpInnerStatus = wasteData.RollerPumpInnerStatus;
            RollerPumpMiddleStatus = wasteData.RollerPumpMiddleStatus;
            RollerPumpOuterStatus = wasteData.RollerPumpOuterStatus;
            ServiceStationPumpStatus = wasteData.ServiceStationPumpStatus;

        }
        #region Private Functions

        private void UpdateWasteLeds()
        {
            // Sends the side duty first and the top duty second, always using the current values
            // of both requested-duty properties.
            _commandHandlerAdapter.EnableWasteCure(SetSideDuty, SetTopDuty);
        }
        #endregion
    }
}
