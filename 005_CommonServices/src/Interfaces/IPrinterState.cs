/*
 * A read-only snapshot of printer state sent to clients. It covers application and system state, a
 * pending acknowledgement with its choices, updated parameters and properties, prompt and
 * operation text, alerts, the current and resumable jobs, wizard state, progress figures and
 * several mode flags.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>State of the printer as reported to clients.</summary>
    public interface IPrinterState
    {
        ApplicationState ApplicationState { get; }
        String SystemState { get; }
        UserAction AcknowledgementRequired { get; }
        String[] SelectFromList { get; }
        IParameter[] UpdateParameters { get; }
        ICoreValue[] UpdateProperties { get; }
        String UserPrompt { get; }
        String CurrentOperation { get; }
        String CurrentOperationAlias { get; }
        String MaintenanceOperationData { get; }
        IAlert[] Alerts { get; }
        IPrintJob CurrentPrintJob { get; }
        IResumeStudioJob ResumeStudioJob { get; }
        StopWizard StopWizard { get; }
        String WizardName { get; }
        Boolean IsInstallerReady { get; }
        Boolean IsCycloneInitialized { get; }
        Int32 CurrentWorkingMode { get; }
        Int32[] VirtualChannelAssociations { get; }
        /// <summary>
        /// Generic progress is given three ways: a percent, the seconds left, and an estimated end
        /// time as text.
        /// </summary>
        Int32 GenericPercentComplete { get; }
        Int32 GenericSecondsLeft { get; }
        String GenericEstimatedEndTime { get; }
        Boolean IsTranslationMode { get; }
        String ServicePasswordToken { get; }
        Boolean IsBitRunning { get; }
        String[] LoopFromList { get; }
    }
}
