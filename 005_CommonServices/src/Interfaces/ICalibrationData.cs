/*
 * Named calibration set holding per-channel Vpp and drop weight arrays, Vpp bounds, and getters
 * that take a channel.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface ICalibrationData
    {
        string Name { get; set; }
        Single[] PrintHeadVppArr { get; set; }
        Single[] PrintheadDropWeightArr { get; set; }
        Single MinPrintHeadVppValue { get; set; }
        Single MaxPrintHeadVppValue { get; set; }
        Single GetVpp(int ch);
        Single GetDropWeight(int ch);
    }
}
