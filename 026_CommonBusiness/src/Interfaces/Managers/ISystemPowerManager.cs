using System;
using Common.Business.Interfaces.StateMachines;

namespace Common.Business.Interfaces.Managers
{
    /// <summary>
    /// Contract for the power-down and restart sequence. Each change of power state is reported
    /// through PowerStateChanged.
    /// </summary>
    public interface ISystemPowerManager
    {
        /// <summary>
        /// Occurs when [power state changed].
        /// </summary>
        event EventHandler<PowerStateChangedEventArgs> PowerStateChanged;

        /// <summary>
        /// Completes all necessary steps and allows the system to power off
        /// </summary>
        /// <returns>
        /// -1 no error, all other values, not sure
        ///</returns>
        int PowerDown(bool commitCache, bool movePhToSs, TimeSpan timeout, bool isRestart, bool isErrorPowerButtonPressed = false);

        /// <summary>
        /// Gets or sets the state machine.
        /// </summary>
        IStateMachine StateMachine { get; set; }
    }
}
