/*
 * Base for the director's error states. AcceptTrigger maps PrintManagerRequestEnterErrorState to
 * ClientPreemption, ErrorManagerResumeIdle to Idle and ApplicationManagerRequestUserCancel to
 * SeqUserCancel, and returns null for anything else. All members are virtual, so subclasses can
 * widen the mapping; by default, entry and exit only log and properties report CanHandleError.
 */
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.StateMachines;
using Common.UniLogger.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    abstract class TelnedexSolvatoStateErrorBase : ITelnedexSolvatoState
    {
        /// <summary>
        /// Subclasses that override this can call the base version to keep these three mappings.
        /// </summary>
        public virtual TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.PrintManagerRequestEnterErrorState)
                return TelnedexSolvatoStateId.ClientPreemption;

            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResumeIdle)
                return TelnedexSolvatoStateId.Idle;

            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel)
                return TelnedexSolvatoStateId.SeqUserCancel;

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
