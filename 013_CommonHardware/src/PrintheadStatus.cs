using System.ComponentModel;

namespace Common.Hardware
{
    /// <summary>
    /// Is printhead installed or not 
    /// </summary>
    [Description("Is printhead installed or not")]
    public enum PrintheadStatus
    {
        /// <summary>
        /// no printhead has yet been installed
        /// </summary>
        Unknown,
        /// <summary>
        /// printhead not installed
        /// </summary>
        Missing,
        /// <summary>
        /// printhead is installed
        /// </summary>
        Present,
        Enabled,
        Disabled,
        ErrorShutoff,
        BinOpenError,
        Changing,
        ErrorInSsPick
    }
}
