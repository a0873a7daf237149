/*
 * In-job maintenance state: a user cancel goes to InJobMaintSeqUserCancel, a maintenance start
 * routed by the base leads to InJobMaintSeq, and errors lead to InJobMaintError.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateInJobMaint : TelnedexSolvatoStateInJobMaintBase
{
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Tested before the base so the cancel always wins.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel)
            return TelnedexSolvatoStateId.InJobMaintSeqUserCancel;
        return base.AcceptTrigger(newTrigger);
    }

    public override TelnedexSolvatoStateId? AfterErrorState() => TelnedexSolvatoStateId.InJobMaintError;

    public override TelnedexSolvatoStateId AfterInJobMaintState() => TelnedexSolvatoStateId.InJobMaintSeq;
}
