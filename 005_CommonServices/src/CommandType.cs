namespace Common.Services
{
    /// <summary>
    /// Command type is an indication for our application what to do.
    /// Commands can be an indication for gui about what to show or an indication for firmware to go to some specific place.
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// The hex values are explicit, so numbering is independent of order.
        /// </summary>
        PrepareForMaintenance = 0x00,
        /// <summary>
        /// Any new command should take the next unused value, which is 0x34, because changing an
        /// existing value changes which command that number denotes.
        /// </summary>
        Pause = 0x01,
        Cancel = 0x02,
        Continue = 0x03,
        Yes = 0x04,
        No = 0x05,
        SelectFromList = 0x06,
        LoopFromList = 0x07,
        UpdateParameters = 0x08,
        SelectChannels = 0x09,
        SelectHeads = 0x0A,
        SelectSingleChannel = 0x0B,
        SelectSingleHead = 0x0C,
        UpdateProperties = 0x0D,
        BeginService = 0x0E,
        EndService = 0x0F,
        HomeAxis = 0x10,
        GetHowInput = 0x11,
        MoveAxis = 0x12,
        SpinAxis = 0x13,
        StopSpinAxis = 0x14,
        AbortSpinAxis = 0x15,
        WaitAxis = 0x16,
        DisableAxis = 0x17,
        EnableUv = 0x18,
        EnableWasteCure = 0x19,
        EnablePump = 0x1A,
        PressvacPumpSpin = 0x1B,
        SetPressvacValve = 0x1C,
        EnablePressVac = 0x1D,
        EnableFan = 0x1E,
        EnableInterlock = 0x1F,
        SetHeaterSetpoints = 0x20,
        SetRgbLed = 0x21,
        ExportData = 0x22,
        MigrateParameters = 0x23,
        ErrorShutdown = 0x24,
        ClearAlert = 0x25,
        GlobalButtonEvent = 0x26,
        ResumeJob = 0x27,
        CleanResumableJob = 0x28,
        EnableWetWastePump = 0x29,
        PlayPrint = 0x2A,
        MoveMaterialPump = 0x2B,
        MoveWastePump = 0x2C,
        SetSSLedOn = 0x2D,
        ClearIsLastOperation = 0x2E,
        EnableDisableThermistorControlLoop = 0x2F,
        SetBlockAutofill = 0x30,
        ErrorPowerDown = 0x31,
        /// <summary>
        /// EmergencyStop and Bit sit at the end.
        /// </summary>
        EmergencyStop = 0x32,
        Bit = 0x33,
        ClearAllAlerts = 0x38,
        Play = 0x3b,
        PlayPauseButtonEvent = GlobalButtonEvent, // JobQueueManager asks it before its GlobalButtonEvent
        REQUEST_POLL = 0x3f,
        SetFanSpeed = 0x40,
        StartBitRound = 0x42,
        UserSelection = 0x44,
        ValidatePassword = 0x45,
        ValidateSuperUserPassword = 0x46,
        /// <summary>
        /// The UI's names for the commands above: each gates the call that the UI then sends,
        /// which the back end checks under the command named here.
        /// </summary>
        AxisMove = MoveAxis,
        AxisHome = HomeAxis,
        AxisDisable = DisableAxis,
        SpinAxisCommand = SpinAxis,
        StopSpinAxisCommand = StopSpinAxis,
        AbortSpinAxisCommand = AbortSpinAxis,
        WaitAxisCommand = WaitAxis,
        DisableRotationalAxisCommand = AbortSpinAxis,
        PrintPauseCommand = Pause,
        PrintContinueCommand = Continue,
        EmergencyStopCommand = EmergencyStop
    }
}
