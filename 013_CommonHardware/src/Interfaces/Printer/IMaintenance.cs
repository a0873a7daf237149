/*
 * A read-only snapshot of service station, waste container, wet waste and pump readings that
 * raises property change notifications. Apart from the WasteContainerLevelPercent setter, Update
 * is the only member that takes input, and it takes a JSON token.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IMaintenance : INotifyPropertyChanged
    {
        bool ServiceStationOpen { get; }

        bool WasteContainerPresent { get; }

        int WasteContainerLevelRaw { get; }

        int WasteContainerReferenceLower { get; }

        int WasteContainerReferenceUpper { get; }

        int WasteContainerLevelPercent { get; set; }

        int WasteLedDutyCycleSide { get; }

        int WasteLedDutyCycleTop { get; }

        bool WetWasteContainerFull { get; }

        bool WetWasteContainerSync { get; }

        bool WetWasteDoorOpen { get; }

        int WetWasteLoadcell { get; }

        int RollerPumpStatus { get; }

        int ServiceStationPumpStatus { get; }

        IList<int> PumpSpeeds { get; }


        /// <summary>
        /// Update is declared here directly, while the sibling status interfaces get it through
        /// IUpdatable.
        /// </summary>
        void Update(JToken safetyToken);
    }
}
