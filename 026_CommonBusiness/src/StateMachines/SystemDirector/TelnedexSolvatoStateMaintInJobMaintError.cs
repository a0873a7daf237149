/*
 * Error state for in-job maintenance under Maint; it needs no resume and leaves on the first
 * matching trigger.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintInJobMaintError : TelnedexSolvatoStateErrorBase
{
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // InJobMaintenance from the application returns to MaintInJobMaint, while
        // CurrentSequenceInJobMaintenance from the maintenance manager goes straight to
        // MaintInJobMaintSeq.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateInJobMaintenance)
            return TelnedexSolvatoStateId.MaintInJobMaint;
        if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceInJobMaintenance)
            return TelnedexSolvatoStateId.MaintInJobMaintSeq;
        return base.AcceptTrigger(newTrigger);
    }

    public override void Entry()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override void Exit()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override TelnedexSolvatoStateProperty GetProperties()  => TelnedexSolvatoStateProperty.CanHandleError;
}
