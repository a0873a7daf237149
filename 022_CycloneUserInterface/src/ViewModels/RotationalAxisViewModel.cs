/*
 * Presents one rotational axis: live readings from the last IRotationalAxisData passed to Update,
 * a user-entered Rps speed, and commands that send spin, stop, abort, wait and disable requests
 * for this axis through the command handler. The commands have no CanExecute predicate. Instead,
 * each action first asks the handler whether its command type may run and returns silently if not,
 * so a disallowed click does nothing.
 */
using System;
using System.Windows.Input;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels
{
    public class RotationalAxisViewModel : ViewModelBase, IRotationalAxisViewModel
    {
        private readonly ICommandHandlerAdapter _commandHandlerAdapter;
        /// <summary>
        /// Null until the first Update call; until then Moving and Enabled read false and
        /// RotationSpeed reads 0.
        /// </summary>
        private IRotationalAxisData _rotationalAxisData;
        private float _rps;

        private IDelegateCommand _spinCommand;
        private IDelegateCommand _stopCommand;
        private IDelegateCommand _abortCommand;
        private IDelegateCommand _waitCommand;
        private IDelegateCommand _disableCommand;

        public RotationalAxisViewModel(Axis axis) : base(nameof(RotationalAxisViewModel))
        {
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter == null) throw new NullReferenceException(nameof(_commandHandlerAdapter));
            Axis = axis;
        }
        
        public Axis Axis { get; }
        
        public bool Moving => _rotationalAxisData?.Moving ?? false;

        public float RotationSpeed => _rotationalAxisData?.RotationSpeed ?? 0.0f;

        public bool Enabled => _rotationalAxisData?.Enabled ?? false;

        public float Rps
        {
            get => _rps;

            set
            {
                // float.Epsilon is the smallest positive float, so only identical values are
                // skipped.
                if (Math.Abs(value - _rps) < float.Epsilon) return;
                _rps = value;
                NotifyPropertyChanged();
            }
        }

        public ICommand DisableCommand => _disableCommand ?? (_disableCommand = new DelegateCommand(Disable));

        public ICommand SpinCommand => _spinCommand ?? (_spinCommand = new DelegateCommand(Spin));

        public ICommand StopSpinCommand => _stopCommand ?? (_stopCommand = new DelegateCommand(Stop));

        public ICommand AbortSpinCommand => _abortCommand ?? (_abortCommand = new DelegateCommand(Abort));

        public ICommand WaitCommand => _waitCommand ?? (_waitCommand = new DelegateCommand(Wait));

        /// <summary>
        /// Replaces the snapshot and raises notifications for the three readings derived from it.
        /// </summary>
        public void Update(IRotationalAxisData axisData)
        {
            _rotationalAxisData = axisData;
            NotifyPropertyChanged(nameof(Moving));
            NotifyPropertyChanged(nameof(RotationSpeed));
            NotifyPropertyChanged(nameof(Enabled));
        }

        private void Spin()
        {
            if (!_commandHandlerAdapter.CanExecute(CommandType.SpinAxisCommand))
                return;

            // A speed below 0.0001 in magnitude is treated as a stop request, and Stop applies its
            // own permission check for StopSpinAxisCommand.
            if (Math.Abs(Rps) < 0.0001)
            {
                Stop();
            }
            else
            {
                // The axis is homed before the spin command is sent.
                _commandHandlerAdapter.HomeAxis(Axis);
                _commandHandlerAdapter.SpinAxis(Axis, Rps);
            }
        }

        private void Stop()
        {
            if (!_commandHandlerAdapter.CanExecute(CommandType.StopSpinAxisCommand))
                return;
            _commandHandlerAdapter.StopSpinAxis(Axis);
        }

        private void Abort()
        {
            if (!_commandHandlerAdapter.CanExecute(CommandType.AbortSpinAxisCommand))
                return;
            _commandHandlerAdapter.AbortSpinAxis(Axis);
        }

        private void Wait()
        {
            if (!_commandHandlerAdapter.CanExecute(CommandType.WaitAxisCommand))
                return;
            _commandHandlerAdapter.WaitAxis(Axis);
        }

        /// <summary>
        /// Gated on DisableRotationalAxisCommand, then sends AbortSpinAxis for this axis.
        /// </summary>
        private void Disable()
        {
            if (!_commandHandlerAdapter.CanExecute(CommandType.DisableRotationalAxisCommand))
                return;
            _commandHandlerAdapter.AbortSpinAxis(Axis);
        }
    }
}
