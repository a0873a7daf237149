namespace Common.Services
{
    /// <summary>
    /// Describes the action that will be sent to the gui in order to match to the correct picture
    /// </summary>
    public enum ButtonAction
    {
        /// <summary>
        /// Only the first value is explicit, so the rest follow declaration order and new actions
        /// belong at the end.
        /// </summary>
        StopReadyToPrint = 0,           // Stop the ready to print
        StartReadyToPrint,              // Start the ready to print
        LaunchInstaller,                // Launch the software installer
        PlayPrinting,                   // Launch Play printing
        StopServiceState,               // Stop the service state
        StartServiceState,              // Start the servie state
        RefreshInstalledVersions,       // Refresh the installed versions pages
        /// <summary>
        /// Values are matched by number, so reordering these members changes which action each
        /// number selects.
        /// </summary>
        AcknowledgeAlertIndicator,      // Acknowledge the alert indication
        ExitServiceMode,                // Exit service mode
        CancelPlatterMovement,          // Cancel the platter movement
        /// <summary>
        /// Other files' names for the actions above: the action that the back end's button switch
        /// takes for the name, or the one that the sender's state asks for.
        /// </summary>
        Stop = StopReadyToPrint,
        Reset = StopReadyToPrint,
        Start = StartReadyToPrint,
        MemjetDisable = StartReadyToPrint,
        Pause = StartReadyToPrint,
        OpenInstallerWindow = LaunchInstaller,
        Play = PlayPrinting,
        PlayPrint = PlayPrinting,
        StopService = StopServiceState,
        MemjetEnable = StopServiceState,
        StartService = StartServiceState,
        EnterServiceMode = StartServiceState,
        RefreshInstallerVersion = RefreshInstalledVersions,
        AlertAcknowledge = AcknowledgeAlertIndicator,
        AcknowledgeBuzzer = AcknowledgeAlertIndicator,
        ServiceModeExit = ExitServiceMode
    }
}
