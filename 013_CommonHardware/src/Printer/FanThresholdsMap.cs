/*
 * Maps an integer key to a fan description and two slope and intercept pairs, one for upper
 * thresholds and one for lower; it adds nothing of its own to the dictionary.
 */
using System.Collections.Generic;
using Common.Hardware.Services;
using Common.Services;
using Common.Utilities;
using Common.Utilities.Configurations;
using Common.Utilities.Converters;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities.IO;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Serialization;
using LogLevel = Jaldetia.Common.Utilities.Logging.LogLevel;

namespace Common.Hardware.Printer
{
    public class FanThresholdsMap : Dictionary<int, (string FanDescription, float UpperThresholdsSlope, float UpperThresholdsIntercept, float LowerThresholdsSlope, float LowerThresholdsIntercept)>
    {
    }
}
