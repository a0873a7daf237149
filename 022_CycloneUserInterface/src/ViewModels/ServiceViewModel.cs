/*
 * Drives the service screen and holds child view models for axes, lamps, LEDs, doors, fans, pumps
 * and monitors. BeginService starts a background worker that fetches a snapshot from the command
 * handler about every 500 ms and passes each part of it to the matching child. EndService and
 * Dispose stop that loop only by requesting cancellation. Whether either command can run is
 * decided by the command handler. When the state machine's State changes, CanRunService is
 * renotified and both commands re-raise CanExecuteChanged. Poll runs on the worker thread, so the
 * children's Update calls happen off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Dock;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class ServiceViewModel : ToolViewModelBase, IServiceViewModel
    {
        //---------------------------------------------
        private readonly ICommandHandlerAdapter   _commandHandlerAdapter;
        /// <summary>
        /// Not readonly because Dispose unsubscribes from it and then clears it.
        /// </summary>
        private          IStateMachineAdapter     _stateReporterAdapter;
        /// <summary>
        /// The axis properties search this array by Axis value on every read. Each axis that Poll
        /// uses must therefore be present, or First throws InvalidOperationException.
        /// </summary>
        private readonly IAxisViewModel[]         _axes;
        /// <summary>
        /// Not readonly because BeginService may replace a busy worker and Dispose sets it to null.
        /// </summary>
        private          BackgroundWorker         _pollThread;
        /// <summary>
        /// Holds the latest snapshot. It is overwritten on the worker thread at every poll.
        /// </summary>
        private          IServiceControlData      _serviceControlData;
        /// <summary>
        /// Both commands are created lazily on first read, so they stay null until bound. That is
        /// why the state handler calls them with ?.
        /// </summary>
        private          IDelegateCommand         _beginServiceCommand;
        private          IDelegateCommand         _endServiceCommand;
        private          bool                     _runningService;
        //---------------------------------------------
        public ServiceViewModel(IAxisViewModel[]                      axes,
                                IList<IRgbLedStripViewModel>  rgbLedStripViewModels,
                                IMainUvLampViewModel          mainUvViewLampModel,
                                ISSLedViewModel               ssLedViewModel,
                                IDoorsViewModel               doorsViewModel,
                                IWasteCuringMonitorViewModel  wasteCuringVm,
                                IEnvironmentMonitorViewModel  environmentVm,
                                IPressvacMonitorViewModel     pressvacVm,
                                IPrintBlockServiceMonitorViewModel printblockVm,
                                IList<IFanMonitorViewModel>     fanVms,
                                IList<IMaterialPumpMonitorViewModel>    materialPumpVms)
          : base("ServiceViewModel", "Service", "Service")
        {
          _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
          if (_commandHandlerAdapter == null) throw new NullReferenceException(nameof(_commandHandlerAdapter));

          // The constructor subscribes to this adapter below, so it must exist before any argument
          // is checked and stored.
          _stateReporterAdapter = InterfaceRepository.Get<IStateMachineAdapter>();
          if (_stateReporterAdapter == null) throw new NullReferenceException(nameof(_stateReporterAdapter));

          if (axes                       == null) throw new ArgumentNullException(nameof(axes));
          if (rgbLedStripViewModels      == null) throw new ArgumentNullException(nameof(rgbLedStripViewModels));
          if (mainUvViewLampModel        == null) throw new ArgumentNullException(nameof(mainUvViewLampModel));
          if (ssLedViewModel             == null) throw new ArgumentNullException(nameof(ssLedViewModel));
          if (doorsViewModel             == null) throw new ArgumentNullException(nameof(doorsViewModel));
          if (wasteCuringVm              == null) throw new ArgumentNullException(nameof(wasteCuringVm));
          if (environmentVm              == null) throw new ArgumentNullException(nameof(environmentVm));
          if (pressvacVm                 == null) throw new ArgumentNullException(nameof(pressvacVm));
          if (printblockVm               == null) throw new ArgumentNullException(nameof(printblockVm));
          if (fanVms                     == null) throw new ArgumentNullException(nameof(fanVms));
          if (materialPumpVms            == null) throw new ArgumentNullException(nameof(materialPumpVms));

          // The subscription happens before the children are assigned. This is harmless because
          // the handler touches only the null-guarded commands and CanRunService.
          _stateReporterAdapter.PropertyChanged += OnStateReporterPropertyChanged;

          _axes = axes;
          RgbLedStripsViewModels = rgbLedStripViewModels;
          MainUvLampViewModel    = mainUvViewLampModel;
          SSLedViewModel         = ssLedViewModel;
          DoorsViewModel         = doorsViewModel;
          WasteCuringMonitorViewModel = wasteCuringVm;
          EnvironmentMonitorViewModel = environmentVm;
          PressvacMonitorViewModel    = pressvacVm;
          PrintBlockServiceMonitorViewModel = printblockVm;
          FanMonitorViewModels        = fanVms;
          MaterialPumpMonitorViewModels = materialPumpVms;

          // The worker is reused for each begin/end cycle while it is idle. It supports
          // cancellation so that EndService and Dispose can stop the loop.
          _pollThread = new BackgroundWorker
          {
            WorkerSupportsCancellation = true
          };
          _pollThread.DoWork += PollThread;
        }
        //---------------------------------------------
        public bool RunningService
        {
          get
          {
            return (_runningService);
          }
          private set
          {
            // The equality guard keeps a repeated Begin or End from raising a redundant
            // notification.
            if (value == _runningService) return;
            _runningService = value;
            NotifyPropertyChanged("", "RunningService");
          }
        }
        //---------------------------------------------
        public bool CanRunService
        {
          // Service can run only while the application state is Initialized or Idle. Every other
          // state yields false.
          get => ((_stateReporterAdapter.State == ApplicationState.Initialized) || (_stateReporterAdapter.State == ApplicationState.Idle));
        }
        //---------------------------------------------
        public ICommand BeginServiceCommand
        {
          get => _beginServiceCommand ?? (_beginServiceCommand = new DelegateCommand(BeginService, CanBeginService));
        }
        //---------------------------------------------
        public ICommand EndServiceCommand
        {
          get => _endServiceCommand ?? (_endServiceCommand = new DelegateCommand(EndService, CanEndService));
        }
        //---------------------------------------------
        public ILinearAxisViewModel RAxis
        {
          // A cast with as returns null if the R axis is not linear, and the later Update call on
          // it would then throw NullReferenceException.
          get => _axes.First(a => a.Axis == Axis.R) as ILinearAxisViewModel;
        }
        //---------------------------------------------
        public ILinearAxisViewModel ZAxis
        {
          get => _axes.First(a => a.Axis == Axis.Z) as ILinearAxisViewModel;
        }
        //---------------------------------------------
        public ILinearAxisViewModel UvAxis
        {
          get => _axes.First(a => a.Axis == Axis.Uv) as ILinearAxisViewModel;
        }
        //---------------------------------------------
        public ILinearAxisViewModel ServiceStationAxis
        {
          get => _axes.First(a => a.Axis == Axis.ServiceStation) as ILinearAxisViewModel;
        }
        //---------------------------------------------
        public IRotationalAxisViewModel ThetaAxis
        {
          get => _axes.First(a => a.Axis == Axis.Tilt) as IRotationalAxisViewModel;
        }
        //---------------------------------------------
        public IRotationalAxisViewModel RollerAxis
        {
          get => _axes.First(a => a.Axis == Axis.Rotation) as IRotationalAxisViewModel;
        }
        //---------------------------------------------
        public IList<IRgbLedStripViewModel> RgbLedStripsViewModels { get; }
        public IMainUvLampViewModel         MainUvLampViewModel { get; }
        public ISSLedViewModel              SSLedViewModel { get; }
        public IDoorsViewModel              DoorsViewModel { get; }
        public IWasteCuringMonitorViewModel WasteCuringMonitorViewModel { get; }
        public IEnvironmentMonitorViewModel EnvironmentMonitorViewModel { get; }
        public IPressvacMonitorViewModel    PressvacMonitorViewModel { get; }
        public IPrintBlockServiceMonitorViewModel    PrintBlockServiceMonitorViewModel { get; }
        public IList<IFanMonitorViewModel>  FanMonitorViewModels { get; }
        public IList<IMaterialPumpMonitorViewModel>  MaterialPumpMonitorViewModels { get; }
        //---------------------------------------------
        private void PollThread(object sender, DoWorkEventArgs e)
        {
          // The loop needs the worker itself to read CancellationPending, so any other sender is
          // refused.
          if (!(sender is BackgroundWorker worker))
            throw new InvalidOperationException("Sender is not BackgroundWorker");

          // Cancellation is checked only between cycles. After CancelAsync, one poll that is
          // already running and up to 500 ms of sleep may still pass before the loop exits.
          while (!worker.CancellationPending)
          {
            if (worker.CancellationPending)
            {
              e.Cancel = true;
              return;
            }
            Poll();
            // The 500 ms pause plus the duration of the call gives a little under two snapshots
            // per second.
            Thread.Sleep(500);
          }
        }
        //---------------------------------------------
        private void Poll()
        {
          // If this call or any Update throws, the loop ends. BackgroundWorker keeps the exception
          // in its completion result, and no completion handler is attached in this class.
          _serviceControlData = _commandHandlerAdapter.GetServiceControlData();

          RAxis.Update(_serviceControlData.RAxis);
          ZAxis.Update(_serviceControlData.ZAxis);
          UvAxis.Update(_serviceControlData.UvAxis);
          ServiceStationAxis.Update(_serviceControlData.ServiceStationAxis);
          ThetaAxis.Update(_serviceControlData.ThetaAxis);
          RollerAxis.Update(_serviceControlData.RollerAxis);

          MainUvLampViewModel.Update(_serviceControlData.MainUv);
          SSLedViewModel.Update(null);
          WasteCuringMonitorViewModel.Update(_serviceControlData.WasteCuring, _serviceControlData.WetWastePumps);
          EnvironmentMonitorViewModel.Update(_serviceControlData.Environment);
          PressvacMonitorViewModel.Update(_serviceControlData.PressVac);
          PrintBlockServiceMonitorViewModel.Update(_serviceControlData.PrintBlock);
          DoorsViewModel.Update(_serviceControlData.Doors);

          foreach (var fan in FanMonitorViewModels)
          {
            // A fan is matched by using its Id as an index into Fans. For example, with 3 entries
            // a fan with Id 3 is skipped and keeps its previous values.
            if (fan.Id < _serviceControlData.Fans.Count)
              fan.Update(_serviceControlData.Fans[fan.Id]);
          }

          foreach (var materialPump in MaterialPumpMonitorViewModels)
          {
            // A pump is matched by Cartridge, and the first matching status wins. A pump with no
            // matching status keeps its previous data.
            var materialPumpData = _serviceControlData.MaterialsPumpsStatuses.FirstOrDefault(materialPumpStatus => materialPumpStatus.Cartridge == materialPump.Cartridge);
            if (materialPumpData != null)
              materialPump.Update(materialPumpData);
          }
        }
        //---------------------------------------------
        private bool CanBeginService(object sender)
        {
          // Availability is delegated to the command handler, and the command parameter is
          // ignored.
          return(_commandHandlerAdapter.CanExecute(CommandType.BeginService));
        }
        //---------------------------------------------
        private void BeginService()
        {
          // The adapter is called first. If it throws, RunningService stays false and no polling
          // starts.
          _commandHandlerAdapter.BeginService();
          RunningService = true;

          // RunWorkerAsync throws if the worker is still busy, for example when service is begun
          // again before the previous loop has seen the cancellation, so a fresh worker is used then.
          if (_pollThread.IsBusy)
          {
            // The old worker is left running until it sees its own cancellation request, and the
            // new worker polls independently.
            _pollThread = new BackgroundWorker
            {
              WorkerSupportsCancellation = true
            };
            _pollThread.DoWork += PollThread;
          }
          _pollThread.RunWorkerAsync();
        }
        //---------------------------------------------
        private bool CanEndService(object sender)
        {
          return (_commandHandlerAdapter.CanExecute(CommandType.EndService));
        }
        //---------------------------------------------
        private void EndService()
        {
          // The command handler is told first, and then RunningService is cleared. CancelAsync
          // only requests a stop, so a poll that is already running still finishes.
          _commandHandlerAdapter.EndService();
          RunningService = false;

          _pollThread.CancelAsync();
        }
        //---------------------------------------------
        private void OnStateReporterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
          // Other property changes are ignored. Only State affects CanRunService and the commands'
          // availability.
          if (e.PropertyName == nameof(IStateMachineAdapter.State))
          {
            NotifyPropertyChanged(nameof(CanRunService));

            // Both commands are re-queried through RunOnDispatcher at normal priority, so that
            // bound buttons refresh their enabled state.
            RunOnDispatcher(
              () =>
              {
                _beginServiceCommand?.RaiseCanExecuteChanged();
                _endServiceCommand?.RaiseCanExecuteChanged();
              }, DispatcherPriority.Normal);
          }
        }
        //---------------------------------------------
        protected override void Dispose(bool disposing)
        {
          // The worker is asked to stop without waiting, so one more poll may run after disposal.
          // Unsubscribing keeps the adapter from calling into this object after disposal.
          if (disposing)
          {
            // Dispose managed resources
            if (_pollThread != null)
            {
              _pollThread.CancelAsync();
              _pollThread = null;
            }

            if (_stateReporterAdapter != null)
            {
              _stateReporterAdapter.PropertyChanged -= OnStateReporterPropertyChanged;
              _stateReporterAdapter = null;
            }
          }

          base.Dispose(disposing);
        }
        //---------------------------------------------
    }
}
