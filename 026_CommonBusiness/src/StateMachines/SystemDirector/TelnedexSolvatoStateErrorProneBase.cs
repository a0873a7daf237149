/*
 * Base for states where only ErrorManagerAddErrorInProcess can cause a move, to the state each
 * subclass returns from AfterErrorState; entry, exit and properties are left entirely to
 * subclasses.
 */
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.StateMachines;
using Common.UniLogger.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    abstract class TelnedexSolvatoStateErrorProneBase : ITelnedexSolvatoState
    {
        public virtual TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess)
                return AfterErrorState();

            return null;
        }

        /// <summary>
        /// Nullable, so a subclass can decline the move even on the error trigger.
        /// </summary>
        public abstract TelnedexSolvatoStateId? AfterErrorState();

        public abstract void Entry();

        public abstract void Exit();

        public abstract TelnedexSolvatoStateProperty GetProperties();
    }
}
