namespace Common.Business
{
    /// <summary>
    /// User response enumeration
    /// </summary>
    public enum UserResponse
    {
        /// <summary>
        /// No user response
        /// </summary>
        None,
        /// <summary>
        /// User responding with yes
        /// </summary>
        Yes,
        /// <summary>
        /// User responding with no
        /// </summary>
        No,
        /// <summary>
        /// User responding with continue
        /// </summary>
        Continue,
        /// <summary>
        /// Used responding with a selection from a list
        /// </summary>
        SelectFromList,
        /// <summary>
        /// User responding with a selection to update parameters
        /// </summary>
        UpdateParameters,
        /// <summary>
        /// Update response to select the channels to calibrate
        /// </summary>
        SelectChannels,
        /// <summary>
        /// Update response to select the heads to calibrate
        /// </summary>
        SelectHeads,
        /// <summary>
        /// Update response to select a signle channel to calibrate
        /// </summary>
        SelectSingleChannel,
        /// <summary>
        /// Update response to select the head to calibrate
        /// </summary>
        SelectSingleHead,
        /// <summary>
        /// Update response to select the properties (head trial count and voltage levels) to calibrate
        /// </summary>
        UpdateProperties,
        /// <summary>
        /// Update response to select Play or stop playing a waveform
        /// </summary>
        Play,
        /// <summary>
        /// Used responding with a selection from a list in loop
        /// </summary>
        LoopFromList,
        Cancel,
        OK,
        Retry,
        Skip,
        SkipAll,
        NoToAll,
        YesToAll,
        Abort,
        Unload,
        UnloadAndNo,
        Wipe,
        Load,
        Open,
        Close,
        Pause,
        NONE = None,
        Ok = OK,
        Proceed = Continue
    }
}
