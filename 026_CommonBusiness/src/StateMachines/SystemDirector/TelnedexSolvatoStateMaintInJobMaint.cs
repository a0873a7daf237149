/*
 * In-job maintenance inside Maint: a maintenance start seen by the base leads to
 * MaintInJobMaintSeq, and errors lead to MaintInJobMaintError.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintInJobMaint : TelnedexSolvatoStateInJobMaintBase
{
    public override TelnedexSolvatoStateId? AfterErrorState() => TelnedexSolvatoStateId.MaintInJobMaintError;
    
    public override TelnedexSolvatoStateId AfterInJobMaintState() => TelnedexSolvatoStateId.MaintInJobMaintSeq;
}
