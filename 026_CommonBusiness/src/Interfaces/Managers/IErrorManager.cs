using Common.Business.Interfaces.Operations;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using System;

namespace Common.Business.Interfaces.Managers;

/// <summary>
/// The interface for error handling and managing operations related functions.
/// </summary>
public interface IErrorManager : IErrorHandler, IDisposable
{
    /// <summary>
    /// Get the latest received prompt to continue. 
    /// </summary>
    event EventHandler<PromptUserEventArgs> PromptUser;

    /// <summary>
    /// Callback for handling a fatal error.
    /// </summary>
    event EventHandler FatalError;

    /// <summary>
    /// Gets the current operation we are in.
    /// </summary>
    IOperation CurrentOperation { get; }

    /// <summary>
    /// Gets the current application state.
    /// </summary>
    ApplicationState State { get; }

    /// <summary>
    /// Gets the new primitive is activated
    /// </summary>
    event EventHandler<NewPrimitiveActivatedEventArgs> NewPrimitiveActivated;

    /// <summary>
    /// Raised when the status of the error recovery sequence changes
    /// </summary>
    event Action<ErrorRecoverySequenceStatusChangedEventArgs> ErrorRecoverySequenceStatusChanged;

    /// <summary>
    /// Reset the error state.
    /// </summary>
    void ResetErrorState();

    /// <summary>
    /// Handle a user's response to a prompt.
    /// </summary>
    /// <param name="response">The user's response</param>
    /// <returns>Sucess if the user input is acceptable. </returns>
    bool HandleUserResponse(UserResponse response, object parameter = null);

    /// <summary>
    /// Clear a warning alert (The wizard bypass timeout).
    /// </summary>
    /// <param name="code">The warning UI code</param>
    void ClearWarningAlert(uint code);

    /// <summary>
    /// Gets all current alert to application 
    /// </summary>
    IAlert[] GetCurrentAlerts { get; }

    /// <summary>
    /// Gets the last user recover response since the last prompt, in 
    /// case we need to take action based on the response, for example 
    /// wait until the user response has been done to finish updating the firmware
    /// </summary>
    UserResponse LastUserRecoveryResponseSincePrompt { get; }

    /// <summary>
    /// Reset the user recovery response type. Needed since the update firmware will send
    /// a NULL response to the user recover response if the updater has already finished.
    /// </summary>
    void ResetLastUserResponse();

    /// <summary>
    /// Clear all errors logged during a non offline job
    /// </summary>
    void ClearErrorInProcessDuringJob();

    /// <summary>
    /// Print all known errors during a non offline job
    /// </summary>
    void PrintErrorInProcessDuringJob();

    /// <summary>
    /// Setup the error manager to log InPrint Errors, to report later
    /// </summary>
    void SetInPrintErrorCounters();

    /// <summary>
    /// Clear InPrint errors from Maintenance Counter records
    /// </summary>
    void ClearInPrintErrorCounters();

    /// <summary>
    /// Code of the error currently being recovered; read it alongside State.
    /// </summary>
    uint CurrentErrorInProcessCode();

    /// <summary>
    /// The termination mode decides how each job is ended.
    /// </summary>
    void CancelAllJobs(ErrorTerminationDefaultMode terminationMode);
    /// <summary>
    /// Resets the fatal state set by a client pre-emption so new errors can be handled.
    /// </summary>
    void ResetClientPreemptFatal();
    /// <summary>
    /// Clears errors without leaving the service state.
    /// </summary>
    void ClearAllErrorsInServiceState();
}
