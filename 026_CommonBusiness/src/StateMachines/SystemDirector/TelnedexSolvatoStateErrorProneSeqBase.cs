using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.StateMachines;

namespace Common.Business.StateMachines.SystemDirector;

// A sequence that knows about errors
// conditions for exiting the sequence are derived
// conditions for exiting the error- only by ApplicationError
internal abstract class TelnedexSolvatoStateErrorProneSeqBase : ITelnedexSolvatoState
{
    /// <summary>
    /// Cleared only by ErrorManagerResume or a fresh Entry; while set, most triggers route to
    /// AfterErrorState.
    /// </summary>
    private bool _isErrorInProcess;
    /// <summary>
    /// Entry sets this true, so a new sequence state waits for maintenance to report it is done
    /// before it can complete.
    /// </summary>
    private bool _isRunningMaintenance;
    private bool _isTargetState;
    /// <summary>
    /// Lets an error wait while a primitive is running inside maintenance; both must hold to defer
    /// the error.
    /// </summary>
    private bool _isRunningPrimitive;

    protected bool IsErrorInProcess => _isErrorInProcess;
    
    protected abstract TelnedexSolvatoStateId AfterCompleteSuccessfullyState();
    protected abstract TelnedexSolvatoStateId AfterErrorState();
    /// <summary>
    /// Default true means any trigger at all marks the target reached, so a subclass that does not
    /// override completes as soon as maintenance is off.
    /// </summary>
    protected virtual bool IsTargetState(TelnedexSolvatoTriggerId trig) => true;
    /// <summary>
    /// While true, the state never completes successfully, though errors still leave it.
    /// </summary>
    protected virtual bool IsExpectingCancel() => false;

    // to avoid warning C6010 for DirtyCheck
    // and to serve as place to stop for debugging
    private int DirtyCheck => (_isErrorInProcess ? 1 : 0) + (_isRunningMaintenance ? 2 : 0) + (_isTargetState ? 4 : 0);

    /// <summary>
    /// Exclusive range over the enum order: relies on every application manager state trigger being
    /// declared between these two members.
    /// </summary>
    private static bool IsApplicationManagerStateTrigger(TelnedexSolvatoTriggerId trig) => trig is > TelnedexSolvatoTriggerId.ApplicationManagerStatePrepareForReady
        and < TelnedexSolvatoTriggerId.MaintenanceManagerPropertyInMaintenanceTrue;

    /// <summary>
    /// Exclusive range over the enum order; reordering or inserting trigger values changes which
    /// triggers count as maintenance sequences.
    /// </summary>
    public static bool IsMaintenanceManagerSequenceTrigger(TelnedexSolvatoTriggerId trig) =>
        trig is > TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceNone and
            < TelnedexSolvatoTriggerId.OperationRunnerStartSequence;
    
    // _isErrorInProcess is about errors in our sequence
    // if the Application is heading to target state because of some other sequence
    //  (other than maintenance) and then we get Error, it is not about _isErrorInProcess.
    // _isRunningMaintenance means something has started a sequence, so changing modes will fallback to here
    // _isErrorInProcess means something has caused this state to occur, so we should Error to Idle Error
    // _isTargetState means we've heard that the maintenance we asked to start has completed, so pass back
    //  to Idle after we are done looking for errors.
    public virtual TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Snapshot taken before any flag changes, so the log below fires only when a trigger
        // actually moved a flag.
        var originalDirtyCheck = DirtyCheck;
        // A new sequence start also clears the primitive flag, so a lost EndPrimitive does not
        // hold back an error forever.
        if (newTrigger is TelnedexSolvatoTriggerId.OperationRunnerEndPrimitive or TelnedexSolvatoTriggerId.OperationRunnerStartSequence)
        {
            _isRunningPrimitive = false;
        }
        else if (newTrigger == TelnedexSolvatoTriggerId.OperationRunnerBeginPrimitive)
        {
            _isRunningPrimitive = true;
        }
        else if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess)
            _isErrorInProcess = true;
        else if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
        {
            _isErrorInProcess = false;
        }

        // Any of these three ends maintenance; a cancel timeout is treated the same as maintenance
        // finishing.
        if (newTrigger is TelnedexSolvatoTriggerId.MaintenanceManagerPropertyInMaintenanceFalse
            || newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceNone
            || newTrigger == TelnedexSolvatoTriggerId.ErrorManagerMaintenanceCancelTimeout)
        {
            _isRunningMaintenance = false;
        }
        else if ((newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyInMaintenanceTrue
                  || IsMaintenanceManagerSequenceTrigger(newTrigger)))
        {
            _isRunningMaintenance = true;
        }


        // Flag stays set until an application manager state trigger that is not a target clears
        // it; other triggers leave it alone.
        if (IsTargetState(newTrigger))
            _isTargetState = true;
        else if (IsApplicationManagerStateTrigger(newTrigger))
            _isTargetState = false;
        
        if (originalDirtyCheck!=DirtyCheck)
            Logger.Log($"/// _isErrorInProcess {_isErrorInProcess}, _isRunningMaintenance {_isRunningMaintenance}, _isTargetState {_isTargetState}");
        
        // Error wins over completion: checked first, and deferred only while both maintenance and
        // a primitive are running.
        if ((!_isRunningMaintenance || !_isRunningPrimitive) && _isErrorInProcess)
            return AfterErrorState();
        
        // Completion needs maintenance off, the target seen and no pending cancel; otherwise null
        // keeps the current state.
        if (!_isRunningMaintenance && _isTargetState && !IsExpectingCancel())
            return AfterCompleteSuccessfullyState();

        return null;
    }

    /// <summary>
    /// Resets all flags on every entry so nothing carries over from an earlier visit to this state.
    /// </summary>
    public virtual void Entry()
    {
        _isErrorInProcess = false;
        // Starts as running so the state does not complete until maintenance reports
        // InMaintenanceFalse or CurrentSequenceNone.
        _isRunningMaintenance = true;
        _isRunningPrimitive = false;
        _isTargetState = false;
        Logger.Log(LogLevel.Trace, "///");
    }

    public virtual void Exit()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public virtual TelnedexSolvatoStateProperty GetProperties()
    {
        return TelnedexSolvatoStateProperty.CanRunMaintenance;
    }
}
