/*
 * Ready-to-print state. The pre-print application state moves it to Preprint and the idle state
 * moves it to Idle, while other triggers go to the error-prone base. Its error target is
 * ReadyToPrintSeqError, the same error state ReadyToPrintSeq uses, so both recover through it.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStateReadyToPrint : TelnedexSolvatoStateErrorProneBase
    {
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrePrint)
                return TelnedexSolvatoStateId.Preprint;
            else if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
                return TelnedexSolvatoStateId.Idle;
            else
                return base.AcceptTrigger(newTrigger);
        }

        /// <summary>
        /// Points at the sequence's error state, not a separate ReadyToPrint error state.
        /// </summary>
        public override TelnedexSolvatoStateId? AfterErrorState()
        {
            return TelnedexSolvatoStateId.ReadyToPrintSeqError;
        }

        public override void Entry()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override void Exit()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        /// <summary>
        /// Reports None, so none of the printing or error-handling flags apply here.
        /// </summary>
        public override TelnedexSolvatoStateProperty GetProperties()
        {
            return TelnedexSolvatoStateProperty.None;
        }
    }
}
