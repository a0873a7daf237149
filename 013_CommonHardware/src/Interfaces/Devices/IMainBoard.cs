/*
 * Main board contract that joins initialization, message sending and property change notification
 * with USB connection state, the polled USB device behind it, reconnection, and the registering
 * and removing of component clients.
 */
using System.ComponentModel;

using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;

using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Devices
{
    public interface IMainBoard : IInitializable, IMessageSender, INotifyPropertyChanged
    {
        bool IsConnected { get; }

        IPollingUsbDevice MainBoardDevice { get; }

        void DisableUsb();

        void Uninitialize();

        void Reconnect();

        void RegisterToMainBoardClients(IPrinterComponentClient client);

        void RemoveFromMainBoardClients(IPrinterComponentClient client);

        bool DuringReconnection { get; }
    }
}
