/*
 * Status codes, as ints, for the inner, middle and outer roller pumps and for the service station
 * pump.
 */
using Common.Services.Interfaces;

namespace Common.Services
{
    public class WetWastePumpsData : IWetWastePumpsData
    {
        public int RollerPumpInnerStatus { get; set; }
        public int RollerPumpMiddleStatus { get; set; }
        public int RollerPumpOuterStatus { get; set; }
        public int ServiceStationPumpStatus { get; set; }
    }
}
