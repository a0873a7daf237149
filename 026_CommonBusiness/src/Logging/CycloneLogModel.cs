/*
 * Turns batched ILogMessage entries from an ILogModel into formatted one-line strings and handles
 * each in two ways. It raises MessageReady only when this class's NLog logger has the message's
 * level enabled. It passes every line to NLog at the translated level, and NLog applies its own
 * filtering. MessageReady listeners therefore see exactly the levels the NLog configuration
 * enables for this logger. Dispose detaches from the log model.
 */
using Common.Business.Interfaces.Logging;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging.Interfaces;
using NLog;
using System;

namespace Common.Business.Logging
{
    public class CycloneLogModel : LoggingModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private ILogModel _logModel;

        public CycloneLogModel(ILogModel logModel)
        {
            if (logModel == null) throw new ArgumentNullException(nameof(logModel));

            this._logModel = logModel;
            this._logModel.LogMessageReady += OnLogMessageReady;
        }

        private void OnLogMessageReady(object sender, Jaldetia.Common.Utilities.Helpers.DataEventArgs<ILogMessage> e)
        {
            foreach (ILogMessage message in e.Data)
            {
                // Same layout as the other log models: bracketed time with a leading space, thread
                // id, level, Class.Method(line), then the text.
                string formattedMessage = $"[{message.DateTime: yyyy/MM/dd HH:mm:ss fff}] [TID{message.ThreadId}] [{message.Level}] {message.CallingClass}.{message.CallingMethod}({message.LineNumber}) {message.Text}";

                // This check only decides whether MessageReady is raised; the Logger.Log call
                // below runs for every message. For example, with Info enabled and Debug disabled,
                // an Info entry is raised and logged, while a Debug entry is not raised and is
                // handed to NLog, which applies the same level check.
                if (IsLevelEnabled(message.Level))
                {
                    NotifyMessageReady(formattedMessage);
                }

                NLog.LogLevel logLevel = LevelTranslate(message.Level);
                Logger.Log(logLevel, formattedMessage);
            }
        }

        /// <summary>
        /// Unknown values map to Off here, while IsLevelEnabled returns true for them. Such a
        /// message is therefore still raised to MessageReady.
        /// </summary>
        private NLog.LogLevel LevelTranslate(Jaldetia.Common.Utilities.Logging.LogLevel inLevel)
        {
            switch (inLevel)
            {
                case Jaldetia.Common.Utilities.Logging.LogLevel.Debug:
                    return NLog.LogLevel.Debug;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Error:
                    return NLog.LogLevel.Error;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Fatal:
                    return NLog.LogLevel.Fatal;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Info:
                    return NLog.LogLevel.Info;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Trace:
                    return NLog.LogLevel.Trace;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Warn:
                    return NLog.LogLevel.Warn;
                default:
                    return NLog.LogLevel.Off;
            }
        }

        private bool IsLevelEnabled(Jaldetia.Common.Utilities.Logging.LogLevel inLevel)
        {
            if (Logger == null)
            {
                // If the NLog Logger is not available there is no way to know if level is enabled or not... so log anyway
                return true;
            }
            
            // Reads the per-level flags of this class's logger, which follow the NLog rules
            // currently loaded.
            switch (inLevel)
            {
                case Jaldetia.Common.Utilities.Logging.LogLevel.Debug:
                    return Logger.IsDebugEnabled;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Error:
                    return Logger.IsErrorEnabled;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Fatal:
                    return Logger.IsFatalEnabled;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Info:
                    return Logger.IsInfoEnabled;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Trace:
                    return Logger.IsTraceEnabled;
                case Jaldetia.Common.Utilities.Logging.LogLevel.Warn:
                    return Logger.IsWarnEnabled;
                default:
                    return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._logModel != null)
                {
                    // Detaching here stops messages from reaching a disposed instance.
                    this._logModel.LogMessageReady -= OnLogMessageReady;
                    this._logModel = null;
                }
            }
            base.Dispose(disposing);
        }

    }
}
