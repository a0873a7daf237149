/*
 * Steps of a head voltage calibration, numbered explicitly: setting measurement and validation
 * voltages, three measurement and two verification cycles, then Passed (12) or Failed (13).
 */
namespace Common.Services
{
    public enum HeadVoltageCalStatus
    {
        None = 0,
        SettingMeasurementVoltage = 1,
        MeasurementVoltageSet = 2,
        SetMeasurementVoltageFailed = 3,
        SettingValidationVoltage = 4,
        ValidationVoltageSet = 5,
        SetValidationVoltageFailed = 6,
        MeasurementCycle1 = 7,
        MeasurementCycle2 = 8,
        MeasurementCycle3 = 9,
        VerificationCycle1 = 10,
        VerificationCycle2 = 11,
        Passed = 12,
        Failed = 13
    }
}
