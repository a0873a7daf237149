using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.DataBase;
using System;

namespace Common.Business.Interfaces.Factories
{
    /// <summary>
    /// Factory for Counters.
    /// </summary>
    public interface ICounterFactory
    {
        /// <summary>
        /// Creates counters if the counter object doesn't exist.
        /// </summary>
        public ICounter CreateCounter<T>(
            CounterIDs parameterType,
            string description,
            CountersCategory category,
            CountersSubCategory subCategory,
            Units units,
            string fwName,
            string wizardName,
            AccessRights accessRights,
            bool factoryUpdate,
            T value,
            T defaultValue,
            T minValue,
            T maxValue,
            bool doCopy,
            int threshold,
            int lastSystemOnTime,
            int lastPrintTime,
            DateTime lastUpdatedTime);

        /// <summary>
        /// Creates counters if the counter object doesn't exist.
        /// </summary>
        public ICounter CreateCounter<T>(
            CounterIDs parameterType,
            string description, 
            CountersCategory category,
            CountersSubCategory subCategory,
            Units units,
            string fwName,
            string wizardName,
            AccessRights accessRights,
            bool factoryUpdate,
            T value,
            T defaultValue,
            bool doCopy,
            int threshold,
            int lastSystemOnTime,
            int lastPrintTime,
            DateTime lastUpdatedTime);
    }
}
