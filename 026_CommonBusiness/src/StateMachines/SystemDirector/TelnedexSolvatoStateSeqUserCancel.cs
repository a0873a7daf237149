/*
 * Handles the state that follows a user cancel of a sequence. An error-in-process trigger leads to
 * IdleError, an Idle application-state trigger leads to Idle, and every other trigger returns
 * null. Entry and Exit only write a trace line, and the only capability it reports is
 * CanHandleError.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    using Common.Business.Interfaces.StateMachines;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// System director - состояние отмены последовательности пользователем
    /// </summary>
    class TelnedexSolvatoStateSeqUserCancel : ITelnedexSolvatoState
    {
        #region Properties

        #endregion Properties

        #region Methods

        /// <summary>
        /// The error trigger is tested first; each trigger maps to exactly one target.
        /// </summary>
        public TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // ErrorManagerAddErrorInProcess
            // переход из SeqUserCancel в IdleError
            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess)
            {
                return TelnedexSolvatoStateId.IdleError;
            }
            else if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
                return TelnedexSolvatoStateId.Idle;

            // A null result means the trigger names no target state from here.
            return null;
        }

        public void Entry()
        {
            Logger.Log(LogLevel.Trace, $"///");
        }

        public void Exit()
        {
            Logger.Log(LogLevel.Trace, $"///");
        }
        /// <summary>
        /// Virtual so that a derived state can report different properties.
        /// </summary>
        public virtual TelnedexSolvatoStateProperty GetProperties()
        {
            return TelnedexSolvatoStateProperty.CanHandleError;
        }
        #endregion Methods
    }
}
