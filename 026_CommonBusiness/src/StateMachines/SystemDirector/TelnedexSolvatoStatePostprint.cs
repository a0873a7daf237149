/*
 * Post-print state. It adds one rule to its base: ApplicationManagerStateError goes to
 * PostprintError through AfterErrorState. The post-print sequence and in-maintenance triggers lead
 * to PostprintSeq.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePostprint : TelnedexSolvatoStatePostprintBase
    {
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // The target comes from AfterErrorState, so the error state is named in one place for
            // both this check and any other caller.
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateError)
                return AfterErrorState();
            else
                return base.AcceptTrigger(newTrigger);
        }

        public override TelnedexSolvatoStateId? AfterErrorState()
        {
            return TelnedexSolvatoStateId.PostprintError;
        }

        protected override TelnedexSolvatoStateId AfterPostprintState()
        {
            return TelnedexSolvatoStateId.PostprintSeq;
        }
    }
}
