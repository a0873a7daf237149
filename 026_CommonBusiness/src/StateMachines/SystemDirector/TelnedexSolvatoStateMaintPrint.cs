/*
 * Print stage under Maint that supplies its follow-up states: MaintPostprint when printing ends,
 * MaintInJobMaint on a maintenance timeout, and MaintPrintError on error.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintPrint : TelnedexSolvatoStatePrintBase
{
    public override TelnedexSolvatoStateId? AfterErrorState() => TelnedexSolvatoStateId.MaintPrintError;
    protected override TelnedexSolvatoStateId AfterPrintEndState() => TelnedexSolvatoStateId.MaintPostprint;
    protected override TelnedexSolvatoStateId AfterPrintMaintenanceTimeoutState() => TelnedexSolvatoStateId.MaintInJobMaint;
}
