using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jaldetia.Devices.Common.Interfaces.PacketTransforms;

namespace Jaldetia.Devices.Common.PacketTransforms.Hdlc;

/// <summary>
/// The HDLC control bytes: a flag marks each end of a frame, and a flag or escape byte inside
/// the frame is sent as the escape byte followed by the byte XOR 0x20.
/// </summary>
internal static class HdlcBytes
{
    public const byte Flag = 0x7E;
    public const byte Escape = 0x7D;
    public const byte EscapeMask = 0x20;
}

/// <summary>
/// Appends the packet's CRC.
/// </summary>
public class HdlcInsertCrcTransform : IPacketTransform
{
    private readonly ICrcValidator _crcValidator;

    public HdlcInsertCrcTransform(ICrcValidator crcValidator)
    {
        _crcValidator = crcValidator;
    }

    public IList<byte> Transform(IList<byte> packet)
    {
        return packet.Concat(_crcValidator.CalculateCrc(packet)).ToList();
    }
}

/// <summary>
/// Checks and removes the two CRC bytes at the end of the packet.
/// </summary>
public class HdlcRemoveCrcTransform : IPacketTransform
{
    private readonly ICrcValidator _crcValidator;

    public HdlcRemoveCrcTransform(ICrcValidator crcValidator)
    {
        _crcValidator = crcValidator;
    }

    public IList<byte> Transform(IList<byte> packet)
    {
        if (packet.Count < 2)
            throw new InvalidDataException("HDLC packet is too short to hold a CRC");

        var data = packet.Take(packet.Count - 2).ToList();
        if (!_crcValidator.IsValid(data, packet.Skip(data.Count).ToList()))
            throw new InvalidDataException("HDLC packet CRC does not match");

        return data;
    }
}

/// <summary>
/// Puts a flag byte at each end of the packet.
/// </summary>
public class HdlcInsertMarkersTransform : IPacketTransform
{
    public IList<byte> Transform(IList<byte> packet)
    {
        var frame = new List<byte>(packet.Count + 2) { HdlcBytes.Flag };
        frame.AddRange(packet);
        frame.Add(HdlcBytes.Flag);
        return frame;
    }
}

/// <summary>
/// Checks and removes the flag bytes at both ends of the frame.
/// </summary>
public class HdlcRemoveMarkersTransform : IPacketTransform
{
    public IList<byte> Transform(IList<byte> packet)
    {
        if (packet.Count < 2 || packet[0] != HdlcBytes.Flag || packet[packet.Count - 1] != HdlcBytes.Flag)
            throw new InvalidDataException("HDLC frame does not start and end with a flag");

        return packet.Skip(1).Take(packet.Count - 2).ToList();
    }
}

/// <summary>
/// Escapes flag and escape bytes between the frame's first and last (marker) bytes.
/// </summary>
public class HdlcEncodeTransform : IPacketTransform
{
    public IList<byte> Transform(IList<byte> packet)
    {
        var encoded = new List<byte>(packet.Count + 8);
        for (var i = 0; i < packet.Count; i++)
        {
            var value = packet[i];
            var isMarker = i == 0 || i == packet.Count - 1;
            if (!isMarker && (value == HdlcBytes.Flag || value == HdlcBytes.Escape))
            {
                encoded.Add(HdlcBytes.Escape);
                value ^= HdlcBytes.EscapeMask;
            }

            encoded.Add(value);
        }

        return encoded;
    }
}

/// <summary>
/// Undoes <see cref="HdlcEncodeTransform"/>: each escape byte between the frame's first and last
/// bytes is dropped and the byte after it is XORed with 0x20.
/// </summary>
public class HdlcDecodeTransform : IPacketTransform
{
    public IList<byte> Transform(IList<byte> packet)
    {
        var decoded = new List<byte>(packet.Count);
        for (var i = 0; i < packet.Count; i++)
        {
            var value = packet[i];
            if (i > 0 && i < packet.Count - 1 && value == HdlcBytes.Escape)
                value = (byte)(packet[++i] ^ HdlcBytes.EscapeMask);

            decoded.Add(value);
        }

        return decoded;
    }
}
