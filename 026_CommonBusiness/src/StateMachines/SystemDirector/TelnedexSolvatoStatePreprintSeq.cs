/*
 * Pre-print sequence state on the user-cancellable base. Errors go to PreprintSeqError, and
 * successful completion goes to PrintPrepare.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePreprintSeq : TelnedexSolvatoStateSeqUserCancellableBase
    {
        protected override TelnedexSolvatoStateId AfterErrorState()
        {
            return TelnedexSolvatoStateId.PreprintSeqError;
        }

        protected override TelnedexSolvatoStateId AfterCompleteSuccessfullyState()
        {
            return TelnedexSolvatoStateId.PrintPrepare;
        }
    }
}
