using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// if received under conditions other than those explicitly stated
// this is in the wrong state, try to get back to Idle (appropriate Idle).
internal class TelnedexSolvatoStateMaintPreprintError : TelnedexSolvatoStateErrorBase
{
    private bool _isResumePreprint;
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Checked before the flag is set, so the Resume must come on an earlier trigger than
        // PrePrint.
        if (_isResumePreprint && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrePrint)
            return TelnedexSolvatoStateId.MaintPreprint;

        if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
            _isResumePreprint = true;

        return base.AcceptTrigger(newTrigger);
    }

    public override void Entry()
    {
        _isResumePreprint = false;
        Logger.Log(LogLevel.Trace, "///");
    }

    public override void Exit()   
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    /// <summary>
    /// PreprintBeforeSeq marks that the error came before the preprint sequence began.
    /// </summary>
    public override TelnedexSolvatoStateProperty GetProperties()  => TelnedexSolvatoStateProperty.CanHandleError
                                                               | TelnedexSolvatoStateProperty.PreprintBeforeSeq;
}
