/*
 * A log panel titled "Json Log" that adds no members of its own and passes the logging control and
 * log type straight to MessageLoggingViewModel.
 */
using Common.Business;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Interfaces.Controls;

namespace Cyclone.UserInterface.ViewModels
{
    internal class JsonLogViewModel : MessageLoggingViewModel
    {
        public JsonLogViewModel(ILoggingControl loggingControl, LogType logType)
            : base("JsonLogViewModel", "JsonLog", "Json Log", loggingControl, logType)
        {
        }
    }
}
