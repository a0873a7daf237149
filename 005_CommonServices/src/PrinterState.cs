using System;
using System.Collections.Generic;
using Common.Services.Interfaces;

namespace Common.Services
{
    /// <summary>
    /// Value-type snapshot of printer state; copying it copies the reference fields, not the arrays
    /// or objects they point to.
    /// </summary>
    public struct PrinterState : IPrinterState
    {
        /// <summary>
        /// Application's state
        /// </summary>
        public ApplicationState ApplicationState { get; set; }

        /// <summary>
        /// System's state
        /// </summary>
        public string SystemState { get; set; }

        /// <summary>
        /// Action needed to perform
        /// </summary>
        public UserAction AcknowledgementRequired { get; set; }

        /// <summary>
        /// A list of strings that SystemOrchestrator wants the UI to see
        /// If this field is set, this means that UI needs to display a drop down and let the user make a selection
        /// </summary>
        public string[] SelectFromList { get; set; }

        /// <summary>
        /// A list of parameters to update with their values.
        /// </summary>
        public IParameter[] UpdateParameters { get; set; }

        /// <summary>
        /// An array of machine properties and their values 
        /// </summary>
        public ICoreValue[] UpdateProperties { get; set; }

        /// <summary>
        /// Prompt for a user to respond to
        /// </summary>
        public string UserPrompt { get; set; }

        /// <summary>
        /// The arguments for the UserPrompt string
        /// </summary>
        public string[] UserPromptArgs { get; set; }

        /// <summary>
        /// The MaintenanceSequence that we are or last ran
        /// </summary>
        public string MaintenanceSequence { get; set; }

        /// <summary>
        /// The name of the current operation that the system is executing 
        /// </summary>
        public string CurrentOperation { get; set; }

        /// <summary>
        /// The user friendly name of the current operation that the system is executing 
        /// </summary>
        public string CurrentOperationAlias { get; set; }

        /// <summary>
        /// The data required for the running Maintenance Operation
        /// </summary>
        public string MaintenanceOperationData { get; set; }

        /// <summary>
        /// List of Alerts the system is currently experiencing
        /// </summary>
        public IAlert[] Alerts { get; set; }

        /// <summary>
        /// The current print job
        /// </summary>
        public IPrintJob CurrentPrintJob { get; set; }

        /// <summary>
        /// The resume studio job
        /// </summary>
        public IResumeStudioJob ResumeStudioJob { get; set; }

        /// <summary>
        /// Additional data, alert cause and alert ID for running Stop Wizard
        /// </summary>
        public StopWizard StopWizard { get; set; }


        /// <summary>
        /// Is the last operation in the job
        /// </summary>
        public bool IsLastOperation { get; set; }

        /// <summary>
        /// If we are running a wizard, the name of that wizard
        /// </summary>
        public string WizardName { get; set; }

        /// <summary>
        /// Printhead set temperature
        /// </summary>
        public int? PrintHeadsSetTemperature { get; set; }

        /// <summary>
        /// Print head's average temperature
        /// </summary>
        public int? PrintHeadsAverageTemperature { get; set; }

        /// <summary>
        ///  Whether the disk image installer is ready to upgrade
        /// </summary>
        public bool IsInstallerReady { get; set; }

        /// <summary>
        ///  Whether the USB installer is ready to upgrade
        /// </summary>
        public bool IsUsbInstallerReady { get; set; }


        /// <summary>
        /// Show a warning that the platter is not high enough.
        /// </summary>
        public bool ShowLowerPlatterPositionWarning { get; set; }


        /// <summary>
        /// Is tray height adjustment is enabled
        /// </summary>
        public bool IsTrayHeightAdjustmentWizardEnable { get; set; }

        /// <summary>
        /// Whether an emergency stop is available 
        /// </summary>
        public bool IsEmergencyStopAvailable { get; set; }

        /// <summary>
        /// A uint as a tracker for the UI.  If the number decreases, the UI knows it should 
        /// refresh its list of firmwares being used/needed in firmware update.
        /// </summary>
        public uint FirmwareUpdateProgressIndex { get; set; }

        /// <summary>
        /// The preconditions needed for printing to be ready.
        /// </summary>
        public uint PrintingPreconditionsMask { get; set; }


        /// <summary>
        /// Materials needed for the current job.  Is it says -1, there is no print job loaded
        /// </summary>
        public int PrintingPreconditionsNeededMaterial { get; set; }

        /// <summary>
        /// Is cancel disabled.  Used to prevent canceling when canceling certain things.
        /// </summary>
        public bool CancelDisabled { get; set; }

        /// <summary>
        /// Is cyclone initialized
        /// </summary>
        public bool IsCycloneInitialized { get; set; }

        /// <summary>
        /// The data required for the running Maintenance Operation (serializable object)
        /// </summary>
        public object MaintenanceOperationDataObj { get; set; }

        /// <summary>
        /// Working mode kept as a plain int rather than an enum.
        /// </summary>
        public int CurrentWorkingMode { get; set; }

        /// <summary>
        /// The current channel association of all virtual channels.
        /// </summary>
        public int[] VirtualChannelAssociations { get; set; }

        /// <summary>
        /// Latest updated  generic data
        /// </summary>
        public int GenericPercentComplete { get; set; }
        /// <summary>
        /// Generic progress fields are set together with GenericPercentComplete.
        /// </summary>
        public int GenericSecondsLeft { get; set; }
        /// <summary>
        /// Estimated end time is carried as a preformatted string, so consumers display it rather
        /// than parse it.
        /// </summary>
        public string GenericEstimatedEndTime { get; set; }

        /// <summary>
        /// Is translation Mode flag
        /// </summary>
        public bool IsTranslationMode { get; set; } 
        /// <summary>
        /// Carried as plain text inside the state snapshot, so anything that serializes this struct
        /// also writes the token.
        /// </summary>
        public string ServicePasswordToken { get; set; }
        public bool IsBitRunning { get; set; }
        /// <summary>
        /// A string list like SelectFromList, kept as a separate field.
        /// </summary>
        public string[] LoopFromList { get; set; }
    }
}
