using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// There is only one InJobMaint state
// MaintenanceManager says InJobMaintSeq1...x

// Things MaintenanceManager knows about is InJobMaint
// This is a system state for handling sequences requested by outside triggers
// that are in the current print sequence platter's job
// MaintenanceManager is considered to be the master of all considerations
//  of job currently printing that can change system behavior while the job is in progress
// Things like user hitting pause button on the platter's current job 
//  Application could know that as transition from Printing to Printing with a break for InJobMaint at first
// Later perhaps allowing user to adjust time? That also would be InJobMaint and MaintenanceManager would
//  know all the details (which subMaint sequences to run)
// UI won't requestStartSequenceById ever, 
//  but user could cancel and maybe later ask if there is a way to "stabilizeSlow" for security
// If a safety gateway opens in the middle of a print, that last preprint 
// probably won't be aligned and approveprint with InJobMaintSeq1 Move2Loc []
// but that's not knowable by Application withtout an extra trigger, cause MaintenanceManager makes those determinations
// all we can do is go back go InJobMaintSeqs until MaintenanceManager says it's done,
// if the result (restart approveprint) needs i.e, intervention because turntable is not at location
// then we need more states, like how we are dealing with error at before duringprint.
internal abstract class TelnedexSolvatoStateInJobMaintBase : TelnedexSolvatoStateErrorProneBase
{
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Either the maintenance flag or the in-job sequence trigger moves into the sequence state
        // chosen by the subclass.
        if (newTrigger is TelnedexSolvatoTriggerId.MaintenanceManagerPropertyInMaintenanceTrue
            or TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceInJobMaintenance)
            return AfterInJobMaintState();
        return base.AcceptTrigger(newTrigger);
    }

    /// <summary>
    /// Subclasses pick the sequence state, so the normal and Maint-rooted chains share this logic.
    /// </summary>
    public abstract TelnedexSolvatoStateId AfterInJobMaintState();

    public override void Entry()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override void Exit()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    /// <summary>
    /// Reports only PlatterIsSpinning, not CanRunMaintenance.
    /// </summary>
    public override TelnedexSolvatoStateProperty GetProperties() => TelnedexSolvatoStateProperty.PlatterIsSpinning;
}
