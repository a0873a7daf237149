/*
 * Selects whether heater temperature capture keeps only the first reading or also the difference
 * from that first capture.
 */
using System.ComponentModel;

namespace Common.Business
{
    public enum CaptureHeaterTemperatureLogicTypes
    {
        [Description("Capture heater temperature")] CaptureFirstHeaterTemperatureOnly,
        [Description("Capture heater temperature and calculate the difference between the current capture and the first capture")] CaptureHeaterTemperatureAndCalculateDifference
    }
}
