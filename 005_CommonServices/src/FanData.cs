/*
 * Per-zone fan reading with duty cycle, measured RPM and its lower and upper RPM limits. Nothing
 * here enforces the limits.
 */
using Common.Services.Interfaces;

namespace Common.Services
{
    public class FanData : IFanData
    {
        public int Zone { get; set; }
        public int DutyCycle { get; set; }
        public int  Rpm { get; set; }
        public int LowerRpmLimit { get; set; }
        public int UpperRpmLimit { get; set; }
    }
}
