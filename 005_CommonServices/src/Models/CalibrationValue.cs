/*
 * Pairs a calibration data type with its float value; both are set in the constructor and stay
 * settable afterwards.
 */
using Common.Services.Interfaces;
namespace Common.Services.Models
{
    public class CalibrationValue : ICalibrationValue
    {
        public CalibrationDataType CalName { get; set; }

        public float CalValue { get; set; }

       public CalibrationValue(CalibrationDataType name, float value)
        {
            CalName = name;
            CalValue = value;
        }
        
        
    }
}
