using System;

namespace Common.Services.Interfaces
{
    /// <summary>Virtual channel and its groups of channels that print together.</summary>
    public interface IVirtualChannelData
    {
        Int32 VirtualChannelId { get; }
        IPrintingTogetherGroup[] PrintingTogetherGroups { get; set; }
    }
}
