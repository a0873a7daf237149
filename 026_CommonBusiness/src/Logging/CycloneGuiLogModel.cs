/*
 * Subscribes to an ILogModel's batched LogMessageReady event and writes every message to this
 * class's NLog logger as one formatted line. Each line uses the NLog level that matches the
 * message's own level. Unlike CycloneLogModel it never calls NotifyMessageReady, so it produces
 * output only through NLog. Dispose detaches it from the log model.
 */
using Common.Business.Interfaces.Logging;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging.Interfaces;
using NLog;
using System;

namespace Common.Business.Logging
{
    public class CycloneGuiLogModel : LoggingModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private ILogModel _logModel;

        public CycloneGuiLogModel(ILogModel logModel)
        {
            if (logModel == null) throw new ArgumentNullException(nameof(logModel));

            this._logModel = logModel;
            this._logModel.LogMessageReady += OnLogMessageReady;
        }

        private void OnLogMessageReady(object sender, Jaldetia.Common.Utilities.Helpers.DataEventArgs<ILogMessage> e)
        {
            foreach (ILogMessage message in e.Data)
            {
                // Produces lines like "[ <time>] [TID7] [Info] Foo.Bar(42) text". The space after
                // the colon is part of the date format, so the time inside the brackets starts
                // with a space.
                string formattedMessage = $"[{message.DateTime: yyyy/MM/dd HH:mm:ss fff}] [TID{message.ThreadId}] [{message.Level}] {message.CallingClass}.{message.CallingMethod}({message.LineNumber}) {message.Text}";

                NLog.LogLevel logLevel = LevelTranslate(message.Level);
                Logger.Log(logLevel, formattedMessage);
            }
        }

        /// <summary>
        /// Maps each library level to the NLog level of the same name; any other value becomes
        /// NLog.LogLevel.Off.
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

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._logModel != null)
                {
                    // Unsubscribing removes the log model's reference to this handler, so no
                    // messages are written after disposal.
                    this._logModel.LogMessageReady -= OnLogMessageReady;
                    this._logModel = null;
                }
            }
            base.Dispose(disposing);
        }

    }
}
