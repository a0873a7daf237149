namespace Common.Business.StateMachines.SystemDirector;

// this is a sibling state of IdlePreprint only, we would never need to handle trigger cuPreprint here
// but we do need to handle trigger cuStop, which we got end up in IdleStop
internal class TelnedexSolvatoStateMaintPreprintSeq : TelnedexSolvatoStateErrorProneSeqBase
{
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // User cancel wins over error and completion checks in the base class.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel)
            return TelnedexSolvatoStateId.SeqUserCancel;
        return base.AcceptTrigger(newTrigger);
    }

    protected override TelnedexSolvatoStateId AfterErrorState() => TelnedexSolvatoStateId.MaintPreprintSeqError;
    /// <summary>
    /// The base IsTargetState is not overridden, so completion waits only for maintenance to end
    /// and no error.
    /// </summary>
    protected override TelnedexSolvatoStateId AfterCompleteSuccessfullyState() => TelnedexSolvatoStateId.MaintPrintPrepare;
}
