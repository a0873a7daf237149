/*
 * Plain settings for a single waste inlet: an unsigned offset and a per-shift dosage unit limit.
 */
using Common.Business.Interfaces.Configuration;

namespace Common.Business.Configuration
{
    public class WasteInletConfiguration: IWasteInletConfiguration
    {
        public uint Offset { get; set; }
        public float MaxDosageUnitsPerShift { get; set; }
    }
}
