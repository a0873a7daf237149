/*
 * Joins a port with device-data reading and writing, connecting at a given baud rate and writing
 * byte lists.
 */
using System.Collections.Generic;
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;

namespace Jaldetia.Devices.Ports.Interfaces;

public interface IPollingSerialPort : IPort, IDeviceDataReader, IDataWriter
{
    void Connect(int baudRate);
    void WriteData(IList<byte> bytes);
}
