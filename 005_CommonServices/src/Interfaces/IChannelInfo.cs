/*
 * Read-only channel view that adds usage, destination head, IsInMrw and usability flags to the
 * settable IChannelBase fields, with change notification.
 */
using System;
using System.ComponentModel;

namespace Common.Services.Interfaces
{
    public interface IChannelInfo : INotifyPropertyChanged, IChannelBase
    {
        Int32 ExpectedMaterialId { get; }
        ChannelType Usage { get; }
        Int32 DestinationHead { get; }
        LogicalHeadType DestinationLogicalHead { get; }
        Boolean IsInMrw { get; }
        Boolean IsChannelUsable { get; }
        Boolean AllChannelCartridgesEnabled { get; }
    }
}
