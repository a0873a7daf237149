/*
 * Mirrors a pressure and vacuum controller for the UI and sends operator requests to the command
 * handler adapter. Update receives each data snapshot and passes its values to private setters.
 * Those setters raise a change only when a value really changes: floats are compared with
 * Equals7DigitPrecision, and the others with ==. The public setters for the control-loop switch
 * and the two valves also send a command straight to the adapter. The pump speed set by the
 * operator is sent only when SpinPumpCommand runs. The speed reported by the controller is kept in
 * a separate property, ReportedPumpRps.
 */
using System.Windows.Input;

using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Utilities;

using Cyclone.UserInterface.Interfaces;

using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class PressvacMonitorViewModel : ViewModelBase, IPressvacMonitorViewModel
    {
        private readonly ICommandHandlerAdapter _commandHandlerAdapter;
        private float _vacuumInH2O;
        private float _pressurePsi;
        private float _pumpRps;
        private float _setpointInH2O;
        private bool _enableCtrlLoop;
        /// <summary>
        /// The controller's reported loop state, written only from Update. _enableCtrlLoop holds
        /// what the operator requested.
        /// </summary>
        private bool _ctrlLoopIsEnabled;
        private bool _valve1On;
        private bool _valve2On;
        private uint _valveStatus;
        private float _reportedRps;
        private ICommand _spinPumpCommand;

        public PressvacMonitorViewModel()
            : base("PressvacMonitorViewModel")
        {
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter == null) throw new System.NullReferenceException("_commandHandlerAdapter");

            // The default is set without calling the adapter, so no enable command goes out until
            // the operator changes the setting.
            _enableCtrlLoop = true;
        }

        #region Accessors

        public bool CtrlLoopIsEnabled
        {
            get
            {
                return _ctrlLoopIsEnabled;
            }
            private set
            {
                if (_ctrlLoopIsEnabled == value)
                    return;

                _ctrlLoopIsEnabled = value;
                NotifyPropertyChanged(string.Empty, "CtrlLoopIsEnabled");
            }
        }

        public bool EnableCtrlLoop
        {
            get
            {
                return _enableCtrlLoop;
            }
            set
            {
                if (_enableCtrlLoop == value)
                    return;

                _enableCtrlLoop = value;
                // The command goes out before the notifications, and only when the value changes,
                // because the equality check above returns early.
                _commandHandlerAdapter.EnablePressVac(_enableCtrlLoop);
                NotifyPropertyChanged(string.Empty, "EnableCtrlLoop");
                // AllowManualControl is derived from this property, so the view is told to read it
                // again as well.
                NotifyPropertyChanged("AllowManualControl", "EnableCtrlLoop");
            }
        }

        public float VacuumInH2O
        {
            get
            {
                return _vacuumInH2O;
            }
            private set
            {
                // Values the helper treats as equal at seven digits are ignored, which stops
                // repeated notifications from readings that differ only by tiny amounts.
                if (value.Equals7DigitPrecision(_vacuumInH2O))
                    return;

                _vacuumInH2O = value;
                NotifyPropertyChanged(string.Empty, "VacuumInH2O");
            }
        }

        public float PressurePsi
        {
            get
            {
                return _pressurePsi;
            }
            private set
            {
                if (value.Equals7DigitPrecision(_pressurePsi))
                    return;

                _pressurePsi = value;
                NotifyPropertyChanged(string.Empty, "PressurePsi");
            }
        }

        public float SetpointInH2O
        {
            get
            {
                return _setpointInH2O;
            }
            private set
            {
                if (value.Equals7DigitPrecision(_setpointInH2O))
                    return;

                _setpointInH2O = value;
                NotifyPropertyChanged(string.Empty, "SetpointInH2O");
            }
        }

        public uint ValveStatus
        {
            get
            {
                return _valveStatus;
            }
            private set
            {
                if (_valveStatus == value)
                    return;

                _valveStatus = value;
                NotifyPropertyChanged(string.Empty, "ValveStatus");
            }
        }

        /// <summary>
        /// The operator's target speed. Setting it sends nothing; SpinPump sends it.
        /// </summary>
        public float PumpRps
        {
            get
            {
                return _pumpRps;
            }
            set
            {
                if (value.Equals7DigitPrecision(_pumpRps))
                    return;

                _pumpRps = value;
                NotifyPropertyChanged(string.Empty, "PumpRps");
            }
        }

        public bool Valve1On
        {
            get
            {
                return _valve1On;
            }
            set
            {
                if (_valve1On == value)
                    return;

                _valve1On = value;
                // Index 0 addresses the first valve and index 1 the second. The command goes out
                // only when the value actually changes.
                _commandHandlerAdapter.SetPressvacValve(0, _valve1On);
                NotifyPropertyChanged(string.Empty, "Valve1On");
            }
        }

        public bool Valve2On
        {
            get
            {
                return _valve2On;
            }
            set
            {
                if (_valve2On == value)
                    return;

                _valve2On = value;
                _commandHandlerAdapter.SetPressvacValve(1, _valve2On);
                NotifyPropertyChanged(string.Empty, "Valve2On");
            }
        }

        public float ReportedPumpRps
        {
            get
            {
                return _reportedRps;
            }
            private set
            {
                if (value.Equals7DigitPrecision(_reportedRps))
                    return;

                _reportedRps = value;
                NotifyPropertyChanged(string.Empty, "ReportedPumpRps");
            }
        }

        public bool AllowManualControl
        {
            // Manual controls are available only while the operator has the control loop switched
            // off.
            get { return !EnableCtrlLoop; }
        }

        #endregion Accessors

        #region Commands

        public ICommand SpinPumpCommand
        {
            get { return _spinPumpCommand ?? (_spinPumpCommand = new DelegateCommand(SpinPump)); }
        }



        #endregion Commands

        private void SpinPump()
        {
            _commandHandlerAdapter.PressvacPumpSpin(_pumpRps);
        }

        /// <summary>
        /// The data must not be null. Each value goes through a private setter, so only fields that
        /// changed raise notifications. The valve switches and the operator's pump target are left
        /// alone.
        /// </summary>
        public void Update(IPressvacData data)
        {
            CtrlLoopIsEnabled = data.Enabled;
            VacuumInH2O = data.VacuumReadingInH2O;
            PressurePsi = data.PressureReadingPsi;
            SetpointInH2O = data.SetpointInH2O;
            ValveStatus = data.ValveStatus;
            ReportedPumpRps = data.PumpRps;
        }
    }
}
