using System;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.CommandClient.Adapters
{
    /// <summary>
    /// Client-side view of the waste curing manager. The back end serves no waste curing service
    /// (the gRPC schema has none), so every value keeps its default and no change is raised.
    /// </summary>
    public class WasteCuringManagerAdapter : DisposableModelBase, IWasteCuringManagerAdapter
    {
        public WasteCuringManagerAdapter(Channel channel)
        {
            InterfaceRepository.Add(typeof(IWasteCuringManagerAdapter), this);
        }

        public bool PipelineRunning { get; private set; }

        public float DosageUnitsInAccumulators { get; private set; }

        public float DosageUnitsInPipeline { get; private set; }

        public float DosageUnitsAccumulated { get; private set; }

        public float CalculatedWasteCartridgeVolume { get; private set; }

        public bool WasteCureRunning { get; private set; }

        public int WasteContainerLevelRaw { get; private set; }

        public int WasteContainerReferenceLowerRaw { get; private set; }

        public int WasteContainerReferenceUpperRaw { get; private set; }

        public int SideDuty { get; private set; }

        public int TopDuty { get; private set; }

        public DateTime? LastCureTime { get; private set; }

        public float GetDosageUnitsInAccumulator(WasteInlet inlet) => 0;
    }
}
