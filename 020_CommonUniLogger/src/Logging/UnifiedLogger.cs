/*
 * Static entry point that forwards messages to whichever UnifiedLoggingModel is held in
 * UnifiedLogging. Each Log overload splits the message into lines and publishes every line as a
 * separate entry. Missing arguments fall back to Info and General.
 */
using System;
using Jaldetia.Common.Utilities.Logging;

namespace Common.UniLogger.Logging {
    public static class UnifiedLogger {

        private const LogLevel DefaultLevel = LogLevel.Info;
        private const LogRecordCategory DefaultCategory = LogRecordCategory.General;
        private static readonly object Sync;

        static UnifiedLogger() => Sync = new object();

        public static UnifiedLoggingModel UnifiedLogging { get; set; }
        public static LogLevel LogLevel { get; set; }

        public static void Log() {
            Log("Empty Message");
        }

        public static void Log(string message) {
            Log(DefaultCategory, DefaultLevel, message);
        }

        /// <summary>
        /// This overload always publishes under the General category.
        /// </summary>
        public static void Log(LogLevel level, string message) {
            String[] words = SplitNewLine(message);
            foreach (string txt in words) {
                // Messages are silently dropped while UnifiedLogging is null, i.e. before a
                // UnifiedLoggingModel has been constructed or after it has been disposed.
                UnifiedLogging?.Publish(LogRecordCategory.General, level, txt);
            }
        }

        public static void Log(LogRecordCategory category, LogLevel level, string message) {
            String[] words = SplitNewLine(message);
            foreach (string txt in words) {
                UnifiedLogging?.Publish(category, level, txt);
            }
        }

        private static string[] SplitNewLine(string message) {
            // "a\r\nb" yields "a" and "b", while a trailing newline adds an empty final entry. A
            // null message throws here, before anything is published.
            return message.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.None);
        }
    }
}
