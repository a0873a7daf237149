/*
 * Read-only, versioned settings for waste curing: shift, logging and curing intervals, a
 * dosage-unit threshold, three waste inlets, volume and percentage limits, per-channel drop
 * volumes, a scaling factor and a pipeline log level.
 */
using System;
using Common.Hardware.Interfaces.Configuration;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Interfaces.Configuration
{
    public interface IWasteCuringConfiguration : IVersionedConfiguration
    {
        string Comment { get; }
        TimeSpan ShiftInterval { get; }
        float DosageUnitThreshold { get; }
        IWasteInletConfiguration ServiceStationHighRateInlet { get; }
        IWasteInletConfiguration ServiceStationLowRateInlet { get; }
        IWasteInletConfiguration RollerInlet { get; }
        int MaxWasteVolume { get; }
        float RollerWastePercentage { get; }
        /// <summary>
        /// Indexed by channel; the interface fixes no length.
        /// </summary>
        float[] DropVolumeByChannelMl { get; }
        TimeSpan LogInterval { get; }
        TimeSpan MaxCureInterval { get; }
        TimeSpan PipelineEmptyContinueTime { get; }
        float ScalingFactor { get; }

        LogLevel PipelineLogLevel { get; }
    }

    /// <summary>
    /// One inlet, with an offset and a per-shift dosage cap; each of the three inlet properties
    /// above returns one.
    /// </summary>
    public interface IWasteInletConfiguration
    {
        uint Offset { get; }
        float MaxDosageUnitsPerShift { get; }
    }
}
