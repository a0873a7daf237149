/*
 * Represents one linear axis in the UI: it shows the axis's latest state snapshot and sends home,
 * move and disable requests through the command handler adapter. State arrives only through
 * Update, which swaps in a new ILinearAxisData, raises change notifications for every state
 * property, then re-queries the Home and Move commands on the dispatcher. Until the first Update,
 * every state property returns false or 0. Each request first asks the adapter whether that
 * command type may run, and does nothing if it may not.
 */
using System.Windows.Input;
using Cyclone.UserInterface.Interfaces;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Windows.Threading;

namespace Cyclone.UserInterface.ViewModels
{
    public class LinearAxisViewModel : ViewModelBase, ILinearAxisViewModel
    {
        private readonly ICommandHandlerAdapter _commandHandlerAdapter;
        private ILinearAxisData _linearAxisData;
        private float _moveToLocation;
        private int _moveSpeed;
        private IDelegateCommand _homeCommand;
        private IDelegateCommand _moveCommand;
        private IDelegateCommand _disableCommand;

        /// <summary>
        /// moveSpeed becomes the starting MoveSpeed. The constructor throws NullReferenceException
        /// if no command handler adapter is registered.
        /// </summary>
        public LinearAxisViewModel(Axis axis, int moveSpeed)
            : base("LicenseInfoViewModel")
        {
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter == null) throw new NullReferenceException(nameof(_commandHandlerAdapter));
            Axis = axis;
            _moveSpeed = moveSpeed;
        }

        public Axis Axis { get; }
        /// <summary>
        /// The null-conditional reads yield false or 0 until Update has supplied data.
        /// </summary>
        public bool Moving { get { return _linearAxisData?.Moving ?? false; } }
        public bool Homed { get { return _linearAxisData?.Homed ?? false; } }
        public bool Enabled { get { return _linearAxisData?.Enabled ?? false; } }
        public float CurrentPosition { get { return _linearAxisData?.CurrentPosition ?? 0; } }
        public bool InRange { get { return _linearAxisData?.InRange ?? false; } }
        public float LimitMin { get { return _linearAxisData?.LimitMin ?? 0; } }
        public float LimitMax { get { return _linearAxisData?.LimitMax ?? 0; } }

        public float MoveToLocation
        {
            get
            {
                return _moveToLocation;
            }
            set
            {
                // float.Epsilon is the smallest positive float, so only an exact match is skipped
                // as unchanged.
                if (Math.Abs(value - _moveToLocation) < float.Epsilon)
                    return;
                _moveToLocation = value;
                NotifyPropertyChanged("", nameof(MoveToLocation));
            }
        }

        public int MoveSpeed
        {
            get
            {
                return _moveSpeed;
            }
            set
            {
                if (value == _moveSpeed)
                    return;
                _moveSpeed = value;
                NotifyPropertyChanged("", nameof(MoveSpeed));
            }
        }

        /// <summary>
        /// Disable has no CanExecute predicate and stays available even while moving; Home and Move
        /// are blocked by CanMove while Moving is true.
        /// </summary>
        public ICommand DisableCommand { get { return _disableCommand ?? (_disableCommand = new DelegateCommand(Disable)); } }
        public ICommand HomeCommand { get { return _homeCommand ?? (_homeCommand = new DelegateCommand(Home, CanMove)); } }

        public ICommand MoveCommand { get { return _moveCommand ?? (_moveCommand = new DelegateCommand(Move, CanMove)); } }

        public void Update(ILinearAxisData axisData)
        {
            // Replaced as a whole, so every state property reflects a single snapshot.
            _linearAxisData = axisData;
            NotifyPropertyChanged(nameof(Enabled), nameof(Update));
            NotifyPropertyChanged(nameof(Moving), nameof(Update));
            NotifyPropertyChanged(nameof(Homed), nameof(Update));
            NotifyPropertyChanged(nameof(CurrentPosition), nameof(Update));
            NotifyPropertyChanged(nameof(InRange), nameof(Update));
            NotifyPropertyChanged(nameof(LimitMin), nameof(Update));
            NotifyPropertyChanged(nameof(LimitMax), nameof(Update));

            // Notifications go out on the caller's thread, but the CanExecute re-queries are sent
            // to the dispatcher so Home and Move re-evaluate CanMove against the new Moving value.
            // A command not yet created is skipped by the null-conditional.
            RunOnDispatcher(() =>
            {
                _homeCommand?.RaiseCanExecuteChanged();
                _moveCommand?.RaiseCanExecuteChanged();
            }, DispatcherPriority.Normal);
        }

        private void Disable()
        {
            // If the adapter rejects this command type, the request is dropped without feedback.
            if (!_commandHandlerAdapter.CanExecute(CommandType.AxisDisable)) return;
            _commandHandlerAdapter.DisableAxis(Axis);
        }

        private bool CanMove(object o)
        {
            return !Moving;
        }


        private void Home()
        {
            if (!_commandHandlerAdapter.CanExecute(CommandType.AxisHome)) return;
            _commandHandlerAdapter.HomeAxis(Axis);
        }

        private void Move()
        {
            if (!_commandHandlerAdapter.CanExecute(CommandType.AxisMove)) return;
            // Sends the target and speed held in this view model; neither is checked against
            // LimitMin or LimitMax here.
            _commandHandlerAdapter.MoveAxis(Axis, MoveToLocation, MoveSpeed);
        }
    }
}
