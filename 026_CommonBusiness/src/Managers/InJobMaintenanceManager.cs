using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Common.Business.Interfaces;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;

using Common.Services;
using Common.Services.AlertsHandler;
using Common.Services.Errors;

using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Managers
{
  /// <summary>
  /// Concrete InJobMaintenanceManager
  /// </summary>
  public class InJobMaintenanceManager : ManagerBase, IInJobMaintenanceManager
  {
    /// <summary>
    /// IMaintenanceManager member
    /// </summary>
    private readonly IMaintenanceManager _maintenanceManager;

    /// <summary>
    /// List of Sequences members
    /// </summary>
    private readonly IList<Tuple<IInJobMaintenanceSequence, DateTime>> _inJobMaintenanceList;

    /// <summary>
    /// InJobMaintenanceTimer member
    /// </summary>
    private readonly ITimer _inJobMaintenanceTimer;

    /// <summary>
    /// Lock member
    /// </summary>
    private readonly object _lock;

    /// <summary>
    /// is IInJobMaintenanceManager Initialized member.
    /// </summary>
    private bool _initialized;

    /// <summary>
    /// Current Operation Sequence member
    /// </summary>
    private Tuple<IInJobMaintenanceSequence, DateTime> _currentOperationSequence;

    /// <summary>
    /// Gets or sets the State machine of the software.
    /// </summary>
    public IStateMachine StateMachine { get; set; }

    private const string None = "None";

    /// <summary>
    /// Gets or sets a value indicating whether the injobmaintenance timer is cancelled during printing.
    /// </summary>
    public bool IsTimerCancelledInPrinting { get; set; }

    /// <summary>
    /// Gets the current in-job maintenance sequence name.
    /// </summary>
    public string InJobName { get; private set; }

    /// <summary>
    /// Gets the InJobMaintenanceTimerExpired.
    /// </summary>
    public ManualResetEvent InJobMaintenanceTimerExpired { get; }

    /// <summary>
    /// Gets or sets the state of the in-job maintenance sequence—whether running or not.
    /// </summary>
    public ManualResetEvent InJobMaintenanceSequenceIsRunning { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the next in-job maintenance is in pedestal adjust.
    /// </summary>
    public bool IsNearInJobMaintenanceAfterPedestal { get; set; }

    /// <summary>
    /// the time of timer stops member
    /// </summary>
    private DateTime _timerStopTime;

    /// <summary>
    /// the scheduled time for injobmaintenance member
    /// </summary>
    private DateTime _scheduledTime;

    /// <summary>
    /// Awake the timer after delayed seconds.
    /// </summary>
    private const double Delay = 5;

    private readonly ITelnedexSolvatoFsm _systemDirector;

    /// <summary>
    /// Gets a value indicating whether the in-job maintenance manager has any jobs that need to run
    /// </summary>
    public bool IsInJobMaintenanceNeeded =>
        InJobMaintenanceTimerExpired.WaitOne(0) && !InJobMaintenanceSequenceIsRunning.WaitOne(0);

    /// <summary>
    /// Instantiates an <see cref="InJobMaintenanceManager"/> object.
    /// </summary>
    /// <param name="maintenanceManager">The maintenance manager.</param>
    /// <param name="timer">Timer object.</param>
    /// <param name="systemDirector">Software director to monitor the state of application.</param>
    /// <param name="errorHandler">Error handler to throw errors.</param>
    public InJobMaintenanceManager(IMaintenanceManager maintenanceManager, ITimer timer, ITelnedexSolvatoFsm systemDirector, IErrorHandler errorHandler)
        : base(errorHandler)
    {
      if (maintenanceManager == null)
        throw new ArgumentNullException("maintenanceManager");

      _maintenanceManager = maintenanceManager;
      _inJobMaintenanceList = new List<Tuple<IInJobMaintenanceSequence, DateTime>>();
      _inJobMaintenanceTimer = timer;
      // The timer only polls every 500 ms; the due time itself comes from each sequence's
      // scheduled DateTime.
      _inJobMaintenanceTimer.Elapsed += OnInJobMaintenanceTimer;
      _inJobMaintenanceTimer.Interval = 500;

      _lock = new object();
      InJobName = None;
      _systemDirector = systemDirector;


      InJobMaintenanceTimerExpired = new ManualResetEvent(false);
      InJobMaintenanceSequenceIsRunning = new ManualResetEvent(false);
      IsNearInJobMaintenanceAfterPedestal = false;
    }

    /// <summary>
    /// Occurs when injobmaintenance is requested
    /// </summary>
    public event EventHandler InJobMaintenanceRequest;
    private IErrorManager _errorManager;

    /// <summary>
    /// Launches Maintenance before printing starts for the first time after the build platform pedestal has been adjusted.
    /// </summary>
    /// <param name="sequenceName">Name of maintenance operation sequence.</param>
    public void LaunchInJobMaintenanceAfterPedestal(string sequenceName)
    {
      // The expired flag is set before the request is raised, so handlers see
      // IsInJobMaintenanceNeeded as true.
      InJobMaintenanceTimerExpired.Set();
      // Ignore the timer and run In-job maintenance after pedestal
      InJobName = sequenceName;
      // This raises the request even if the timer is stopped, the print state is different, or the
      // sequence is not due yet.
      InJobMaintenanceRequest.RaiseEvent(null);
      IsNearInJobMaintenanceAfterPedestal = false;
      Logger.Log(LogLevel.Info, $"In Job Maintenance After Pedestal Completed: Launch InJobMaintenance InJobName={InJobName}");
    }

    /// <summary>
    /// Gets or sets the error manager reference.
    /// </summary>
    public IErrorManager ErrorManagerReference
    {
      get
      {
        return _errorManager;
      }

      set
      {
        if (value == _errorManager)
        {
          return;
        }

        _errorManager = value;
      }
    }

    /// <summary>
    /// Raises error when timed out
    /// </summary>
    public void RaiseTimeoutError()
    {
      this.RaiseErrorEvent(CycloneErrorsAlerts.InJobMaintenanceStartSequenceTimeout.Code);
    }

    /// <summary>
    /// Initializes the In-job Maintenance manager.
    /// </summary>
    public void SetupInJobMaintenance()
    {
      Logger.Log(LogLevel.Info, $"Entered SetupInJobMaintenance with parameters: _initialized = {_initialized}, " +
        $"_maintenanceManager.InMaintenance = {_maintenanceManager.InMaintenance}, _maintenanceManager.DoNotResume = {_maintenanceManager.DoNotResume}, " +
        $"InJobMaintenanceTimerExpired = {InJobMaintenanceTimerExpired.WaitOne(0)}, InJobMaintenanceSequenceIsRunning = {InJobMaintenanceSequenceIsRunning.WaitOne(0)}");

      // check injobmaintenance is not initialized!
      if (_initialized)
      {
        Logger.Log(LogLevel.Info, "InJobMaintenance already initialized!");
        return;
      }

      if (_inJobMaintenanceList == null)
      {
        Logger.Log(LogLevel.Info, "_inJobMaintenanceList is null!");
        return;
      }

      // The schedule is rebuilt from scratch each time, so every kept sequence is due one full
      // Interval from now.
      _inJobMaintenanceList.Clear();
      lock (_lock)
      {
        _currentOperationSequence = null;
      }

      InJobName = None;
      IsNearInJobMaintenanceAfterPedestal = false;

      foreach (var item in _maintenanceManager.InJobMaintenanceList)
      {
        // skip if the name is not unique, and not active
        if (string.IsNullOrEmpty(item?.UniqueName) || string.IsNullOrWhiteSpace(item.UniqueName) || item.UniqueName == None || !item.Active)
        {
          continue;
        }

        _inJobMaintenanceList.Add(
              new Tuple<IInJobMaintenanceSequence, DateTime>(item, DateTime.Now + item.Interval));
      }

      Logger.Log(LogLevel.Info, $"_inJobMaintenanceList count = {_inJobMaintenanceList.Count}");

      // With no eligible sequences the timer is never started, but the manager is still marked
      // initialized.
      if (_inJobMaintenanceList.Any())
      {
        Logger.Log(LogLevel.Info, $"InJobMaintenance timer started. IsTimerEndedBeforeJobEnd = {IsTimerCancelledInPrinting}");
        _inJobMaintenanceTimer.Start();
        Logger.Log(LogLevel.Info, "InJobMaintenance timer started.");

        lock (_lock)
        {
          // After a cancel during printing, the earliest sequence gets the time that was still
          // left when the timer stopped. For example, scheduled 10:30 and stopped at 10:20 gives
          // 10 minutes; a stop after the scheduled time gives zero.
          if (IsTimerCancelledInPrinting)
          {
            var timeSpan = TimeSpan.Zero;
            if (_scheduledTime >= _timerStopTime)
            {
              timeSpan = _scheduledTime - _timerStopTime;
            }

            RestartFromErrorRecovery(timeSpan);
          }

          // The next sequence is chosen after any error recovery change, so the adjusted due time
          // is taken into account.
          NextInJobMaintenance();
        }
      }

      _initialized = true;

      if (IsTimerCancelledInPrinting)
      {
        IsTimerCancelledInPrinting = false;
      }
    }

    /// <summary>
    /// Resets the In-job Maintenance manager to reload the next In-job maintenance sequence on the queue!.
    /// </summary>
    public void Reset()
    {
      Logger.Log(LogLevel.Info, $"Entered Reset with parameters: _initialized = {_initialized}, " +
        $"_maintenanceManager.InMaintenance = {_maintenanceManager.InMaintenance}, _maintenanceManager.DoNotResume = {_maintenanceManager.DoNotResume}, " +
        $"InJobMaintenanceTimerExpired = {InJobMaintenanceTimerExpired.WaitOne(0)}, InJobMaintenanceSequenceIsRunning = {InJobMaintenanceSequenceIsRunning.WaitOne(0)}");

      lock (_lock)
      {
        IsNearInJobMaintenanceAfterPedestal = false;
        // check if the maintenance sequence is in the list.
        var index = _inJobMaintenanceList.IndexOf(_currentOperationSequence);
        // If nothing is current, or the entry was replaced, the reset does nothing and both event
        // flags stay as they are.
        if (index == -1)
        {
          return;
        }

        _inJobMaintenanceList.RemoveAt(index);
        // The sequence that just ran is put back at the same position, now due one Interval from
        // now.
        _inJobMaintenanceList.Insert(index, new Tuple<IInJobMaintenanceSequence, DateTime>(_currentOperationSequence.Item1, DateTime.Now + _currentOperationSequence.Item1.Interval));

        _currentOperationSequence = null;

        InJobName = None;
        NextInJobMaintenance();
        // The flags are cleared only after the next sequence is chosen, so the timer cannot fire
        // again on the old entry.
        InJobMaintenanceTimerExpired.Reset();
        InJobMaintenanceSequenceIsRunning.Reset();

      }
    }


    /// <summary>
    /// Restart timer with the remaining time after error recovery.
    /// </summary>
    /// <param name="remainingTime">Remaining duration before the next injobmaintenance.</param>
    private void RestartFromErrorRecovery(TimeSpan remainingTime)
    {
      Logger.Log(LogLevel.Info, $"Entered RestartFromErrorRecovery with parameters: _initialized = {_initialized}, " +
        $"_maintenanceManager.InMaintenance = {_maintenanceManager.InMaintenance}, _maintenanceManager.DoNotResume = {_maintenanceManager.DoNotResume}, " +
        $"InJobMaintenanceTimerExpired = {InJobMaintenanceTimerExpired.WaitOne(0)}, InJobMaintenanceSequenceIsRunning = {InJobMaintenanceSequenceIsRunning.WaitOne(0)}");

      lock (_lock)
      {
        IsNearInJobMaintenanceAfterPedestal = false;
        if (_inJobMaintenanceList.Any())
        {
          //Select the next maintenance operation sequence using the scheduled time.
          var jobList = _inJobMaintenanceList.OrderBy(i => i.Item2);
          var job = jobList.First();
          // This finds the position of the earliest entry; when due times tie, OrderBy is stable,
          // so it keeps the first one in list order.
          var index = _inJobMaintenanceList.TakeWhile(item => !Equals(item, job)).Count();

          // At least five minutes are always given after recovery, so maintenance never fires
          // right after a resume. For example, 2 minutes left becomes 5 minutes.
          if (remainingTime < TimeSpan.FromMinutes(5))
            remainingTime = TimeSpan.FromMinutes(5);

          _inJobMaintenanceList.RemoveAt(index);
          _inJobMaintenanceList.Insert(index, new Tuple<IInJobMaintenanceSequence, DateTime>(job.Item1, DateTime.Now + remainingTime));

          _currentOperationSequence = null;

          InJobName = None;

        }
      }
    }

    /// <summary>
    /// Cancel the In-job Maintenance and resume the timer!
    /// </summary>
    public void Cancel(bool resume = true, bool cancelledByUser = false)
    {
      Logger.Log(LogLevel.Info, $"Entered Cancel with parameters: _initialized = {_initialized}, " +
        $"_maintenanceManager.InMaintenance = {_maintenanceManager.InMaintenance}, _maintenanceManager.DoNotResume = {_maintenanceManager.DoNotResume}, " +
        $"InJobMaintenanceTimerExpired = {InJobMaintenanceTimerExpired.WaitOne(0)}, InJobMaintenanceSequenceIsRunning = {InJobMaintenanceSequenceIsRunning.WaitOne(0)}, resume = {resume}, cancelledByUser = {cancelledByUser}");

      // Cancel does nothing before SetupInJobMaintenance has run, so the stop time is only
      // recorded for an active schedule.
      if (!_initialized)
      {
        return;
      }

      lock (_lock)
      {
        _currentOperationSequence = null;
      }

      IsNearInJobMaintenanceAfterPedestal = false;

      // disable any other interferences
      _inJobMaintenanceTimer.Stop();
      Logger.Log(LogLevel.Info, "InJobMaintenance timer stopped.");

      // note the time that timer has been stopped
      _timerStopTime = DateTime.Now;

      // The maintenance manager is cancelled only when a sequence is really running outside
      // calibration and no other cancel reason is already recorded, so it is never cancelled
      // twice.
      if (StateMachine.State != Common.Services.ApplicationState.CycloneCalibration && _maintenanceManager.InMaintenance &&
        !_maintenanceManager.CancelledByUser && !_maintenanceManager.CancelledByRunPrintJob && !_maintenanceManager.CancelledByTimeout && !_maintenanceManager.CancelledByError)
      {
        Logger.Log(LogLevel.Info, $"Calling _maintenanceManager.Cancel; resume = {resume}; cancelledByUser = {cancelledByUser}");
        _maintenanceManager.Cancel(resume, cancelledByUser);
      }
      else
      {
        Logger.Log(LogLevel.Info, $"Current application state = {StateMachine.State}, InMaintenance = {_maintenanceManager.InMaintenance}, " +
          $"_maintenanceManager.CancelledByUser = {_maintenanceManager.CancelledByUser}, " +
          $"_maintenanceManager.CancelledByError = {_maintenanceManager.CancelledByError}, " +
          $"_maintenanceManager.CancelledByRunPrintJob = {_maintenanceManager.CancelledByRunPrintJob}, " +
          $"_maintenanceManager.CancelledByTimeout = {_maintenanceManager.CancelledByTimeout}");
      }

      InJobMaintenanceTimerExpired.Reset();
      InJobMaintenanceSequenceIsRunning.Reset();
      // Clearing this flag makes the next SetupInJobMaintenance rebuild the whole schedule.
      _initialized = false;
    }

    /// <summary>
    /// Select next InJobMaintenance w.r.t calculated scheduled time.
    /// </summary>
    private void NextInJobMaintenance()
    {
      Logger.Log(LogLevel.Info, $"Entered NextInJobMaintenance");
      if (_inJobMaintenanceList.Any())
      {
        var jobList = _inJobMaintenanceList.OrderBy(i => i.Item2);
        var job = jobList.First();

        _currentOperationSequence = job;
        _scheduledTime = job.Item2;
        Logger.Log(LogLevel.Info, $"Next InJobMaintenance scheduled for: {job.Item2}");
      }
    }

    /// <summary>
    /// Handles the timer elapsed event
    /// </summary>
    private void OnInJobMaintenanceTimer(object sender, System.Timers.ElapsedEventArgs e)
    {
      //Check is the module is in maintenance.
      if (_maintenanceManager.InMaintenance)
      {
        return;
      }

      //Check is already in jobmaintenance timer expired.
      if (InJobMaintenanceTimerExpired.WaitOne(0))
      {
        return;
      }

      //return as fast as possible if not in print state
      if (_systemDirector.CurrentState != TelnedexSolvatoStateId.Print)
      {
        return;
      }

      //Check if  IsNearInJobMaintenanceAfterPedestal
      if (IsNearInJobMaintenanceAfterPedestal)
      {
        return;
      }

      lock (_lock)
      {
        if (_currentOperationSequence != null)
        {
          //check for how much time has elapsed.
          var timeElapsed = DateTime.Now - _currentOperationSequence.Item2;
          // if the scheduled time is past
          var positiveElapsedTimespan = timeElapsed >= TimeSpan.Zero;
          // The request is raised on every tick where the sequence is due, but the expired flag
          // stops further ticks from raising it again until Reset or Cancel clears it.
          if (positiveElapsedTimespan)
          {
            InJobMaintenanceTimerExpired.Set();
            InJobName = _currentOperationSequence.Item1.UniqueName;

            Logger.Log(LogLevel.Info, "Entered OnInJobMaintenanceTimer. InJobMaintenance Sequence Name=" + InJobName + ".");
            InJobMaintenanceRequest.RaiseEvent(null);
          }
        }
      }
    }
  }
}
