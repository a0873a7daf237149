/*
 * Filters and writes the repository's counters. The category and sub-category lookups narrow the
 * full list from GetCounters step by step, and the counter value views return those same arrays.
 * Each typed setter goes through one private method that finds the counter and hands the value,
 * boxed as object, to UpdateCounter.
 */
using Common.DataAccess.Entities;
using Jaldetia.Common.Utilities.Logging;
using System.Linq;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.DataAccess.Repositories
{
    public partial class ParameterRepository
    {
        /// <summary>
        /// The counters of GetCounters in the given category.
        /// </summary>
        public ICounter[] GetCounters(CountersCategory category) =>
            GetCounters().Where(counter => counter.Category == category).ToArray();

        /// <summary>
        /// Filters the category result a second time, so a counter must match both the category and
        /// the sub-category; no match gives an empty array.
        /// </summary>
        public ICounter[] GetCounters(CountersCategory category, CountersSubCategory subCategory) =>
            GetCounters(category).Where(counter => counter.SubCategory == subCategory).ToArray();

        /// <summary>
        /// Every counter is also its own counter value.
        /// </summary>
        public ICounterValue[] GetCounterValues() => GetCounters();

        /// <summary>
        /// The ICounter[] result is returned as ICounterValue[] through array covariance, so the
        /// caller gets the same array.
        /// </summary>
        public ICounterValue[] GetCounterValues(CountersCategory category) => GetCounters(category);

        public ICounterValue[] GetCounterValues(CountersCategory category, CountersSubCategory subCategory) =>
            GetCounters(category, subCategory);

        /// <summary>
        /// Stored as the value's text, as SetFloatCountersValue does; GetCountersValue reads it back.
        /// </summary>
        public ResponseCode SetBooleanCountersValue(CounterIDs counterType, bool value) =>
            SetCountersValue(counterType, value);

        public ResponseCode SetStringCountersValue(CounterIDs counterType, string value) =>
            SetCountersValue(counterType, value);

        /// <summary>
        /// Shared path of the typed setters: the value arrives boxed, and its type decides nothing
        /// here.
        /// </summary>
        private ResponseCode SetCountersValue(CounterIDs counterType, object value)
        {
            Counter counter = this.GetCounterForSetValue(counterType);
            // An unknown counter ID is logged and reported as ResponseCode.Exception, and nothing
            // is written.
            if (counter == null)
            {
                Logger.Log(LogLevel.Error, $"Counter {counterType} does not exist!");
                return ResponseCode.Exception;
            }

            // The response code of UpdateCounter goes back to the caller unchanged.
            return this.UpdateCounter(counter, value);
        }
    }
}
