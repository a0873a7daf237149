/*
 * Preprint stage under Maint: a user cancel leaves for SeqUserCancel, the base's preprint end
 * leads to MaintPreprintSeq, and errors lead to MaintPreprintError.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintPreprint : TelnedexSolvatoStatePreprintBase
{
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Tested before the base, so a cancel wins over whatever the base would do with the
        // trigger.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel)
            return TelnedexSolvatoStateId.SeqUserCancel;
        return base.AcceptTrigger(newTrigger);
    }

    public override TelnedexSolvatoStateId? AfterErrorState() => TelnedexSolvatoStateId.MaintPreprintError;
    protected override TelnedexSolvatoStateId AfterPreprintEndState() => TelnedexSolvatoStateId.MaintPreprintSeq;
}
