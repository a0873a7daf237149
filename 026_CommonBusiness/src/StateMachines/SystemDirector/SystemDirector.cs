/*
 * Runs the system director state machine. The constructor enters SetUp on the calling thread and
 * then starts a long-running worker. The worker takes queued triggers in arrival order and passes
 * each to HandleTrigger, so state changes happen one at a time on that worker. Watch subscribes to
 * the application, maintenance and print managers and turns their property changes into trigger
 * names, which reach the queue only if they parse as TelnedexSolvatoTriggerId values. Dispose
 * closes the queue: the worker finishes the triggers already queued and stops, and later triggers
 * are dropped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Common.Business.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.StateMachines.SystemDirector;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business
{
    /// <summary>
    /// The system director: the TelnedexSolvato state machine, which handles queued triggers one at
    /// a time on its own worker, starting in SetUp.
    /// </summary>
    public class SystemDirector : ITelnedexSolvatoFsm, IDisposable
    {
        /// <summary>
        /// Built once by the factory and keyed by state id. Each transition looks the next state up
        /// here, so every id a state can answer with needs an entry.
        /// </summary>
        private readonly IDictionary<TelnedexSolvatoStateId, ITelnedexSolvatoState> _states;
        private readonly BlockingCollection<TelnedexSolvatoTriggerId> _triggers = new BlockingCollection<TelnedexSolvatoTriggerId>();
        /// <summary>
        /// Volatile because CurrentProperties reads it from any thread while the worker replaces
        /// it. Each transition sets it right after CurrentState.
        /// </summary>
        private volatile ITelnedexSolvatoState _current;
        /// <summary>
        /// Set by Watch so the maintenance handler and GetCurrentSequenceTrigger can read the
        /// manager's current values; it is null until Watch runs.
        /// </summary>
        private IMaintenanceManager _maintenanceManager;

        public SystemDirector()
        {
            _states = StateMachineFactory.CreateSystemDirectorStateList();
            CurrentState = TelnedexSolvatoStateId.SetUp;
            _current = _states[CurrentState];
            // SetUp's Entry runs before the worker exists, so no trigger is handled before the
            // first state has been entered.
            _current.Entry();
            Task.Factory.StartNew(() =>
            {
                // GetConsumingEnumerable blocks while the queue is empty and ends only after
                // CompleteAdding, once every queued trigger has been taken.
                foreach (var trigger in _triggers.GetConsumingEnumerable())
                    HandleTrigger(trigger);
            }, TaskCreationOptions.LongRunning);
        }

        public TelnedexSolvatoStateId CurrentState { get; private set; }

        public TelnedexSolvatoStateProperty CurrentProperties => _current.GetProperties();

        public void EnqueueTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // After Dispose the queue accepts nothing more, so a trigger arriving then is dropped
            // instead of added.
            if (!_triggers.IsAddingCompleted)
                _triggers.Add(newTrigger);
        }

        /// <summary>
        /// Turns the application state, the maintenance manager's InMaintenance, PrintFromMaintenance
        /// and current sequence, and the print manager status into the triggers of the same names.
        /// </summary>
        public void Watch(IApplicationManager applicationManager, IMaintenanceManager maintenanceManager, IPrintManager printManager)
        {
            // Stored before the maintenance handler is attached, so that handler never reads a
            // null manager.
            _maintenanceManager = maintenanceManager;
            applicationManager.PropertyChanged += (s, e) =>
            {
                // Other property changes are ignored. The State value is read from the manager
                // when the event fires.
                if (e.PropertyName == nameof(IApplicationManager.State))
                    EnqueueTrigger("ApplicationManagerState", applicationManager.State);
            };
            maintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
            printManager.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(IPrintManager.Status))
                    EnqueueTrigger("PrintManagerStatus", printManager.Status);
            };
        }

        public void Dispose()
        {
            _triggers.CompleteAdding();
        }

        /// <summary>
        /// Moves to the state the current one answers with; a null answer leaves the state as it is.
        /// </summary>
        internal void HandleTrigger(TelnedexSolvatoTriggerId trigger)
        {
            // The current state decides. A trigger it does not answer leaves the machine where it
            // is, and nothing is logged.
            var next = _current.AcceptTrigger(trigger);
            if (next == null)
                return;

            Logger.Log(LogLevel.Info, $"SystemDirector: {CurrentState} --{trigger}--> {next}");
            // Exit runs on the old state before CurrentState changes. Entry runs on the new state
            // only after CurrentState and _current both point to it. An answer equal to the
            // current state still runs Exit and then Entry on the same state object.
            _current.Exit();
            CurrentState = next.Value;
            _current = _states[CurrentState];
            _current.Entry();
        }

        /// <summary>
        /// Enqueues the trigger named prefix + the value's name. Every name of the value is tried,
        /// because an enum value with other names may print under any of them.
        /// </summary>
        private void EnqueueTrigger(string prefix, Enum value)
        {
            // Names are tried in GetNames order, and the first that both names this value and
            // forms a defined trigger wins. Example: a value named N with prefix
            // "PrintManagerStatus" yields PrintManagerStatusN if that trigger exists; otherwise
            // nothing is enqueued. The comparison is case-sensitive.
            var name = Enum.GetNames(value.GetType())
                .FirstOrDefault(n => Enum.Parse(value.GetType(), n).Equals(value) && Enum.IsDefined(typeof(TelnedexSolvatoTriggerId), prefix + n));
            if (name != null)
                EnqueueTrigger(prefix + name);
        }

        private void EnqueueTrigger(string triggerName)
        {
            // TryParse is case-sensitive here. A name that matches no trigger is dropped without a
            // log.
            if (Enum.TryParse(triggerName, out TelnedexSolvatoTriggerId trigger))
                EnqueueTrigger(trigger);
        }

        private void OnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IMaintenanceManager.InMaintenance):
                    // The bool prints as True or False, so this builds
                    // MaintenanceManagerPropertyInMaintenanceTrue or
                    // MaintenanceManagerPropertyInMaintenanceFalse.
                    EnqueueTrigger("MaintenanceManagerPropertyInMaintenance" + _maintenanceManager.InMaintenance);
                    break;
                case nameof(IMaintenanceManager.PrintFromMaintenance):
                    EnqueueTrigger("MaintenanceManagerPropertyPrintFromMaintenance" + _maintenanceManager.PrintFromMaintenance);
                    break;
                case nameof(IMaintenanceManager.CurrentMaintenanceSequence):
                    // This case yields a trigger value directly, so every sequence name ends up as
                    // some trigger. Any property name not listed here enqueues nothing.
                    EnqueueTrigger(GetCurrentSequenceTrigger(_maintenanceManager.CurrentMaintenanceSequence));
                    break;
            }
        }

        private TelnedexSolvatoTriggerId GetCurrentSequenceTrigger(string sequenceName)
        {
            var manager = _maintenanceManager;
            // Checked first: a null or empty name, or the manager's NoSequence name, counts as no
            // sequence before any named sequence is compared.
            if (string.IsNullOrEmpty(sequenceName) || sequenceName == manager.NoSequence)
                return TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceNone;
            // The checks run in this order and the first match wins. A sequence property that is
            // null gives a null name, which cannot equal the non-empty name checked here.
            if (sequenceName == manager.StartupSequence?.UniqueName)
                return TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePowerUp;
            if (sequenceName == manager.PrePrintSequence?.UniqueName)
                return TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePrePrint;
            if (sequenceName == manager.PostPrintSequence?.UniqueName)
                return TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePostPrint;
            if (sequenceName == manager.ReadyToPrintSequence?.UniqueName)
                return TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceReadyToPrint;
            if (sequenceName == manager.ShutdownSequence?.UniqueName)
                return TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceShutdown;
            // A null list fails the == true test and counts as no match. A name found nowhere
            // falls through to Other.
            if (manager.InJobMaintenanceList?.Any(s => s.UniqueName == sequenceName) == true)
                return TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceInJobMaintenance;
            return TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceOther;
        }
    }
}
