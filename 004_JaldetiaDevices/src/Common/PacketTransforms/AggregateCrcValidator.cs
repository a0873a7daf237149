using System.Collections.Generic;
using System.Linq;
using Jaldetia.Devices.Common.Interfaces.PacketTransforms;

namespace Jaldetia.Devices.Common.PacketTransforms;

/// <summary>
/// The HDLC frame check sequence (CRC-16/X.25: reflected polynomial 0x8408, start 0xFFFF, result
/// inverted), given low byte first.
/// </summary>
public class AggregateCrcValidator : ICrcValidator
{
    private const ushort Polynomial = 0x8408;

    public IList<byte> CalculateCrc(IList<byte> data)
    {
        var crc = (ushort)~data.Aggregate((ushort)0xFFFF, Update);
        return new[] { (byte)crc, (byte)(crc >> 8) };
    }

    public bool IsValid(IList<byte> data, IList<byte> crc)
    {
        return CalculateCrc(data).SequenceEqual(crc);
    }

    private static ushort Update(ushort crc, byte value)
    {
        crc ^= value;
        for (var bit = 0; bit < 8; bit++)
            crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ Polynomial) : (ushort)(crc >> 1);

        return crc;
    }
}
