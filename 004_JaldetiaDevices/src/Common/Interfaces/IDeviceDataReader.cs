using System;

namespace Jaldetia.Devices.Common.Interfaces;

/// <summary>
/// A device read continuously in the background; each read raises DataAvailable.
/// </summary>
public interface IDeviceDataReader
{
    event EventHandler<DataEventArgs> DataAvailable;

    bool IsReadingData { get; }

    void StartReadingData();
    void StopReadingData();
}
