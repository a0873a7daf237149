/*
 * USB traffic logging pane that passes fixed name strings, the given logging control and the log
 * type to MessageLoggingViewModel, and adds no behaviour of its own.
 */
using Common.Business;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces.Controls;
using Cyclone.UserInterface.Views;
using Jaldetia.Common.Utilities;
using System.Windows;

namespace Cyclone.UserInterface.ViewModels
{
    internal class UsbTrafficViewModel : MessageLoggingViewModel
    {
        public UsbTrafficViewModel(ILoggingControl loggingControl, LogType logType)
                                    : base("UsbTrafficViewModel", "UsbTraffic", "USB Traffic", loggingControl, logType)
        {
        }
    }
}
