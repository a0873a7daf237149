/*
 * Idle state for the system's own activity: a fixed set of triggers maps straight to Service,
 * Maint, Preprint, ReadyToPrintSeq or Upgrade, and any other trigger goes to the base class's
 * AcceptTrigger, with IdleError supplied as the error state.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// This is a generic idle state. 
// These are things the system does by itself
internal class TelnedexSolvatoStateIdle : TelnedexSolvatoStateErrorProneBase
{
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Service is tested ahead of the switch so this transition can be logged at Information
        // level.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateService)
        {
            Logger.Log(LogLevel.Information, "Service state: TelnedexSolvatoTriggerId.ApplicationManagerStateService");
            return TelnedexSolvatoStateId.Service;
        }

        // Each of the six current-sequence triggers lands in Maint; a trigger that matches no arm,
        // such as ErrorManagerResume, reaches the base.
        return newTrigger switch
        {
            TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceInJobMaintenance or
            TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceFirst or
            TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePrePrint or
            TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceReadyToPrint or
            TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePostPrint or
            TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceOther =>
                // MaintenanceManagerProperty will send us 1 (other) when eg. drying has been requested. we want to go to Maint
                TelnedexSolvatoStateId.Maint,
            TelnedexSolvatoTriggerId.ApplicationManagerStatePrePrint => TelnedexSolvatoStateId.Preprint,
            TelnedexSolvatoTriggerId.ApplicationManagerRequestStartReadyToPrint => TelnedexSolvatoStateId.ReadyToPrintSeq,
            TelnedexSolvatoTriggerId.ApplicationManagerStateFirmwareUpdate => TelnedexSolvatoStateId.Upgrade,
            _ => base.AcceptTrigger(newTrigger)
        };
    }

    public override TelnedexSolvatoStateId? AfterErrorState() => TelnedexSolvatoStateId.IdleError;

    /// <summary>
    /// There is no base.Entry call, so the base class's entry work does not run for this state.
    /// </summary>
    public override void Entry()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override void Exit()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    /// <summary>
    /// None: unlike the sequence states, Idle does not report CanRunMaintenance.
    /// </summary>
    public override TelnedexSolvatoStateProperty GetProperties() => TelnedexSolvatoStateProperty.None;
}
