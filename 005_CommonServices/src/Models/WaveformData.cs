/*
 * A settable record of a waveform: its name, the timing integers, pulse count, drop weight and a
 * reference to calibration data.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class WaveformData : IWaveformData
    {
        public string Name { get; set; }
        public int Delay1TenNs { get; set; }
        public int Dwell1TenNs { get; set; }
        public int Fall1TenNs { get; set; }
        public int Hin2TenNs { get; set; }
        public int Min2TenNs { get; set; }
        public int NumPulses { get; set; }
        public int StatesDelayTenNs { get; set; }
        public int Width2TenNs { get; set; }
        public float DropWeight { get; set; }
        public ICalibrationData CalibrationData { get; set; }
    }
}
