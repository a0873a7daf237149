/*
 * Postprint stage under Maint; it names MaintPostprintSeq as where the base's postprint transition
 * leads and MaintPostprintError for errors.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintPostprint : TelnedexSolvatoStatePostprintBase
{
    public override TelnedexSolvatoStateId? AfterErrorState() => TelnedexSolvatoStateId.MaintPostprintError;
    
    protected override TelnedexSolvatoStateId AfterPostprintState() => TelnedexSolvatoStateId.MaintPostprintSeq;
}
