/*
 * A settable firing waveform record: seven integer timing fields that share a TenNs suffix, a
 * pulse count, a single-precision drop weight, and attached calibration data.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Firing waveform of a material.</summary>
    public interface IWaveformData
    {
        String Name { get; set; }
        Int32 Delay1TenNs { get; set; }
        Int32 Dwell1TenNs { get; set; }
        Int32 Fall1TenNs { get; set; }
        Int32 Hin2TenNs { get; set; }
        Int32 Min2TenNs { get; set; }
        Int32 NumPulses { get; set; }
        Int32 StatesDelayTenNs { get; set; }
        Int32 Width2TenNs { get; set; }
        Single DropWeight { get; set; }
        ICalibrationData CalibrationData { get; set; }
    }
}
