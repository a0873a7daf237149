/*
 * Holds the category enum and the concrete log record that UnifiedLoggingModel queues.
 */
using Common.UniLogger.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using System;

namespace Common.UniLogger {
    /// <summary>
    /// UnifiedLogModel prints a category's position in this list, not its name. The values run 0–10
    /// without gaps, so position equals numeric value.
    /// </summary>
    public enum LogRecordCategory {
        General = 0,
        Printing = 1,
        Motors = 2,
        HeadHeating = 3,
        UvLamps = 4,
        HeadFilling = 5,
        HeadVacuum = 6,
        Power = 7,
        HASP= 8,
        VacuumValues = 9,
        Purchase = 10
    }
}

namespace Common.UniLogger.Logging {
    /// <summary>
    /// Unified log message defines a log record 
    /// </summary>
    public class UnifiedLogMessage : IUnifiedLogMessage {

        /// <summary>
        /// Sets all four interface properties; Publish passes DateTime.Now as the timestamp.
        /// </summary>
        public UnifiedLogMessage(LogRecordCategory category, DateTime dateTime, LogLevel level, string text) {
            Level = level;
            Text = text;
            DateTime = dateTime;
            Category = category;
        }

        public DateTime DateTime { get; set; }
        public LogLevel Level { get; set; }
        public string Text { get; set; }
        public LogRecordCategory Category { get; set; }
    }
}
