using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Jaldetia.Devices.Common.Interfaces;

/// <summary>
/// A device that data can be written to.
/// </summary>
public interface IDataWriter
{
    Task WriteDataAsync(IList<byte> data, CancellationToken cancellationToken);
}
