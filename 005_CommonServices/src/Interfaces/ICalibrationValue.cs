/*
 * One calibration entry: a CalibrationDataType name and its Single value.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface ICalibrationValue
    {
        CalibrationDataType CalName { get; set; }
        Single CalValue { get; set; }

    }
}
