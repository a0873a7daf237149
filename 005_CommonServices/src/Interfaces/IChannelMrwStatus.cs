/*
 * Settable per-channel state: MRW state, total and current travel counts, material objective,
 * intended usage and a Single in-transition weight counter.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IChannelMrwStatus
    {
        MrwState CurrentMrwState { get; set; }
        UInt32 MrwTotalTravels { get; set; }
        UInt32 MrwCurrentTravels { get; set; }
        Int32 MrwMaterialObjective { get; set; }
        Boolean MrwHowRequired { get; set; }
        ChannelType IntendedUsageType { get; set; }
        Single CalculatedChannelInTransitionWeightCounterMg { get; set; }
    }
}
