/*
 * Printing state. Errors go to PrintError, the end of printing goes to Postprint, and the in-job
 * maintenance preparation trigger leads to InJobMaint.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePrint : TelnedexSolvatoStatePrintBase
    {
        public override TelnedexSolvatoStateId? AfterErrorState()
        {
            return TelnedexSolvatoStateId.PrintError;
        }

        protected override TelnedexSolvatoStateId AfterPrintEndState()
        {
            return TelnedexSolvatoStateId.Postprint;
        }

        protected override TelnedexSolvatoStateId AfterPrintMaintenanceTimeoutState()
        {
            return TelnedexSolvatoStateId.InJobMaint;
        }
    }
}
