using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.DataAccess;
using Common.Hardware.Interfaces;
using Common.Hardware.LowLevel;
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Interfaces;
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Managers;

/// <summary>
/// The interface for handling maintenance related operations.
/// </summary>
public interface IMaintenanceManager : IManager, IInitializable, IEnabled, IMaintenanceValidation, IMaintenanceSequencesInfo, IStartupSequence
{
    /// <summary>
    /// Event raised when a response is required from a client.
    /// </summary>
    event EventHandler<PromptUserEventArgs> PromptUser;

    /// <summary>
    /// Event raised when a request for cancel has been made from a client in a cleanByUser wizard 
    /// </summary>
    event Action CleanByUserCancelAction;

    /// <summary>
    /// Raised when a new primitive step of a sequence starts.
    /// </summary>
    event EventHandler<NewPrimitiveActivatedEventArgs> NewPrimitiveActivated;

    /// <summary>
    /// Event raised when the generic progress had changed
    /// </summary>
    event EventHandler<GenericProgressEventArgs> GenericProgressEvent;

    /// <summary>
    /// Event raised when a wizard is started or closed
    ///  
    /// Valid States are: Loaded, Started, RetainStatus, Completed, Closed
    /// </summary>
    event EventHandler<WizardStatusChangedEventArgs> WizardStatusChanged;

    /// <summary>
    /// Gets a value indicating whether the maintenance manager is currently executing maintenance operations.
    /// </summary>
    bool InMaintenance { get; }

    /// <summary>
    /// Gets a value indicating whether the maintenance manager has been cancelled or not.
    /// </summary>
    bool DoNotResume { get; }

    /// <summary>
    /// Gets the current operation
    /// </summary>
    IOperation CurrentOperation { get; }

    /// <summary>
    /// Get a collection of in job maintenance sequences defined in the configuration file.
    /// </summary>
    IList<IInJobMaintenanceSequence> InJobMaintenanceList { get; }

    /// <summary>
    /// Get the pre-print operation sequence.
    /// </summary>
    IOperationSequence PrePrintSequence { get; }

    /// <summary>
    /// Get the post-print operation sequence.
    /// </summary>
    IOperationSequence PostPrintSequence { get; }

    /// <summary>
    /// Get the Ready To Print operation sequence.
    /// </summary>
    IOperationSequence ReadyToPrintSequence { get; }
    
	/// <summary>
    /// Get the service operation sequence.
    /// </summary>
	IOperationSequence ServiceSequence { get; }

    /// <summary>
    /// Get the BIT operation sequence.
    /// </summary>
    IOperationSequence BitSequence { get; }
    

	/// <summary>
	/// Gets if manager was cancelled by the user.
	/// </summary>
	bool CancelledByUser { set; get; }

	/// <summary>
	/// Gets if manager was cancelled by an error
	/// </summary>
	bool CancelledByError { set; get; }

    /// <summary>
    /// Get if manager was canceled by run print job
    /// </summary>
    bool CancelledByRunPrintJob { get; }


	/// <summary>
	/// Gets if the cancel has been triggered by a timeout
	/// </summary>
	bool CancelledByTimeout { get; }

	/// <summary>
	/// Gets if the maintenance manager has been cancelled during the ready to print sequence.
	/// </summary>
	bool CancelledDuringReadyToPrint { get; set; }

    /// <summary>
    /// The current maintenance sequence
    /// </summary>
    string CurrentMaintenanceSequence { get; }

    /// <summary>
    /// The current maintenance sequence as shown in the UI
    /// </summary>
    string CurrentMaintenanceSequenceForUI { get; }

    /// <summary>
    /// The current master sequence
    /// </summary>
    string CurrentMasterSequence { get; }

    /// <summary>
    /// Gets a list of wizard based sequences.
    /// </summary>
    IList<IWizardSequence> WizardSequenceList { get; }

    /// <summary>
    /// Gets the sequence for no maintenance sequence to be ran within maintenance.
    /// </summary>
    string NoSequence { get; }
    
    /// <summary>
    /// Gets a value indicating whether the last maintenance operation is due to a print job request.
    /// </summary>
    bool IsPrintFromMaintenance { get; }

    /// <summary>
    /// Gets the shutdown operation sequence
    /// </summary>
    IOperationSequence ShutdownSequence { get; }

    /// <summary>
    /// Gets the restart operation sequence
    /// </summary>
    IOperationSequence RestartSequence { get; }

    /// <summary>
    /// Gets the after installation restart operation sequence
    /// </summary>
    IOperationSequence RestartAfterInstallationSequence { get; }

    /// <summary>
    /// Returns the last maintenance manager shutdown command
    /// </summary>
    bool MaintenanceShutdown { get; }

    /// <summary>
    /// Gets the last known print job name (used mainly for InstallFirmware and ShutdownPrinter)
    /// </summary>
    string PrintJob { get; }

