/*
 * Describes a named waveform: integer timing fields, a pulse count, a float drop weight and a
 * calibration id.
 */
using System.Diagnostics.CodeAnalysis;

namespace Common.DataAccess.Entities;

public class Waveform : Entity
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
    /// <summary>
    /// DropWeight is the only float column.
    /// </summary>
    public float DropWeight { get; set; }
    public int CalibrationId { get; set; }
}
