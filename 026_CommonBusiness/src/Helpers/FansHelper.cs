/*
 * Builds a per-fan table of RPM threshold coefficients by reading the slope and intercept
 * parameters once per fan type and copying them to each fan id of that type. Two static
 * dictionaries drive it: one gives each fan id its type and display name, the other gives each
 * type the four parameter ids to read. GetFansThresholdsMap requires a parameter manager, reads
 * the values again on every call and keeps nothing between calls.
 */
namespace Common.Business.Helpers;

using Common.Business.Interfaces.Managers;
using Common.Hardware.Printer;
using Common.Services;

using System;
using System.Collections.Generic;

public static class FansHelper
{
    /// <summary>
    /// There are seven ids, 0 to 6. Ids 1 and 4 are named "Spare" yet still receive big-fan
    /// thresholds in the result.
    /// </summary>
    private static readonly Dictionary<int, (FanType Type, string Name)> _fanIdToFanTypeMap = new()
    {
        { 0, (FanType.BigFan, "Model Cooling Fan") },
        { 1, (FanType.BigFan, "Spare") },
        { 2, (FanType.BigFan, "Top Exhaust Fan") },
        { 3, (FanType.BigFan, "Build Chamber Fan") },
        { 4, (FanType.BigFan, "Spare") },
        { 5, (FanType.SmallFan, "HDB 1 Fan") },
        { 6, (FanType.SmallFan, "HDB 2 Fan") },
    };

    /// <summary>
    /// The tuple order (max slope, max intercept, min slope, min intercept) is the order in which
    /// values are read and stored below.
    /// </summary>
    private static readonly Dictionary<FanType, (ParameterIDs MaxThresholdSlope, ParameterIDs MaxThresholdIntercept, ParameterIDs MinThresholdSlope, ParameterIDs MinThresholdIntercept)> _fanTypeToSlopeInterceptThresholdsParamsMap = new()
    {
        { FanType.BigFan, (ParameterIDs.FAN_MaxThreshold_RPM_Slope_BigFans_ID, ParameterIDs.FAN_MaxThreshold_RPM_Intercept_BigFans_ID, ParameterIDs.FAN_MinThreshold_RPM_Slope_BigFans_ID, ParameterIDs.FAN_MinThreshold_RPM_Intercept_BigFans_ID) },
        { FanType.SmallFan, (ParameterIDs.FAN_MaxThreshold_RPM_Slope_SmallFans_ID, ParameterIDs.FAN_MaxThreshold_RPM_Intercept_SmallFans_ID, ParameterIDs.FAN_MinThreshold_RPM_Slope_SmallFans_ID, ParameterIDs.FAN_MinThreshold_RPM_Intercept_SmallFans_ID) },
    };

    public static FanThresholdsMap GetFansThresholdsMap(IParameterManager parameterManager)
    {
        if (parameterManager == null)
            throw new ArgumentNullException(nameof(parameterManager));

        // Reading per type first costs four reads per type, eight in all, instead of four per fan.
        var paramsSet = new Dictionary<FanType, (float maxThresholdSlope, float maxThresholdIntercept, float minThresholdSlope, float minThresholdIntercept)>();
        foreach (KeyValuePair<FanType, (ParameterIDs MaxThresholdSlope, ParameterIDs MaxThresholdIntercept, ParameterIDs MinThresholdSlope, ParameterIDs MinThresholdIntercept)> pair in _fanTypeToSlopeInterceptThresholdsParamsMap)
        {
            paramsSet.Add(pair.Key, (
            parameterManager.GetFloatValue(pair.Value.MaxThresholdSlope, bypassCache: true),
            parameterManager.GetFloatValue(pair.Value.MaxThresholdIntercept, bypassCache: true),
            parameterManager.GetFloatValue(pair.Value.MinThresholdSlope, bypassCache: true),
            parameterManager.GetFloatValue(pair.Value.MinThresholdIntercept, bypassCache: true)));
        }

        var map = new FanThresholdsMap();
        foreach (KeyValuePair<int, (FanType, string)> pair in _fanIdToFanTypeMap)
        {
            // Each entry holds the fan's name followed by max slope, max intercept, min slope and
            // min intercept. For example, id 5 gets "HDB 1 Fan" with the small-fan values. The
            // paramsSet indexer would throw if a fan's type had no entry in the parameter map.
            map.Add(
            pair.Key,
            (pair.Value.Item2,
            paramsSet[pair.Value.Item1].maxThresholdSlope,
            paramsSet[pair.Value.Item1].maxThresholdIntercept,
            paramsSet[pair.Value.Item1].minThresholdSlope,
            paramsSet[pair.Value.Item1].minThresholdIntercept));
        }

        return map;
    }

    public enum FanType
    {
        BigFan,
        SmallFan
    }
}
