/*
 * Waste curing unit snapshot: presence, top and bottom reference readings, the raw level reading,
 * the level percent, and side and top duty values.
 */
using Common.Services.Interfaces;

namespace Common.Services
{
    public class WasteCuringData : IWasteCuringData
    {
        public bool Present { get; set; }
        public int LevelTopReferenceReading { get; set; }
        public int LevelBottomReferenceReading { get; set; }
        public int LevelReading { get; set; }
        public int LevelPercent { get; set; }
        public int SideDuty { get; set; }
        public int TopDuty { get; set; }
    }
}
