/*
 * Settable channel fields: weights, expected material, status, compatible material ids, and a list
 * of (CartridgeIndex, Int32) tuples named for cartridges in transition.
 */
using System;
using System.Collections.Generic;

namespace Common.Services.Interfaces
{
    public interface IChannelBase
    {
        Int32 TotalWeight { get; set; }
        Int32 InitialWeightMg { get; set; }
        String ExpectedMaterial { get; set; }
        ChannelErrorStatus CurrentChannelStatus { get; set; }
        IEnumerable<Int32> CompatibleMaterialIDs { get; set; }
        List<(CartridgeIndex, Int32)> RelatedCartridgesInTransitionInfoListForQt { get; set; }
    }
}
