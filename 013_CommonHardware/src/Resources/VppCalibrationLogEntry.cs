/*
 * Records a Vpp calibration value in millivolts with its Unix timestamp and the DateTime derived
 * from it.
 */
using Common.Utilities;
using Common.Hardware.Interfaces.Resources;
using System;

namespace Common.Hardware.Resources
{
  public class VppCalibrationLogEntry : Resource, IVppCalibrationLogEntry
  {
    public VppCalibrationLogEntry()
    {
    }

    public VppCalibrationLogEntry(int millivolts, uint timestamp)
    {
      Millivolts = millivolts;
      Timestamp = timestamp;
      Time = UnixTimeConverter.GetTimeFromUnixTimestamp(timestamp);
    }
    public int Millivolts { get; set; }
    public uint Timestamp { get; set; }
    public DateTime Time { get; set; }

    /// <summary>
    /// Null is never equal, and only Millivolts and the raw Timestamp are compared; Time is derived
    /// once in the constructor and ignored here.
    /// </summary>
    public bool IsEqual(IVppCalibrationLogEntry? headInfo)
    {
      if (headInfo == null)
        return false;
      return Millivolts == headInfo.Millivolts && Timestamp == headInfo.Timestamp;
    }
  }
}
