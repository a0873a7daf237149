using System;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Managers
{
    /// <summary>
    /// Powers the printer down, or restarts it, after committing the parameter caches when asked.
    /// </summary>
    public class SystemPowerManager : ISystemPowerManager
    {
        private readonly IPrinter _printer;
        private readonly IParameterManager _parameterManager;

        public SystemPowerManager(IPrinter printer, IParameterManager parameterManager)
        {
            _printer = printer ?? throw new ArgumentNullException(nameof(printer));
            _parameterManager = parameterManager ?? throw new ArgumentNullException(nameof(parameterManager));
        }

        public event EventHandler<PowerStateChangedEventArgs> PowerStateChanged;

        public IStateMachine StateMachine { get; set; }

        /// <summary>
        /// Returns the async id of the shutdown or restart command; a restart the printer may not
        /// do is sent as a shutdown.
        /// </summary>
        public int PowerDown(bool commitCache, bool movePhToSs, TimeSpan timeout, bool isRestart, bool isErrorPowerButtonPressed = false)
        {
            Logger.Log(LogLevel.Info, $"PowerDown; commitCache = {commitCache}; movePhToSs = {movePhToSs}; timeout = {timeout}; isRestart = {isRestart}; isErrorPowerButtonPressed = {isErrorPowerButtonPressed}");
            if (commitCache)
                _parameterManager.CommitCacheAllTables();

            PowerStateChanged?.Invoke(this, new PowerStateChangedEventArgs("OFF", isErrorPowerButtonPressed));

            var timeoutMs = (uint)timeout.TotalMilliseconds;
            return isRestart
                ? _printer.PowerCycle(_printer.Restrictions.HasFlag(Restrictions.PowerCycle), timeoutMs, movePhToSs)
                : _printer.PowerDown(timeoutMs, movePhToSs);
        }
    }
}
