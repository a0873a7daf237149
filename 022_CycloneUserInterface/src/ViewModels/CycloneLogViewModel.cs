using Cyclone.UserInterface.Interfaces.Controls;
using Common.Business;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// CycloneLogs View model
    /// </summary>
    internal class CycloneLogViewModel : MessageLoggingViewModel 
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CycloneLogViewModel(ILoggingControl loggingControl, LogType logType)
            : base("CycloneLogViewModel", "CycloneLog", "Cyclone Log",loggingControl, logType)
        {

        }
    }
}
