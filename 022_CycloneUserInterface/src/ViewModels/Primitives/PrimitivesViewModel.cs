/*
 * Drives the primitives tool pane. It lists the primitive names, builds a view model and a
 * matching user control for the chosen primitive, runs that primitive on demand and reports the
 * outcome in Status. Entering and leaving primitive mode are delegated to a primitive-mode manager
 * adapter taken from the InterfaceRepository. The three state flags mirror that adapter's Status,
 * and its PropertyChanged event re-evaluates all three commands on the dispatcher. Run is allowed
 * only in the Active state with no run in progress, and leaving the mode is blocked during a run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Primitives;
using Cyclone.UserInterface.ViewModels.Dock;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Operations;
using Common.Utilities;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class PrimitivesViewModel : ToolViewModelBase, IPrimitivesViewModel
    {
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IViewFactory _viewFactory;
        private AsyncDelegateCommand _runCommand;
        private DelegateCommand _enterMaintenanceStateCommand;
        private DelegateCommand _leaveMaintenanceStateCommand;
        private OperationPrimitive _selectedPrimitive;
        private System.Windows.Controls.UserControl _selectedPrimitiveControl;
        /// <summary>
        /// The view model bound to the current control; Run executes it, and it is replaced
        /// whenever the selection changes.
        /// </summary>
        private IPrimitiveViewModel _selectedPrimitiveViewModel;
        private string _status;

        /// <summary>
        /// True while Run executes; CanRun and CanLeavePrimitiveMode read it to block a second run
        /// and to block leaving the mode mid-run.
        /// </summary>
        private bool _running;
        private bool _inPrimitiveModeIdleState;
        private bool _inPrimitiveModeActiveState;
        private bool _inPrimitiveModeProhibitedState;
        private IPrimitiveModeManagerAdapter _primitiveModeManagerAdapter;
        private IOperationConfigurationFactory _operationConfigurationFactory;
        /// <summary>
        /// Created once here and handed to every primitive view model that CreatePrimitiveControl
        /// builds.
        /// </summary>
        private readonly CancellationTokenSource _tokenSource;

        public PrimitivesViewModel(IViewModelFactory viewModelFactory, IViewFactory viewFactory, IOperationConfigurationFactory operationConfigurationFactory) : base("PrimitivesViewModel", "Primitives", "Primitives")
        {
            if (viewModelFactory == null) throw new ArgumentNullException(nameof(viewModelFactory));
            if (viewFactory == null) throw new ArgumentNullException(nameof(viewFactory));
            if (operationConfigurationFactory == null) throw new ArgumentNullException(nameof(operationConfigurationFactory));

            _operationConfigurationFactory = operationConfigurationFactory;

            _primitiveModeManagerAdapter = InterfaceRepository.Get<IPrimitiveModeManagerAdapter>();
            if (_primitiveModeManagerAdapter == null) throw new NullReferenceException(nameof(_primitiveModeManagerAdapter));

            _viewModelFactory = viewModelFactory;
            _viewFactory = viewFactory;

            // The flags are seeded from the adapter's current status so the commands start correct
            // before any change event arrives; at most one of the three is true for a given
            // status.
            InPrimitiveModeIdleState = _primitiveModeManagerAdapter.Status == PrimitiveModeManagerStatus.Idle;
            InPrimitiveModeActiveState = _primitiveModeManagerAdapter.Status == PrimitiveModeManagerStatus.Active;
            InPrimitiveModeProhibitedState = _primitiveModeManagerAdapter.Status == PrimitiveModeManagerStatus.Prohibited;

            // The subscription lets the adapter hold a reference to this pane until Dispose
            // removes it.
            _primitiveModeManagerAdapter.PropertyChanged += OnPrimitiveModeManagerPropertyChanged;
            _tokenSource = new CancellationTokenSource();

            // Names are sorted alphabetically for display.
            Primitives = OperationNameHelper.PrimitiveNames.OrderBy(s => s).ToList();
            SelectedPrimitive = OperationPrimitive.None;
            // The control is built explicitly because the SelectedPrimitive setter skips all work
            // when the value equals the current one.
            SelectedPrimitiveControl = CreatePrimitiveControl(_selectedPrimitive);
        }

        #region Properties

        public IList<string> Primitives { get; }

        /// <summary>
        /// The command objects are created lazily on the first binding read, which is why the
        /// status handler uses null-conditional calls on them.
        /// </summary>
        public System.Windows.Input.ICommand RunCommand => _runCommand ?? (_runCommand = new AsyncDelegateCommand(Run, CanRun));

        public OperationPrimitive SelectedPrimitive
        {
            get => _selectedPrimitive;
            set
            {
                // Re-selecting the same primitive keeps the existing view model and its unsaved
                // edits.
                if (value == _selectedPrimitive) return;
                _selectedPrimitive = value;
                NotifyPropertyChanged(string.Empty, nameof(SelectedPrimitive));
                // Each real change builds a fresh view model and control, so the previous
                // primitive's edits are dropped.
                SelectedPrimitiveControl = CreatePrimitiveControl(_selectedPrimitive);
            }
        }

        public System.Windows.Controls.UserControl SelectedPrimitiveControl
        {
            get => _selectedPrimitiveControl;
            private set
            {
                _selectedPrimitiveControl = value;
                NotifyPropertyChanged(string.Empty, nameof(SelectedPrimitiveControl));
                // Clearing Status removes the previous primitive's run result whenever the control
                // changes.
                Status = null;
            }
        }

        private System.Windows.Controls.UserControl CreatePrimitiveControl(OperationPrimitive operationPrimitive)
        {
            // When the factory's result is not an IPrimitiveViewModel, the field becomes null and
            // no control is returned.
            _selectedPrimitiveViewModel = _viewModelFactory.CreateOperationViewModel(operationPrimitive, _tokenSource, _operationConfigurationFactory) as IPrimitiveViewModel;
            if(_selectedPrimitiveViewModel == null) return null;  //The user might just select Set Primitives

            var userControl = _viewFactory.CreatePrimitiveView(operationPrimitive);
            // The view binds to the same view model object that Run later executes.
            userControl.DataContext = _selectedPrimitiveViewModel;

            return userControl;
        }

        #endregion Properties

        #region Commands

        public System.Windows.Input.ICommand EnterMaintenanceStateCommand => _enterMaintenanceStateCommand ?? (_enterMaintenanceStateCommand = new DelegateCommand(EnterPrimitiveMode, CanEnterPrimitiveMode));

        public System.Windows.Input.ICommand LeaveMaintenanceStateCommand => _leaveMaintenanceStateCommand ?? (_leaveMaintenanceStateCommand = new DelegateCommand(LeavePrimitiveMode, CanLeavePrimitiveMode));

        public string Status
        {
            get => _status;
            private set
            {
                _status = value;
                NotifyPropertyChanged(string.Empty, nameof(Status));
            }
        }

        private async Task Run()
        {
            // The flag is set and both commands are re-queried before awaiting, so Run and Leave
            // stay disabled for the whole run.
            _running = true;
            _runCommand.RaiseCanExecuteChanged();
            _leaveMaintenanceStateCommand.RaiseCanExecuteChanged();

            Status = "Running...";
            try
            {
                // Primitives flagged MustGetData depend on output from another primitive, so only
                // a message box is shown and Status keeps the text "Running...".
                if(!DoesNeedDataInput(_selectedPrimitiveViewModel)) { 
                    // Awaited without ConfigureAwait, so the Status update below resumes on the
                    // caller's captured context.
                    var result = await _selectedPrimitiveViewModel.Run();
                    // Example: a successful result whose next id is 5 shows "Success: True. Next
                    // op: 5".
                    Status = $"Success: {result.Succeeded}. Next op: {result.NextOperationId}";

                }
                else
                {
                    MessageBox.Show("This primitive cannot run by himself because he must get data from another primitive");
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged and shown with its message and is not rethrown, so the
                // reset below always runs.
                Logger.Log(exc);
                Status = "FAILED: " + exc.Message;
            }

            // Clears the running flag and re-queries the commands, so Run and Leave become
            // available again.
            _running = false;
            _runCommand.RaiseCanExecuteChanged();
            _runCommand.RaiseCanExecuteChanged();
            _leaveMaintenanceStateCommand.RaiseCanExecuteChanged();
        }

        private bool DoesNeedDataInput(IPrimitiveViewModel selectedPrimitiveViewModel)
        {
            // Requires every primitive view model to derive from DataSharingViewModel; the direct
            // cast throws InvalidCastException otherwise.
            return ((DataSharingViewModel)selectedPrimitiveViewModel).MustGetData;
        }

        /// <summary>
        /// Set only from the adapter's status, both in the constructor and in the status handler,
        /// and notifies only on an actual change.
        /// </summary>
        public bool InPrimitiveModeIdleState
        {
            get => _inPrimitiveModeIdleState;
            private set
            {
                if (value == _inPrimitiveModeIdleState) return;
                _inPrimitiveModeIdleState = value;
                NotifyPropertyChanged(string.Empty, nameof(InPrimitiveModeIdleState));
            }
        }
        
        public bool InPrimitiveModeActiveState
        {
            get => _inPrimitiveModeActiveState;
            private set
            {
                if (value == _inPrimitiveModeActiveState) return;
                _inPrimitiveModeActiveState = value;
                NotifyPropertyChanged(string.Empty, nameof(InPrimitiveModeActiveState));
            }
        }

        public bool InPrimitiveModeProhibitedState
        {
            get => _inPrimitiveModeProhibitedState;
            private set
            {
                if (value == _inPrimitiveModeProhibitedState) return;
                _inPrimitiveModeProhibitedState = value;
                NotifyPropertyChanged(string.Empty, nameof(InPrimitiveModeProhibitedState));
            }
        }
        #endregion Commands

        #region Private Methods

        private bool CanRun()
        {
            // Running needs the Active state and no run already in progress.
            return !_running && InPrimitiveModeActiveState;
        }

        private void EnterPrimitiveMode()
        {
            _primitiveModeManagerAdapter.EnterPrimitiveMode();
        }

        private bool CanEnterPrimitiveMode()
        {
            // Whether the mode can be entered is decided entirely by the adapter.
            return _primitiveModeManagerAdapter.CanEnterPrimitiveMode();
        }

        private bool CanLeavePrimitiveMode()
        {
            // Leaving the mode also waits until a running primitive has finished.
            return _primitiveModeManagerAdapter.CanLeavePrimitiveMode() && !_running;
        }

        private void LeavePrimitiveMode()
        {
            _primitiveModeManagerAdapter.LeavePrimitiveMode();
        }
        private void OnPrimitiveModeManagerPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Changes to other adapter properties are ignored.
            if (e.PropertyName != nameof(IPrimitiveModeManagerAdapter.Status)) return;
            // The flags are updated on whichever thread raised the event.
            InPrimitiveModeIdleState = _primitiveModeManagerAdapter.Status == PrimitiveModeManagerStatus.Idle;
            InPrimitiveModeActiveState = _primitiveModeManagerAdapter.Status == PrimitiveModeManagerStatus.Active;
            InPrimitiveModeProhibitedState = _primitiveModeManagerAdapter.Status == PrimitiveModeManagerStatus.Prohibited;
            // CanExecuteChanged is raised through the dispatcher, so command state is re-queried
            // on the UI thread.
            RunOnDispatcher(new Action(() =>
            {
                _enterMaintenanceStateCommand?.RaiseCanExecuteChanged();
                _leaveMaintenanceStateCommand?.RaiseCanExecuteChanged();
                _runCommand?.RaiseCanExecuteChanged();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        #endregion Private Methods

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_primitiveModeManagerAdapter != null)
                {
                    // Removing the handler drops the adapter's reference to this pane; nulling the
                    // field makes a second Dispose call skip this block.
                    _primitiveModeManagerAdapter.PropertyChanged -= OnPrimitiveModeManagerPropertyChanged;
                    _primitiveModeManagerAdapter = null;
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
    }
}
