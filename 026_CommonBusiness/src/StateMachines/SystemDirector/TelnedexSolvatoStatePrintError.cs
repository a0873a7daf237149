/*
 * Print error state that leaves without waiting for a resume. A new job-prepare request restarts
 * at PrintPrepare. The post-print sequence trigger goes to PostprintSeq, and the post-print
 * application state goes to Postprint. Other triggers reach the base error class, and Entry and
 * Exit only log.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePrintError : TelnedexSolvatoStateErrorBase
    {
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.PrintManagerRequestJobPrepare)
                return TelnedexSolvatoStateId.PrintPrepare;
            else if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePostPrint)
                return TelnedexSolvatoStateId.PostprintSeq;
            else if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePostPrint)
                return TelnedexSolvatoStateId.Postprint;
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
