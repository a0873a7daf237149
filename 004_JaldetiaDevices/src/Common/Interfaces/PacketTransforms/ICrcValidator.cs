using System.Collections.Generic;

namespace Jaldetia.Devices.Common.Interfaces.PacketTransforms;

/// <summary>
/// Calculates the CRC bytes of a packet and checks received ones.
/// </summary>
public interface ICrcValidator
{
    IList<byte> CalculateCrc(IList<byte> data);

    bool IsValid(IList<byte> data, IList<byte> crc);
}