    /// <summary>
    /// Gets the generic progress of an operation
    /// </summary>
    int GenericProgress { get; }

    /// <summary>
    /// Gets the generic estimated completion time of an operation
    /// </summary>
    DateTime GenericEstimatedCompletionTime { get; }

    /// <summary>
    /// Gets whether a print job was started from maintenance
    /// </summary>
    bool PrintFromMaintenance { get;  }

    /// <summary>
    /// Gets if the sequence is Cancelled Because The User Error
    /// </summary>
    bool ResetSequenceCancelledByUserError { get; }

    /// <summary>
    /// Prepares the maintenance manager for an operation to be run.
    /// </summary>
    /// <param name="operation">the operation to be prepared to be ran.</param>
    bool PrepareForMaintenance(string operation, bool logToDb=false, int indexToStart=-99, bool isTopLevelSequence = true);

    /// <summary>
    /// Handles the response from the client for user prompted responses.
    /// </summary>
    /// <param name="response">the user response code</param>
    bool HandleUserResponse(UserResponse response, object parameter = null);

    /// <summary>
    /// Cancels the current operation.
    /// </summary>
    bool Cancel(bool resume = true, bool cancelledByUser = true);

    /// <summary>
    /// Clears the print-from-maintenance flag; the cancel method also stops the named sequence.
    /// </summary>
    void ClearPrintFromMaintenance();
    void CancelPrintFromMaintenance(string sequenceName);

    /// <summary>
    /// Settable so the last-operation bit can be cleared.
    /// </summary>
    bool IsLastOperation { set; get; }

    /// <summary>
    /// Settable so the running state can be set from outside.
    /// </summary>
    bool IsBitRunning { set; get; }

    /// <summary>
    /// Get the In/OutService Status
    /// </summary>
    bool IsSystemInService { get; }

    /// <summary>
    /// If an fatal error happened and all jobs are OFL, the machine should not resume
    /// </summary>
    bool PreventResume { set; get; }

    /// <summary>
    /// Gets or sets whether the print from maintenance was canceled
    /// </summary>
    public bool IsPrintFromMaintenaceCanceled { set; get; }

    /// <summary>
    /// Set information to maintenance operation data
    /// </summary>
    string UpdateMaintenanceOperationData { get; }
    /// <summary>
    /// The last response since the prompt; ResetLastUserResponse clears it before the next prompt.
    /// </summary>
    UserResponse LastUserResponseSincePrompt { get; }
    /// <summary>
    /// Holds the data shown for the running operation.
    /// </summary>
    IMaintenanceOperationDataManager MaintenanceOperationDataManager { get; }
    /// <summary>
    /// Closes a record by its operation ID.
    /// </summary>
    void CloseMaintenanceDataRecordById(int operationId);

    /// <summary>
    /// True when the error is filtered out during the current sequence.
    /// </summary>
    bool IsErrorFiltered(uint error);

    /// <summary>
    /// Records a cancel request from the user.
    /// </summary>
    void UserCancelRequested();
    /// <summary>
    /// Empties the stack of nested sequences.
    /// </summary>
    void ClearSequenceStack();

    void ResetLastUserResponse();

    /// <summary>
    /// Hooks printer notifications after start.
    /// </summary>
    void RegisterToPrinter();

    /// <summary>
    /// Returns the sequence name and the step index to resume from.
    /// </summary>
    Tuple<string, int> ContinueFromSnapshot();

    /// <summary>
    /// Gets or sets the StopWizard state.
    /// </summary>
    StopWizard StopWizard { get; set; }

    /// <summary>
    /// Passes an error from a running sequence to error handling.
    /// </summary>
    void RaiseError(Services.Errors.Error error);

    /// <summary>
    /// Caches whether the Maintenance Manager is currently running a sequence to recover from Error.
    /// </summary>
    bool IsRunningMaintenanceService { set; get; }

    /// <summary>
    /// Check if the string sequence is wizard sequence
    /// Return: return false if sequence name not found or is not wizard sequence
    /// </summary>
    bool IsWizardSequence(string sequence);

    /// <summary>
    /// Settable so the manager can use a shared state machine.
    /// </summary>
    IStateMachine StateMachine { set; get; }

    /// <summary>
    /// Describes the runner of the current operation.
    /// </summary>
    IOperationRunnerInfo CurrentOperationRunner { get; }

    /// <summary>
    /// Flags for wizards that are running, so other actions can be held back.
    /// </summary>
    bool IsInitialPrinterSetupWizardInProgress { get; }
    bool IsHrwInProgress { get; }
    bool IsThermistorCalibrationWizardInProgress { get; }

    /// <summary>
    /// Take this lock while creating sequences so creation is not done by two threads at once.
    /// </summary>
    object SequenceCreationLock { get; }
}
