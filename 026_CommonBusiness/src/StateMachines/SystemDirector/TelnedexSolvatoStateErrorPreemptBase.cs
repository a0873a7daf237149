/*
 * Base for preempting error states. ErrorManagerReloadedOldestRecoverySequence leads to whatever
 * state the subclass names in AfterErrorPreemptEndState, PrintManagerRequestEnterErrorState leads
 * to ClientPreemption, and any other trigger returns null. Entry and exit only log, and properties
 * default to CanHandleError.
 */
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.StateMachines;
using Common.UniLogger.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    abstract class TelnedexSolvatoStateErrorPreemptBase : ITelnedexSolvatoState
    {
        /// <summary>
        /// Each subclass supplies its own end state, so the same reload trigger can lead to a
        /// different state per concrete class.
        /// </summary>
        protected abstract TelnedexSolvatoStateId AfterErrorPreemptEndState();

        public virtual TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerReloadedOldestRecoverySequence)
                return AfterErrorPreemptEndState();

            if (newTrigger == TelnedexSolvatoTriggerId.PrintManagerRequestEnterErrorState)
                return TelnedexSolvatoStateId.ClientPreemption;

            return null;
        }

        public virtual void Entry()
        {
            Logger.Log(LogLevel.Error, "///");
        }

        public virtual void Exit()
        {
            Logger.Log(LogLevel.Error, "///");
        }

        public virtual TelnedexSolvatoStateProperty GetProperties()
        {
            return TelnedexSolvatoStateProperty.CanHandleError;
        }
    }
}
