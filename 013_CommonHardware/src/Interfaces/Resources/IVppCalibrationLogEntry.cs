/*
 * A Vpp calibration entry in millivolts, with its time stored both as a uint timestamp and as a
 * DateTime.
 */
using System;

namespace Common.Hardware.Interfaces.Resources
{
    public interface IVppCalibrationLogEntry : IResource
    {
        int Millivolts { get; set; }

        uint Timestamp { get; set; }

        DateTime Time { get; set; }

        bool IsEqual(IVppCalibrationLogEntry headInfo);
    }
}
