/*
 * Extends IDevice with a settable baud rate and a read-only port name.
 */
using Jaldetia.Devices.Common.Interfaces;

namespace Jaldetia.Devices.Ports.Interfaces;

public interface IPort : IDevice
{
    int BaudRate { get; set; }
    string PortName { get; }
}
