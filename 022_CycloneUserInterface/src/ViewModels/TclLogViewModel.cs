/*
 * Specialises the message-logging view model for the TCL log, with fixed identifiers, the title
 * "TCL Log" and the given logging control and log type.
 */
using Common.Business;
using Cyclone.UserInterface.Interfaces.Controls;

namespace Cyclone.UserInterface.ViewModels
{
  internal class TclLogViewModel : MessageLoggingViewModel
  {
    public TclLogViewModel(ILoggingControl loggingControl, LogType logType) 
      : base("TclLogViewModel", "TclLog", "TCL Log", loggingControl, logType)
    {
    }
  }
}
