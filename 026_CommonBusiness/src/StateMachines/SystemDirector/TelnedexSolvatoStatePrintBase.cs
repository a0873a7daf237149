/*
 * Shared base for printing states. The post-print and transitioning application states both end
 * printing through AfterPrintEndState. The in-job maintenance preparation trigger goes through
 * AfterPrintMaintenanceTimeoutState, and the rest go to the error-prone base. While in such a
 * state, the properties report CanPrint and PlatterIsSpinning together.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal abstract class TelnedexSolvatoStatePrintBase : TelnedexSolvatoStateErrorProneBase
    {
        /// <summary>
        /// Reached by two different triggers, so the subclass cannot tell whether printing ended by
        /// post-print or by transitioning.
        /// </summary>
        protected abstract TelnedexSolvatoStateId AfterPrintEndState();

        /// <summary>
        /// Used only for ApplicationManagerPrepareForInJobMaintenance. TelnedexSolvatoStatePrint
        /// returns InJobMaint here.
        /// </summary>
        protected abstract TelnedexSolvatoStateId AfterPrintMaintenanceTimeoutState();

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePostPrint ||
                newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateTransitioning)
            {
                return AfterPrintEndState();
            }
            else if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerPrepareForInJobMaintenance)
            {
                return AfterPrintMaintenanceTimeoutState();
            }
            else
                return base.AcceptTrigger(newTrigger);
        }

        public override void Entry()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override void Exit()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override TelnedexSolvatoStateProperty GetProperties()
        {
            return TelnedexSolvatoStateProperty.CanPrint | TelnedexSolvatoStateProperty.PlatterIsSpinning;
        }
    }
}
