using Common.Services;
using System;
using System.Threading.Tasks;


namespace Common.Business.Interfaces.Operations;

public interface IOperationRunner : IOperationRunnerInfo, IEmbeddedSequenceEvent, IDisposable
{

    #region //EventReferences

    /// <summary>
    /// Runs a sequence of operations and raises events for prompts, status, cancellation and end.
    /// </summary>
    event EventHandler<PromptUserEventArgs> PromptUser;
    event EventHandler<OperationStatusChangedEventArgs> StatusChanged;
    event EventHandler<SequenceCancelledEventArgs> Cancelled;
    event EventHandler<SequenceNameEventArgs> OperationRunnerEnded;
    event EventHandler<WizardStatusChangedEventArgs> OperationRunnerWizardStatusChanged;
    /// <summary>
    /// Asks listeners to commit or clear their cache.
    /// </summary>
    event EventHandler CommitCacheEvent;
    event EventHandler ClearCacheEvent;
    event EventHandler<NewPrimitiveActivatedEventArgs> NewPrimitiveActivated;

    #endregion //EventReferences

    #region //PropertyReferences

    public string Creator { get; set; }
    /// <summary>
    /// Sequence and operation currently running.
    /// </summary>
    IOperationSequence CurrentSequence { get; }
    IOperation CurrentOperation { get; }
    /// <summary>
    /// Id of the database record for this run.
    /// </summary>
    public long DbRecordId { get; set; }
    public IMaintenanceOperationData MaintenanceOperationData { get; }
    bool IsCancelled { get; }
    #endregion //PropertyReferences

    #region //Methods

    /// <summary>
    /// -99 is the default for indexToStart; the default sequenceBeginTime is DateTime.MinValue.
    /// </summary>
    Task Run(int indexToStart = -99, 
        bool isTopLevelSequence = true, IErrorStatus errorStatus = null, DateTime sequenceBeginTime = new DateTime());

    /// <summary>
    /// The flags record the cause of the cancellation, which the CancelledBy properties of
    /// IOperationRunnerInfo report afterwards.
    /// </summary>
    void Cancel(bool userCancel = false, 
        bool runPrintJobCancel = false, 
        bool timeoutCancel = false, 
        bool sequencePreempted = false, 
        bool cancelledByWarning = false);

    /// <summary>
    /// Passes the user's answer to the pending prompt, with an optional parameter.
    /// </summary>
    void HandleUserResponse(UserResponse response, object parameter = null);
    /// <summary>
    /// This is a runtime property. Do not use for state machine history, or timer plot data keys. INdicates the operation
    /// is or is not encompassed in a run print job. It is up to addition framework to use this field correctly. Running as
    /// a stand alone does not imply any encompassing run print job. An example where this field would be true is maintenance
    /// partial actions.
    /// </summary>
    bool WithinARunPrintJob { get; set; }
    #endregion //Methods

}
