/*
 * Adds data reading and writing to a port, plus Connect at a baud rate and a cancellable
 * send-and-receive returning DeviceData.
 */
using System.Threading;
using System.Threading.Tasks;
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;

namespace Jaldetia.Devices.Ports.Interfaces;

public interface ISerialPort : IPort, IDataWriter, IDataReader
{
    void Connect(int baudRate);
    Task<DeviceData> SendAndReceive(byte[] data, CancellationToken cancellationToken);
}
