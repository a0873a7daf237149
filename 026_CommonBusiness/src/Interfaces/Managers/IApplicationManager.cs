using Common.Business.Interfaces.Operations;
using Common.Services;
using Common.Services.Interfaces;
using System;
using System.ComponentModel;

namespace Common.Business.Interfaces.Managers;

/// <summary>
/// Interface representing the public api to the Business Layer
/// </summary>
public interface IApplicationManager : INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Primary State of the core from which the commands will be sequenced to the core.
    /// </summary>
    ApplicationState State { get; }

    /// <summary>
    /// string representation of the system state.
    /// </summary>
    string SystemState { get; }

    /// <summary>
    /// Status of StopWizard
    /// </summary>
    StopWizard StopWizard { get; }

    /// <summary>
    /// Status of Button for Cancel
    /// </summary>
    bool CancelDisabled { get; }

    /// <summary>
    /// Flag for last operation
    /// </summary>
    bool IsLastOperation { get; }

    /// <summary>
    /// Flag for installer readyness
    /// </summary>
    bool IsInstallerReady { get; }

    /// <summary>
    /// Like IsInstallerReady, but for an installer provided on a USB drive.
    /// </summary>
    bool IsUsbInstallerReady { get; }

    /// <summary>
    /// Flag to indicate when the cyclone has been successfully initialized.
    /// </summary>
    bool IsCycloneInitialized { get; }

    /// <summary>
    /// Progress index for firmware updater
    /// </summary>
    uint FirmwareUpdateProgressIndex { get; }

    /// <summary>
    /// Pauses the current printer activity.  
    /// </summary>
    void Pause();

    /// <summary>
    /// Cancel the current printer activity.  
    /// </summary>
    void Cancel();

    /// <summary>
    /// Immediate stop of the current printer activity.
    /// </summary>
    void EmergencyStop();

    /// <summary>
    /// Wizard name that are actually loaded
    /// </summary>
    string WizardName { get; set; }

    /// <summary>
    /// True cancelled when cancel pressed by user
    /// </summary>
    bool CancelledByUser { get; set; }

    /// <summary>
    /// Gets current fatal error
    /// </summary>
    uint CurrentError { get; }

    /// <summary>
    /// Gets if cover is open
    /// </summary>
    bool DoorOpen { get; }

    //Enable to close the printer UI when there is not a fatal error present
    bool CanClose { get; }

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
    /// Gets if Cancel button is enabled.
    /// </summary>
    bool IsCancelEnable { get; }

    /// <summary>
    /// The current operation
    /// </summary>
    IOperation CurrentOperation { get; }

    /// <summary>
    /// The generic operation progress
    /// </summary>
    int GenericPercentComplete { get; }

    /// <summary>
    /// The generic operation eta
    /// </summary>
    DateTime GenericEta { get; }

    /// <summary>
    /// For the currently active dynamic user prompt, 
    /// list the properties that can be selected from.
    /// </summary>
    string[] SelectFromList { get; }

    /// <summary>
    /// For the current dynamic prompt, the values the UI can cycle through.
    /// </summary>
    string[] LoopFromList { get; }

    /// <summary>
    /// For the currently active dynamic user prompt, 
    /// list the properties representing the selected values.
    /// These can be updated in the UI and returned through 
    /// the HandleUserResponse method.
    /// </summary>
    IParameter[] UpdateParameters { get; }

    /// <summary>
    /// Core values the current prompt lets the user edit; they are returned through
    /// HandleUserResponse.
    /// </summary>
    ICoreValue[] UpdateProperties { get; }

    /// <summary>
    /// User Prompt that comes from back-end.
    /// </summary>
    string UserPrompt { get; }

    /// <summary>
    /// Arguments substituted into UserPrompt's text.
    /// </summary>
    string[] UserPromptArgs { get; }

    /// <summary>
    /// Set information to maintenance operation data
    /// </summary>
    string UpdateMaintenanceOperationData { get; }

    /// <summary>
    /// Gets the current User Action.
    /// </summary>
    UserAction CurrentUserAction { get; }

    /// <summary>
    /// True while a built-in test round is running.
    /// </summary>
    bool IsBitRunning { get; }

    /// <summary>
    /// Prepares the printer to run maintenance.  
    /// Executes Pre-Print Sequence unless bypassed.
    /// </summary>
    void PrepareForMaintenance(string maintenanceOperation, int index = -99);

    /// <summary>
    /// Handler for global button presses.
    /// This method can be set through a configuration file.
    /// </summary>
    /// <param name="action">global action indicator</param>
    /// <param name="commandArgument">argument to pass with the action</param>
    void GlobalButtonEvent(ButtonAction action, string commandArgument = "");

    /// <summary>
    /// Runs the installer with arguments configured in advance, in place of arguments from a button
    /// press.
    /// </summary>
    void LaunchPreSetInstallerCommand();

    void LaunchInstallerCommand();

    /// <summary>
    /// Like LaunchInstallerCommand, but uses the installer found on a USB drive.
    /// </summary>
    void LaunchUsbInstallerCommand();

    /// <summary>
    /// Set state to MachineMaintenance
    /// </summary>
    /// <returns>Returns true if state changed, else false</returns>
    bool EnterMaintenanceState();

    /// <summary>
    /// Set state to Idle
    /// </summary>
    /// <returns>Returns true if state changed, else false</returns>
    bool LeaveMaintenanceState();

    /// <summary>
    /// This method is called to handle a user's response.
    /// </summary>
    /// <param name="response">User's response</param>
    void HandleUserResponse(UserResponse response, object parameter = null);

    /// <summary>
    /// Get the super user password token needed to make the password second encrypted for security reasons.
    /// </summary>
    /// <returns>The super user password token</returns>
    string GetSuperUserPasswordToken();

    /// <summary>
    /// Validate the super user password by checking it against the hashed password saved in HASP.
    /// </summary>
    /// <param name="password">The password to validate</param>
    /// <returns>True if the passowrd is accepted, false otherwise</returns>
    bool ValidateSuperUserPassword(string password);

    /// <summary>
    /// Exports a zip configuration.zip from the printer
    /// </summary>
    void ExportZipConfiguration(string outDirectory = null);

    /// <summary>
    /// Parameter lookups; the overloads with a category and subcategory narrow the set returned.
    /// </summary>
    IParameter GetParameter(ParameterIDs parameterType);
    IParameterValue GetParameterValue(ParameterIDs parameterType);
    IParameter[] GetParameters();
    ICalibrationData[] GetCalibrationValues();
    IParameterValue[] GetParameterValues();
    IParameter[] GetParameters(Category category);
    IParameterValue[] GetParameterValues(Category category);
    IParameter[] GetParameters(Category category, SubCategory subCategory);
    IParameterValue[] GetParameterValues(Category category, SubCategory subCategory);

    /// <summary>
    /// Cleans the isLastOperation bit in hasp
    /// </summary>
    void ClearIsLastOperation();

	/// <summary>
	/// Gets the alert actions.
	/// </summary>
	/// <returns></returns>
	IAlertActionData[] GetAlertActions();

    /// <summary>
    /// After redundant file replication done by another board notified about maintenance info changes 
    /// I/O module call printer module to inform that maintenance info is updated and new log entries should be send to IO module
    /// </summary>
    void RegisterToPrinter();

    /// <summary>
    /// Gets all counters.
    /// </summary>
    ICounter[] GetCounters();
	/// <summary>
	/// Version details for each installer on the printer; the USB variant reports installers on a
	/// USB drive.
	/// </summary>
	IInstallerVersionInfo[] GetInstallerVersionsInfo();
    IInstallerVersionInfo[] GetUsbInstallerVersionsInfo();

	/// <summary>
	/// Returns a ResponseCode so a failed reset can be reported to the caller.
	/// </summary>
	ResponseCode ResetCounters(ICounter[] counters);
    /// <summary>
    /// Runs the given poll through the application manager and returns its printer state.
    /// </summary>
    IPrinterState CallPrinterStatePoll(Func<IPrinterState> poll);
    /// <summary>
    /// Set after construction, so MTConnect is absent until this is called.
    /// </summary>
    void SetMTConnectAdapterManager(IMTConnectAdapterManager mtConnectAdapterManager);

    /// <summary>
    /// Connectivity status for the MTConnect adapter.
    /// </summary>
    IConnectivityInfo GetConnectivityInfo();
}
