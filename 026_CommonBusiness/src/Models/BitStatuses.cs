/*
 * Mutable status shared during a BIT run: one captured temperature difference for each Heaters
 * value, plus abort, accumulated-failure and end-retries flags, all cleared together by Reset.
 */
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;

namespace Common.Business.Models
{
    public class BitStatuses : IBitStatuses
    {
        List<float> _capturedHeatersTemperatureDifferences;
        bool _abortBitNeeded;

        /// <summary>
        /// Adds one zero slot for each value that Enum.GetValues returns for Heaters, so slot
        /// indexes follow that enum's declared order.
        /// </summary>
        public BitStatuses()
        {
            _capturedHeatersTemperatureDifferences = new List<float>();
            foreach (var heater in Enum.GetValues(typeof(Heaters)))
                _capturedHeatersTemperatureDifferences.Add(0);
        }

        /// <summary>
        /// Zeroes the slots in place instead of replacing the list, so a list obtained earlier from
        /// the getter stays the live one.
        /// </summary>
        public void Reset()
        {
            for (var i = 0; i < _capturedHeatersTemperatureDifferences.Count; i ++)
                _capturedHeatersTemperatureDifferences[i] = 0;

            AbortBitNeeded = false;
            IsAccumulatedFailure = false;
            EndRetries = false;
        }

        public List<float> CapturedHeatersTemperatureDifferences
        {
            get
            {
                // Returns the same list instance each time, so callers write values into it
                // directly.
                return _capturedHeatersTemperatureDifferences;
            }
        }

        public bool AbortBitNeeded
        {
            get
            {
                return _abortBitNeeded;
            }

            set
            {
                // A value is stored and logged at Trace only when it actually changes, so repeated
                // sets to the same value add no log lines.
                if (_abortBitNeeded != value)
                {
                    _abortBitNeeded = value;
                    Logger.Log(LogLevel.Trace, $"== Set AbortBitNeeded to {value}");
                }
            }

        }

        public bool IsAccumulatedFailure { get; set; }

        public bool EndRetries { get; set; }
    }
}
