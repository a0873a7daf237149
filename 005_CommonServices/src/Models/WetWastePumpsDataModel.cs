/*
 * Holds the status integers of the three roller pumps and the service station pump. It is built
 * from individual values or copied from any IWetWastePumpsData, and every property is get-only, so
 * the values are fixed once constructed.
 */
using Common.Services.Interfaces;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Services.Models
{
    public class WetWastePumpsDataModel : ModelBase, IWetWastePumpsData
    {
        public WetWastePumpsDataModel(int rollerPumpInnerStatus, int rollerPumpMiddleStatus, int rollerPumpOuterStatus, int serviceStationPumpStatus)
        {
            RollerPumpInnerStatus = rollerPumpInnerStatus;
            RollerPumpMiddleStatus = rollerPumpMiddleStatus;
            RollerPumpOuterStatus = rollerPumpOuterStatus;
            ServiceStationPumpStatus = serviceStationPumpStatus;
        }

        public WetWastePumpsDataModel(Services.Interfaces.IWetWastePumpsData wetWastePumpsData)
        {
            // Each status is copied once, so later changes in the source object are not reflected
            // here.
            RollerPumpInnerStatus = wetWastePumpsData.RollerPumpInnerStatus;
            RollerPumpMiddleStatus = wetWastePumpsData.RollerPumpMiddleStatus;
            RollerPumpOuterStatus = wetWastePumpsData.RollerPumpOuterStatus;
            ServiceStationPumpStatus = wetWastePumpsData.ServiceStationPumpStatus;
        }

        public int RollerPumpInnerStatus { get; }
        public int RollerPumpMiddleStatus { get; }
        public int RollerPumpOuterStatus { get; }
        public int ServiceStationPumpStatus { get; }
    }
}
