/*
 * Holds one reading of waste container state: fill level in percent and raw weight, the presence,
 * almost-full and full flags, and the LoadCellAtoD reading. It also carries two pump status
 * integers and a load-cell-disconnected flag. It can be built from individual values or copied
 * from any IWetWasteInfo, and since every property is get-only, the values are fixed once
 * constructed.
 */
using Common.Services.Interfaces;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Services.Models
{
    public class WetWasteInfoModel : ModelBase, IWetWasteInfo
    {
        public WetWasteInfoModel(int wetWasteWeightInPercent, bool wetWasteInPlace, bool wetWasteAlmostFull, bool wetWasteFull, int loadCellAtoD, int wetWasteWeight, int rollerPumpStatus, int serviceStationPumpStatus, bool wasteLoadCellDisconnected)
        {
            WetWasteWeightInPercent = wetWasteWeightInPercent;
            WetWasteInPlace = wetWasteInPlace;
            WetWasteAlmostFull = wetWasteAlmostFull;
            WetWasteFull = wetWasteFull;
            LoadCellAtoD = loadCellAtoD;
            WetWasteWeight = wetWasteWeight;
            RollerPumpStatus = rollerPumpStatus;
            ServiceStationPumpStatus = serviceStationPumpStatus;
            WasteLoadCellDisconnected = wasteLoadCellDisconnected;
        }

        public WetWasteInfoModel(Services.Interfaces.IWetWasteInfo wetWasteInfo)
        {
            // Each value is copied once, so later changes in the source object are not reflected
            // here.
            WetWasteWeightInPercent = wetWasteInfo.WetWasteWeightInPercent;
            WetWasteInPlace = wetWasteInfo.WetWasteInPlace;
            WetWasteAlmostFull = wetWasteInfo.WetWasteAlmostFull;
            WetWasteFull = wetWasteInfo.WetWasteFull;
            LoadCellAtoD = wetWasteInfo.LoadCellAtoD;
            WetWasteWeight = wetWasteInfo.WetWasteWeight;
            RollerPumpStatus = wetWasteInfo.RollerPumpStatus;
            ServiceStationPumpStatus = wetWasteInfo.ServiceStationPumpStatus;
            WasteLoadCellDisconnected = wetWasteInfo.WasteLoadCellDisconnected;
        }

        public int WetWasteWeightInPercent { get; }
        public bool WetWasteInPlace { get; }
        public bool WetWasteAlmostFull { get; }
        public bool WetWasteFull { get; }
        public bool WasteLoadCellDisconnected { get; }
        public int LoadCellAtoD { get; }
        public int WetWasteWeight { get; }
        public int RollerPumpStatus { get; }
        public int ServiceStationPumpStatus { get; }

        /// <summary>
        /// Returns this object as its interface; JsonIgnore keeps Json.NET from serializing the
        /// object a second time through this self-reference.
        /// </summary>
        [JsonIgnore]
        public IWetWasteInfo WetWasteInfo => this;
    }
}
