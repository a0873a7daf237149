/*
 * Normal print preparation. A user cancel or the idle application state returns it to Idle, which
 * the maintenance variant does not do here. Errors go to PrintPrepareError, and it moves to Print
 * once the base sees the printing application state.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePrintPrepare : TelnedexSolvatoStatePrintPrepareBase
    {
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // Checked before the base, which handles only the printing trigger itself.
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel ||
                newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
            {
                return TelnedexSolvatoStateId.Idle;
            }
            else
                return base.AcceptTrigger(newTrigger);
        }

        public override TelnedexSolvatoStateId? AfterErrorState()
        {
            return TelnedexSolvatoStateId.PrintPrepareError;
        }

        protected override TelnedexSolvatoStateId AfterPrintPrepareEndState()
        {
            return TelnedexSolvatoStateId.Print;
        }
    }
}
