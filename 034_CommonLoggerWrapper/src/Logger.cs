/*
 * Implements ICommonLoggerWrapper by passing each call to one NLog logger, with a shared static
 * Instance for callers that get no logger injected.
 */
using System;
using NLog;

namespace Common.LoggerWrapper
{
    /// <summary>
    /// Writes through NLog, to the targets of NLog.config.
    /// </summary>
    public class Logger : ICommonLoggerWrapper
    {
        /// <summary>
        /// GetCurrentClassLogger names the logger after this class, so every message carries this
        /// wrapper's logger name rather than the calling class's name.
        /// </summary>
        private readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();

        public static ICommonLoggerWrapper Instance { get; } = new Logger();

        /// <summary>
        /// False when LoggerConfigure was given no room for errors kept for crash reports.
        /// </summary>
        public static bool DoRetainErrorsForRaygun()
        {
            // A zero or negative count means no errors are retained.
            return LoggerConfigure.MaxRaygunErrors > 0;
        }

        public void Debug(string message, params object[] args)
        {
            this.logger.Debug(message, args);
        }

        public void Info(string message, params object[] args)
        {
            this.logger.Info(message, args);
        }

        public void Error(string message)
        {
            this.logger.Error(message);
        }

        public void Fatal(Exception ex)
        {
            // The exception's own message serves as the log text.
            this.logger.Fatal(ex, ex.Message);
        }

        public void Fatal(string message, Exception ex)
        {
            this.logger.Fatal(ex, message);
        }

        public void StampStart(string caller = "")
        {
            // StampStart and StampEnd log at Debug level; caller holds the calling member's name
            // only when called through ICommonLoggerWrapper, whose parameter has CallerMemberName,
            // and stays empty when called on Logger directly.
            this.logger.Debug("{0} started", caller);
        }

        public void StampEnd(string caller = "")
        {
            this.logger.Debug("{0} ended", caller);
        }
    }
}
