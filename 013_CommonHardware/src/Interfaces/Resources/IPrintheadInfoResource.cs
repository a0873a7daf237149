/*
 * A per-slot printhead record returned by IPrinter.GetPrintheadInfo. It stores install and replace
 * times both as raw uint timestamps and as DateTime, along with location, two on-time counters and
 * separate odd and even logical head info, and is compared with IsEqual.
 */
using System;

namespace Common.Hardware.Interfaces.Resources
{
    public interface IPrintheadInfoResource : IResource
    {
        uint Programmed { get; set; }

        uint InstalledTimestamp { get; set; }

        uint ReplacedTimestamp { get; set; }

        int Location { get; set; }

        uint OnSeconds1 { get; set; }

        uint OnSeconds2 { get; set; }

        ILogicalPrintheadInfoResource OddHeadInfo { get; set; }

        ILogicalPrintheadInfoResource EvenHeadInfo { get; set; }

        DateTime InstalledTime { get; set; }

        DateTime ReplacedTime { get; set; }

        bool IsEqual(IPrintheadInfoResource hdbInfo);
    }
}
