/*
 * Parameters and counters are keyed by ID enums; reads come singly, by category, by category and
 * subcategory, or all at once, and parameter and counter writes return a ResponseCode.
 */
using Common.DataAccess.Entities;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Parameters, counters and calibrations of the back end.
    /// </summary>
    public interface IParameterManagerAdapter
    {
        IParameter[] GetParameters();
        /// <summary>
        /// bypassCache defaults to false on every overload and write that has it.
        /// </summary>
        IParameter[] GetParameters(Category category, SubCategory subCategory, bool bypassCache = false);
        IParameter[] GetParameters(Category category, bool bypassCache = false);
        int GetIntegerValue(ParameterIDs parameterType);
        IParameter GetParameter(ParameterIDs parameterType);
        /// <summary>
        /// Returns object, so the caller must cast to the parameter's type; GetIntegerValue returns
        /// int for the same key type.
        /// </summary>
        object GetValue(ParameterIDs parameterType, bool bypassCache = false);
        ResponseCode SetParameters(IParameter[] parameters, bool bypassCache = false);
        ParametersHistory[] GetHistory(ParameterIDs parameterType);
        ResponseCode SetCounters(ICounter[] counters);
        ICounter GetCounter(CounterIDs counterType);
        ICounter[] GetCounters();
        ResponseCode ResetCounterClearAlert(ICounter[] counters);
        int AddUpdateCalibration(ICalibrationData calibrationData, bool bypassCache = false);
        void DeleteCalibration(string calibrationName, bool bypassCache = false);
        ICalibrationData[] GetCalibrations();
        void ClearDatabase();
    }
}
