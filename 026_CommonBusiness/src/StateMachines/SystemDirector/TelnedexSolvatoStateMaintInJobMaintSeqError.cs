/*
 * Error state for the in-job maintenance sequence under Maint, left for MaintInJobMaintSeq only
 * when the application reports InJobMaintenance.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintInJobMaintSeqError : TelnedexSolvatoStateErrorBase
{
    /// <summary>
    /// Unlike MaintInJobMaintError, CurrentSequenceInJobMaintenance is not accepted here and passes
    /// to the error base.
    /// </summary>
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // don't allow old triggers back in for a second attempt
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateInJobMaintenance)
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
