/*
 * Maintenance print preparation. The base handles the triggers, and this class names
 * MaintPrintPrepareError as the error target and MaintPrint as the state reached once preparation
 * ends.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStateMaintPrintPrepare : TelnedexSolvatoStatePrintPrepareBase
    {
        public override TelnedexSolvatoStateId? AfterErrorState()
        {
            return TelnedexSolvatoStateId.MaintPrintPrepareError;
        }

        protected override TelnedexSolvatoStateId AfterPrintPrepareEndState()
        {
            return TelnedexSolvatoStateId.MaintPrint;
        }
    }
}
