/*
 * Specialises MessageLoggingViewModel with fixed identifiers and the title "Firmware Log", passing
 * the logging control and log type through unchanged.
 */
using Common.Business;
using Cyclone.UserInterface.Interfaces.Controls;

namespace Cyclone.UserInterface.ViewModels
{
    internal class FirmwareLogViewModel : MessageLoggingViewModel
    {
        public FirmwareLogViewModel(ILoggingControl loggingControl, LogType logType)
            : base("FirmwareLogViewModel", "FirmwareLog", "Firmware Log", loggingControl, logType) { }
    }
}
