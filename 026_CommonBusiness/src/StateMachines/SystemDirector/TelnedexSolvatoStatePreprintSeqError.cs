/*
 * Pre-print sequence error state that needs no resume. ApplicationManagerStatePrePrint goes
 * straight back to Preprint, not to PreprintSeq, and other triggers go to the base error class. It
 * keeps no data between triggers and reports CanHandleError.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePreprintSeqError : TelnedexSolvatoStateErrorBase
    {
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrePrint)
                return TelnedexSolvatoStateId.Preprint;
            else
                return base.AcceptTrigger(newTrigger);
        }

        public override void Entry()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override void Exit()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override TelnedexSolvatoStateProperty GetProperties()
        {
            return TelnedexSolvatoStateProperty.CanHandleError;
        }
    }
}
