/*
 * Holds fixed message texts and small formatters that build readable test-result strings from ids,
 * measured values and limits. Each method only interpolates its arguments and keeps no state.
 */
namespace Common.Business.Helpers;

using Common.Services;

using System.Collections.Generic;

public static class BitMessages
{
    public const string AllCalibParamsAreEqualToDefaultValues = "All calibration parameters are equal to default values.";
    public const string TheFollowingDbParamsHaveWrongValues = "Fans parameters values are incorrect.";

    /// <summary>
    /// ParameterIDs values are interpolated through enum formatting, so a defined member appears by
    /// its name rather than its number.
    /// </summary>
    public static string DifferentFwAndDbValues(ParameterIDs parameterId, string dbValue, string fwValue)
    {
        return $"Different values: {parameterId}; DB Value = {dbValue}, FW Value = {fwValue}";
    }

    public static string LiquidLevelSensorReadingIsOutOfRange(int sensorId, int sensorValue, int minValue, int maxValue)
    {
        return $"Liquid-level sensor {sensorId} reading is out of range (value: {sensorValue}). Valid Range: {minValue}-{maxValue}.";
    }

    public static string DbValueIsNotInRange(ParameterIDs parameterId, string dbValue, string minValue, string maxValue)
    {
        return $"Value is not in range for: {parameterId}; DB Value = {dbValue}, Range = [{minValue},{maxValue}]";
    }

    public static string ParameterValueAndExpectedValue(ParameterIDs parameterId, string dbValue, string expectedValue)
    {
        return $"{parameterId}: Current = {dbValue}, Expected = {expectedValue}";
    }

    /// <summary>
    /// Names are joined with a bare comma and no space, so ["A", "B"] gives "Fan(s) turning off too
    /// slow: A,B". An empty list leaves only the prefix.
    /// </summary>
    public static string TurnOffFansTimeoutExceeded(IList<string> fansNames)
    {
        return "Fan(s) turning off too slow: " + string.Join(",", fansNames);
    }

    public static string FanSpeedIsNotInRange(string fanName, int dutyCycle, int rpm, int minRpm, int maxRpm)
    {
        return $"{fanName} speed not in range: Tested duty cycle = {dutyCycle}, Resulting RPM = {rpm}, Expected range = [{minRpm},{maxRpm}]";
    }

    /// <summary>
    /// For example, 3 and 100 give "3 of 100 attempts failed". The caller supplies both counts.
    /// </summary>
    public static string HeadboardConnectionToMainboardFailed(int numberOfFailures, int numberOfRWCycles)
    {
        return $"{numberOfFailures} of {numberOfRWCycles} attempts failed";
    }
}
