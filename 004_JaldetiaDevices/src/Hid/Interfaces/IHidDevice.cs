/*
 * Defines a HID device on top of IDevice, with string vendor and product IDs, report lengths, a
 * settable input-report buffer, and awaitable, cancellable input reads and output writes.
 */
using System.Threading;
using System.Threading.Tasks;
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;

namespace Jaldetia.Devices.Hid.Interfaces;


public interface IHidDevice : IDevice
{
    string ProductId { get; }
    string VendorId { get; }

    int InputReportByteLength { get; }
    int OutputReportByteLength { get; }
    int InputReportBufferSize { get; }

    void FlushReportQueue();
    void SetInputReportBufferSize(int numberOfReports);
    Task<DeviceData> ReadInputReport(CancellationToken cancellationToken);
    Task<bool> WriteOutputReport(byte[] reportBytes, CancellationToken cancellationToken);
}
