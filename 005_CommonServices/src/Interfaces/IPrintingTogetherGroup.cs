using System;

namespace Common.Services.Interfaces
{
    /// <summary>Channels that print together.</summary>
    public interface IPrintingTogetherGroup
    {
        UInt32[] Channels { get; }
    }
}
