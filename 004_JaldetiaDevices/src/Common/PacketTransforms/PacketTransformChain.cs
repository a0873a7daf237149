using System.Collections.Generic;
using System.Linq;
using Jaldetia.Devices.Common.Interfaces.PacketTransforms;

namespace Jaldetia.Devices.Common.PacketTransforms;

/// <summary>
/// Runs its transforms in the order given, each on the output of the one before.
/// </summary>
public class PacketTransformChain : IPacketTransform
{
    private readonly IPacketTransform[] _transforms;

    public PacketTransformChain(params IPacketTransform[] transforms)
    {
        _transforms = transforms;
    }

    public IList<byte> Transform(IList<byte> packet)
    {
        return _transforms.Aggregate(packet, (current, transform) => transform.Transform(current));
    }
}
