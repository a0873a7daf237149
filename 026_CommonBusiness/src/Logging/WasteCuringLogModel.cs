/*
 * Logs a CSV column header once, through this class's NLog logger, when an instance is
 * constructed. It then starts the injected timer, whose Elapsed handler reads the waste-curing
 * manager's last cure time. It holds the waste-curing manager, maintenance info and report state
 * it is given. Dispose detaches, stops and disposes the timer.
 */
using Common.Business.Interfaces.Logging;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware.Interfaces.Printer;
using NLog;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Timers;

namespace Common.Business.Logging
{
    public class WasteCuringLogModel : DisposableModelBase, IWasteCuringLogModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IWasteCuringManager _wasteCuringManager;
        private readonly IMaintenance _maintenanceInfo;
        private readonly IReportState _applicationState;
        private ITimer _logTimer;

        public WasteCuringLogModel(IWasteCuringManager wasteCuringManager, IMaintenance maintenanceInfo, IReportState applicationState, ITimer logTimer)
        {
            if (wasteCuringManager == null) throw new ArgumentNullException(nameof(wasteCuringManager));
            if (maintenanceInfo == null) throw new ArgumentNullException(nameof(maintenanceInfo));
            if (applicationState == null) throw new ArgumentNullException(nameof(applicationState));
            if (logTimer == null) throw new ArgumentNullException(nameof(logTimer));
            // A zero or negative interval is rejected before anything is logged or subscribed.
            if (logTimer.Interval <= 0) throw new ArgumentOutOfRangeException(nameof(logTimer));

            this._wasteCuringManager = wasteCuringManager;
            this._maintenanceInfo = maintenanceInfo;
            this._applicationState = applicationState;
            this._logTimer = logTimer;

            // The header is logged before the timer is subscribed and started, so it comes before
            // any timer tick.
            LogHeader();

            this._logTimer.Elapsed += OnLogTimerElapsed;
            this._logTimer.Start();
        }

        private static void LogHeader()
        {
            // Fifteen comma-separated column names on a single Info line.
            Logger.Log(LogLevel.Info,
                "Time,WC-Present,WC-LevelRaw,WC-ReferenceLower,WC-ReferenceUpper,LED-Side,LED-Top,Running,DU-Accumulated,DU-Pipeline,DU-SSHigh,DU-SSLow,DU-Roller,SecondsSinceLastCure,AppState");
        }

        private void OnLogTimerElapsed(object sender, ElapsedEventArgs e)
        {
            DateTime now = DateTime.Now;

            int secondsSinceLastCure = this._wasteCuringManager.LastCureTime != null ? (int)(now - this._wasteCuringManager.LastCureTime.Value).TotalSeconds : -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._logTimer != null)
                {
                    // The handler is detached before Stop and Dispose, and clearing the field
                    // makes a second Dispose skip this block.
                    this._logTimer.Elapsed -= OnLogTimerElapsed;
                    this._logTimer.Stop();
                    this._logTimer.Dispose();
                    this._logTimer = null;
                }
            }
        }
    }
}
