using System;
using System.ComponentModel;

namespace Common.Business.Interfaces.Managers
{
    /// <summary>
    /// Handles the waste curing pipeline
    /// </summary>
    public interface IWasteCuringManager : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// <c>true</c> if cure cycle is running
        /// </summary>
        bool PipelineRunning { get; }

        /// <summary>
        /// amount of dosage units in either pipeline, dirty waste bottle or both
        /// </summary>
        float DosageUnitsInAccumulators { get; }

        /// <summary>
        /// amount of dosage units that are used to cure
        /// </summary>
        float DosageUnitsInPipeline { get; }

        /// <summary>
        /// dosage units that have been accumulated with out a cure cycle running
        /// i.e. the QUE for the cure cycle
        /// </summary>
        float DosageUnitsAccumulated { get; }

        /// <summary>
        /// Gets the calculated waste cartridge volume in ML.
        /// </summary>
        /// <value>
        /// The calculated waste cartridge volume in ML.
        /// </value>
        float CalculatedWasteCartridgeVolume { get; }

        /// <summary>
        /// <c>true</c> if the system is running the sequence which cures the waste (FlowLoop.Initalize, Clean, or SealHeads)
        /// </summary>
        bool WasteCureRunning { get; }

        /// <summary>
        /// floating average a2d of the dirty waste contents.  Lower a2d means more liquid
        /// Meaning the container is more full.
        /// </summary>
        int WasteContainerLevelRaw { get; }

        /// <summary>
        /// reference floating average a2d of the dirty waste contents for lower amount.
        /// </summary>
        int WasteContainerReferenceLowerRaw { get; }

        /// <summary>
        /// reference floating average a2d of the dirty waste contents for higher amount.
        /// </summary>
        int WasteContainerReferenceUpperRaw { get; }

        /// <summary>
        /// the duty % that USMT thought was the side if the bulkhead.  Unusual if not 50%
        /// </summary>
        int SideDuty { get; }

        /// <summary>
        /// the duty % that USMT thought was the top if the bulkhead.  Unusual if not 50%
        /// </summary>
        int TopDuty { get; }

        /// <summary>
        /// DateTime of the most recent cure
        /// </summary>
        /// <value>
        /// The last cure time.
        /// </value>
        DateTime? LastCureTime { get; }

        /// <summary>
        /// Dosage units held in the accumulator of one waste inlet. DosageUnitsInAccumulators
        /// covers the total.
        /// </summary>
        float GetDosageUnitsInAccumulator( Hardware.WasteInlet inlet );

        /// <summary>
        /// Registers the notification events from the printer.
        /// </summary>
        void RegisterToPrinter();
    }
}
