/*
 * Holds the list of active alerts built from the printer's error table, and tells the indication
 * manager, the subscribers and two events whenever that list changes. A timer created on the first
 * published alert drops firmware warnings that are older than a fixed age. Clears are filtered by
 * the ClearSource flags on each alert, and MaskAlert changes those flags. Codes that have alert
 * actions loaded from the parameter manager are left out of ClearAllAlerts for warnings. Removals
 * collect their candidates while holding the list lock, then remove, reset the printer errors,
 * update the indicator, send a fresh snapshot to subscribers and raise ClearAlertsDone on a task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Managers
{
    public class AlertManager : ManagerBase, IAlertManager, IClearAlert
    {
        public event Action NewAlertTriggered;
        public event Action ClearAlertsDone;

        private readonly IList<IAlertSubscriber> _subscribers;
        private readonly IParameterManager _parameterManager;
        /// <summary>
        /// Enumeration of this list is done while holding its Lock object; Add, Remove and
        /// RemoveMany are called without that outer lock.
        /// </summary>
        private readonly ConcurrentList<Alert> _currentAlertList;
        private readonly IPrinter _printer;
        private bool _firstAlert;
        private ITimer _fwWarningsTimer;
        /// <summary>
        /// Used both as the timer interval and as the age a firmware warning must exceed before the
        /// timer handler drops it.
        /// </summary>
        private const double FwWarningExpirationTimeInMs = 5000;
        private IAlertIndicationManager _indicator;
        /// <summary>
        /// Only the keys are read, in ClearAllAlerts; the descriptions are stored but not used in
        /// this class.
        /// </summary>
        private readonly Dictionary<long, string> _alertActionsDict = new Dictionary<long, string>();
        private IErrorManager _errorManager;

        public Common.Services.Interfaces.IAlert[] CurrentAlerts
        {
            // Copies the list into a new array under the lock, so subscribers get a snapshot that
            // later list changes do not alter.
            get { lock(_currentAlertList.Lock) { return _currentAlertList.ToArray<Common.Services.Interfaces.IAlert>(); } }
        }

        public AlertManager(IPrinter printer, IList<IAlertSubscriber> subscribers,
                IParameterManager parameterManager, IErrorHandler errorHandler, IAlertIndicationManager indicator)
            : base(errorHandler)
        {
            if (printer == null) throw new ArgumentNullException("printer");
            if (subscribers == null) throw new ArgumentNullException("subscribers");
            if (parameterManager == null) throw new ArgumentNullException("parameterManager");
            if (indicator == null) throw new ArgumentNullException("indicator");

            _printer = printer;
            _subscribers = subscribers;
            _parameterManager = parameterManager;
            _currentAlertList = new ConcurrentList<Alert>();
            _firstAlert = true;
            _indicator = indicator;

            // Each subscriber gets a back-reference before the alert actions are loaded.
            foreach (var sub in _subscribers) sub.Alerts = this;
            RetrieveAlertActions();
        }

        public void AddSubscriber(IAlertSubscriber subscriber)
        {
            _subscribers.Add(subscriber);
            _subscribers[_subscribers.Count - 1].Alerts = this;
        }

        private void RetrieveAlertActions()
        {
            Logger.Log(LogLevel.Info, "Retrieve alert actions from DB.");

            var alertActionList = _parameterManager.GetAlertActions().ToList();

            foreach(var alertAction in alertActionList)
                _alertActionsDict.Add(alertAction.Code, alertAction.AlertDescription);
        }

        public void PublishAlert(uint code)
        {
            // The warning-expiry timer is created lazily, only on the first call.
            if (_firstAlert)
            {
                _firstAlert = false;
                _fwWarningsTimer = new SaferTimer(false)
                {
                    Interval = FwWarningExpirationTimeInMs
                };
                _fwWarningsTimer.Elapsed += OnFwWarningsTimerElapsed;
                _fwWarningsTimer.Start();
            }


            // Codes missing from the printer's error table are logged and dropped without touching
            // the list or the indicator.
            Alert alert = _printer.ErrorTable.ContainsKey(code) ? new Alert(_printer.ErrorTable[code]) : null;
            if (alert == null)
            {
                Logger.Log(LogLevel.Warning, $"No error found with code {code}");
                return;
            }

            alert.DateAndTime = DateTime.Now;

            // An alert that Equals one already listed is ignored, so no duplicate notifications
            // are sent.
            if (_currentAlertList.Exists(al => al.Equals(alert)))
                return;

            // The client-preempt fatal code is logged but never listed, raised or published.
            if (!code.Equals(_printer.ClientPreemptFatalErrorCode))
            {
                Logger.Log(LogLevel.Trace, $"Adding alert {alert.Err} DateTime: {alert.DateAndTime.ToString("dd-MMM-yyyy HH:mm:ss.fff")} ErrorPopupable: {alert.ErrorPopupable}");
                _currentAlertList.Add(alert);

                // The order is list add, indicator raise, event, then a snapshot for each
                // subscriber, so subscribers see the new alert.
                _indicator.Raise(alert.Code);

                NewAlertTriggered.RaiseEvent();

                foreach (IAlertSubscriber sub in _subscribers) sub.UpdateAlerts(CurrentAlerts);
            }
            else
            {
                Logger.Log(LogLevel.Trace, $"Not adding alert {alert.Err} it is filtered out. DateTime: {alert.DateAndTime.ToString("dd-MMM-yyyy HH:mm:ss.fff")}");
            }
        }

        /// <summary>
        /// Gathers qualifying alerts under the lock, then removes them and notifies outside it.
        /// </summary>
        private void OnFwWarningsTimerElapsed(object sender, ElapsedEventArgs e)
        {
            List<Alert> removedAlerts = new List<Alert>();
            DateTime now = DateTime.Now;

            lock (_currentAlertList.Lock)
            {
                foreach (var alert in _currentAlertList)
                {
                    // Only firmware warnings whose ClearableBy includes the Alerts source expire
                    // here.
                    if (ErrorEvaluator.IsWarning(alert.Code) &&
                        ErrorEvaluator.IsFirmwareError(alert.Code) &&
                        alert.ClearableBy.HasFlag(Alert.ClearSource.Alerts))
                    {
                        // For example, an alert stamped 10:00:00.000 and checked at 10:00:04 is 4
                        // s old and kept; checked at 10:00:06 it is 6 s old and removed.
                        if (now - alert.DateAndTime > TimeSpan.FromMilliseconds(FwWarningExpirationTimeInMs))
                        {
                            removedAlerts.Add(alert);
                            Logger.Log(LogLevel.Trace, $"Removed FW warning alert {alert.Err}. DateTime: {alert.DateAndTime.ToString("dd-MMM-yyyy HH:mm:ss.fff")}");
                        }
                    }
                }
            }

            if (removedAlerts.Any())
            {
                _currentAlertList.RemoveMany(removedAlerts.ToArray());

                // Reset FW warnings
                foreach (var alert in removedAlerts)
                {
                    _printer.ResetError(alert.Code);
                }

                // One batched indicator call, so its callback fires once for all expired codes.
                _indicator.Clear(removedAlerts.Select(alert => alert.Code));

                // Publish CurrentAlerts to subscribers
                foreach (IAlertSubscriber sub in _subscribers) sub.UpdateAlerts(CurrentAlerts);

                // Raised on a thread-pool task so handlers do not run on this thread and the
                // method does not wait for them.
                Task.Run(() => ClearAlertsDone.RaiseEvent());
            }
        }

        public void PublishAlert(Error alert)
        {
            // Only the code is used; a fresh Alert is built from the printer's error table.
            PublishAlert(alert.Code);
        }

        /// <summary>
        /// Mask the alert from the source.
        /// unmask makes the alert clearable by an alerts clear.
        /// mask makes the alert non-clearable by the source.
        /// </summary>
        public bool MaskAlert(uint code, bool isMasked, Alert.ClearSource maskedSource)
        {
            // Returns false if the code is unknown to the printer or if no current alert matches
            // it.
            var alert = _printer.ErrorTable.ContainsKey(code) ? _printer.ErrorTable[code] : null;
            if (alert == null)
            {
                Logger.Log(LogLevel.Warning, $"No error found with code {code}");
                return false;
            }

            Alert nAlert = null;
            lock (_currentAlertList.Lock)
            {
                foreach (var currentAlert in _currentAlertList)
                {
                    // Matching uses Alert's own Equals against the code; only the first match is
                    // changed.
                    if (currentAlert.Equals(code))
                    {
                        nAlert = currentAlert;
                        break;
                    }
                }
            }
            if (nAlert == null)
                return false;

            if (isMasked)
            {
                // The result is (ClearableBy & ~maskedSource) | (AllClear & ~maskedSource): the
                // masked bits are removed, every other AllClear bit is added, and bits outside
                // AllClear are kept unless they are masked.
                nAlert.ClearableBy &= ~maskedSource;
                nAlert.ClearableBy |= (Alert.ClearSource.AllClear & ~maskedSource);
            }
            else
            {
                // Unmasking adds only AlertsClear, whatever source was masked before.
                nAlert.ClearableBy |= Alert.ClearSource.AlertsClear; // To unmask we clear a masking applied
            }
            Logger.Log(LogLevel.Info, $"Set mask of error code {code}; ClearableBy = [{nAlert.ClearableBy.ToString()}]");
            return true;
        }

        public void ClearAlert(uint code, bool forceClear = false, Alert.ClearSource src = Alert.ClearSource.AlertsClear)
        {
            // An unknown code is logged and ignored.
            var alert = _printer.ErrorTable.ContainsKey(code) ? _printer.ErrorTable[code] : null;
            if (alert == null)
            {
                Logger.Log(LogLevel.Warning, $"No error found with code {code}");
                return;
            }

            var alertsToClear = new List<Alert>();
            lock (_currentAlertList.Lock)
            {
                foreach (var currentAlert in _currentAlertList)
                {
                    if (currentAlert.Equals(code))
                        alertsToClear.Add(currentAlert);
                }
            }
            if (alertsToClear.Count() == 0)
            {
                return;
            }

            int nAlertsCleared = 0;
            foreach (var al in alertsToClear)
            {
                // HasFlag needs every bit of src, so a composite src only clears alerts that allow
                // all of those bits; forceClear bypasses the check.
                if (al.ClearableBy.HasFlag(src) == false && forceClear == false) // Ignore if the source of the clear is not an optional clear source of the alert
                    continue;

                ++nAlertsCleared;
                Logger.Log(LogLevel.Info, $"{src} clearing alert {alert}");
                _currentAlertList.Remove(al);
                Logger.Log(LogLevel.Info, $"{src} cleared alert {alert}");
            }

            // If every match was rejected by its flags, the indicator, the printer and the
            // subscribers are left untouched.
            if(nAlertsCleared <= 0)
            {
                return;
            }    

            // The indicator is cleared only when at least one alert was actually removed.
            _indicator.Clear(code);

            // Only firmware warnings are reset on the printer.
            if (ErrorEvaluator.IsWarning(code) && ErrorEvaluator.IsFirmwareError(code))
                _printer.ResetError(code);

            foreach (var sub in _subscribers) sub.UpdateAlerts(CurrentAlerts);
            Task.Run(() => ClearAlertsDone.RaiseEvent());
        }

        /// <summary>
        /// Clears two groups in one pass, chosen by src and by each alert's flags.
        /// </summary>
        public void ClearAllAlerts(Alert.ClearSource src = Alert.ClearSource.AllAlertsClear)
        {
            Logger.Log(LogLevel.Info, "Clearing all Warning alerts");
            var alertsToClear = new List<Alert>();
            lock (_currentAlertList.Lock)
            {
                foreach( var alert in _currentAlertList)
                {
                    // Warnings qualify if they have no alert action, and both their flags and src
                    // include AllAlertsClear; other alerts qualify if both include EventClear.
                    // With the default src, non-warnings are picked only when AllAlertsClear's
                    // value contains the EventClear bits.
                    if ((ErrorEvaluator.IsWarning(alert.Code) && !_alertActionsDict.ContainsKey(alert.Code) &&
                        alert.ClearableBy.HasFlag(Alert.ClearSource.AllAlertsClear) && src.HasFlag(Alert.ClearSource.AllAlertsClear)) ||
                        (!ErrorEvaluator.IsWarning(alert.Code) && alert.ClearableBy.HasFlag(Alert.ClearSource.EventClear) && src.HasFlag(Alert.ClearSource.EventClear)))
                    {
                        alertsToClear.Add(alert);
                    }
                }
            }

            if(alertsToClear.Any())
            {
                Logger.Log(LogLevel.Info, $"{src} clearing {alertsToClear.Count} alerts");
                _currentAlertList.RemoveMany(alertsToClear.ToArray());

                // Reset warnings
                foreach( var alert in alertsToClear)
                {
                    // Printer resets are limited to firmware warnings, as in ClearAlert.
                    if (ErrorEvaluator.IsWarning(alert.Code) && ErrorEvaluator.IsFirmwareError(alert.Code))
                        _printer.ResetError(alert.Code);
                }

                // Batched, so the indicator callback fires once.
                _indicator.Clear(alertsToClear.Select(alert => alert.Code));


                foreach (var sub in _subscribers) sub.UpdateAlerts(CurrentAlerts);
                Task.Run(() => ClearAlertsDone.RaiseEvent());
            }
        }

        public bool SetAlertPopupable(uint code, bool isPopupable)
        {
            Alert alertObj = null;
            lock (_currentAlertList.Lock)
            {
                // Takes the first alert with that code; the flag is set after the lock is
                // released.
                alertObj = _currentAlertList.FirstOrDefault(error => error.Code == code);
            }

            if (alertObj == null)
            {
                Logger.Log(LogLevel.Warning, $"No alert found with code {code}.");
                return false;
            }

            // Subscribers and events are not notified of this change.
            alertObj.ErrorPopupable = isPopupable;
            Logger.Log(LogLevel.Info, $"Set Alert = {alertObj.Code}, ErrorPopupable = {alertObj.ErrorPopupable}, Description = {alertObj.Description}");
            return true;
        }

        /// <summary>
        /// The timer exists only if an alert was published; it is stopped and unhooked before being
        /// disposed, so no tick runs the handler afterward.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_fwWarningsTimer != null)
            {
                _fwWarningsTimer.Stop();
                _fwWarningsTimer.Elapsed -= OnFwWarningsTimerElapsed;
                _fwWarningsTimer.Dispose();
                _fwWarningsTimer = null;
            }

            base.Dispose(disposing);
        }

        public void setErrorManager(IErrorManager errorManager)
        {
            _errorManager = errorManager;
        }

        public IErrorManager getErrorManager()
        {
            return _errorManager;
        }
    }
}
