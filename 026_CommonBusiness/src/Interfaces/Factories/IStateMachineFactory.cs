using Common.Business.Interfaces.StateMachines;
using Common.Services;

namespace Common.Business.Interfaces.Factories
{
    /// <summary>
    /// Defines the <see cref="IStateMachineFactory" />.
    /// </summary>
    public interface IStateMachineFactory
    {
        /// <summary>
        /// The CreateStateMachine.
        /// </summary>
        /// <param name="firmwareUpdatePending">The firmwareUpdatePending<see cref="IFirmwareUpdatePending"/>.</param>
        /// <returns>The <see cref="IStateMachine"/>.</returns>
        IStateMachine CreateStateMachine(IFirmwareUpdatePending firmwareUpdatePending);

        /// <summary>
        /// The CreateState.
        /// </summary>
        /// <param name="stateMachine">The stateMachine<see cref="IStateMachine"/>.</param>
        /// <param name="state">The state<see cref="ApplicationState"/>.</param>
        /// <param name="parameter">The parameter<see cref="object"/>.</param>
        /// <returns>The <see cref="IState"/>.</returns>
        IState CreateState(IStateMachine stateMachine, ApplicationState state, object parameter = null);

    }
}
