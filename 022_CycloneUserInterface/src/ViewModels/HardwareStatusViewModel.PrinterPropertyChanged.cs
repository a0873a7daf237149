using System.ComponentModel;
using Common.CommandClient.Interfaces;

namespace Cyclone.UserInterface.ViewModels
{
    public partial class HardwareStatusViewModel
    {
        /// <summary>
        /// Relays a printer property change under this view model's name for it; a change of the
        /// connection also re-evaluates the usage command.
        /// </summary>
        private void OnPrinterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IPrinterAdapter.IsConnected):
                    NotifyPropertyChanged(nameof(PrinterIsConnected));
                    RunOnDispatcher(() => _updateUsageCommand?.RaiseCanExecuteChanged());
                    break;
                case nameof(IPrinterAdapter.Status):
                    NotifyPropertyChanged(nameof(PrinterStatus));
                    break;
                case nameof(IPrinterAdapter.Version):
                    NotifyPropertyChanged(nameof(PrinterVersion));
                    break;
                default:
                    NotifyPropertyChanged(e.PropertyName);
                    break;
            }
        }
    }
}
