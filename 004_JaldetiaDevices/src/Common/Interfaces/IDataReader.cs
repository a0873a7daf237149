using System.Threading;
using System.Threading.Tasks;

namespace Jaldetia.Devices.Common.Interfaces;

/// <summary>
/// A device read on request.
/// </summary>
public interface IDataReader
{
    Task<DeviceData> ReadDataAsync(CancellationToken cancellationToken);
}
