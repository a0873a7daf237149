/*
 * Read-only, observable contract over waste curing: dosage totals, raw container level with lower
 * and upper references, duty values and a nullable last cure time.
 */
using System;
using System.ComponentModel;
using Common.Hardware;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's waste curing pipeline.
    /// </summary>
    public interface IWasteCuringManagerAdapter : INotifyPropertyChanged
    {
        bool PipelineRunning { get; }
        float DosageUnitsInAccumulators { get; }
        float DosageUnitsInPipeline { get; }
        float DosageUnitsAccumulated { get; }
        float CalculatedWasteCartridgeVolume { get; }
        bool WasteCureRunning { get; }
        int WasteContainerLevelRaw { get; }
        int WasteContainerReferenceLowerRaw { get; }
        int WasteContainerReferenceUpperRaw { get; }
        int SideDuty { get; }
        int TopDuty { get; }
        DateTime? LastCureTime { get; }
        /// <summary>
        /// Takes a WasteInlet to read one inlet's dosage value.
        /// </summary>
        float GetDosageUnitsInAccumulator(WasteInlet inlet);
    }
}
