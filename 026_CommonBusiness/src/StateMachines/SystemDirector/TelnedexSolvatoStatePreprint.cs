/*
 * Pre-print state. A user cancel returns to Idle before the base is consulted. Errors go to
 * PreprintError, and PreprintSeq is the state the base moves to once pre-printing ends.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePreprint : TelnedexSolvatoStatePreprintBase
    {
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel)
                return TelnedexSolvatoStateId.Idle;
            else
                return base.AcceptTrigger(newTrigger);
        }

        public override TelnedexSolvatoStateId? AfterErrorState()
        {
            return TelnedexSolvatoStateId.PreprintError;
        }

        protected override TelnedexSolvatoStateId AfterPreprintEndState()
        {
            return TelnedexSolvatoStateId.PreprintSeq;
        }
    }
}
