using Newtonsoft.Json;

namespace Common.Services
{
    /// <summary>
    /// Specifies the printer state
    /// </summary>  
    public enum QuavaVioPrinterState
    {
        /// <summary>
        /// Idle is zero and is therefore the default state.
        /// </summary>
        Idle,
        PrePrint,
        Printing,
        Stopping,
        Stopped,
        Pausing,
        Paused,
    }
}
