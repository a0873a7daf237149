using System.Collections.Generic;

namespace Jaldetia.Devices.Common.Interfaces.PacketTransforms;

/// <summary>
/// One step that turns a packet into another form, such as adding or checking framing.
/// </summary>
public interface IPacketTransform
{
    /// <summary>
    /// Returns the transformed packet; throws <see cref="System.IO.InvalidDataException"/> for a
    /// packet that this step rejects.
    /// </summary>
    IList<byte> Transform(IList<byte> packet);
}
