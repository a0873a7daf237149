/*
 * Filters an ILogModel's batched messages down to Debug entries and writes each one through this
 * class's NLog logger in the shared one-line format. It never raises MessageReady. Dispose
 * detaches from the log model.
 */
using Common.Business.Interfaces.Logging;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging.Interfaces;
using NLog;
using System;

namespace Common.Business.Logging
{
    public class DevLogModel : LoggingModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private ILogModel _logModel;

        public DevLogModel(ILogModel logModel)
        {
            if (logModel == null) throw new ArgumentNullException(nameof(logModel));

            this._logModel = logModel;
            this._logModel.LogMessageReady += OnLogMessageReady;
        }

        private void OnLogMessageReady(object sender, Jaldetia.Common.Utilities.Helpers.DataEventArgs<ILogMessage> e)
        {
            foreach (ILogMessage message in e.Data)
            {
                // Every other level is skipped, including more severe ones such as Error and
                // Fatal.
                if (message.Level != Jaldetia.Common.Utilities.Logging.LogLevel.Debug)
                {
                    continue;
                }

                string formattedMessage = $"[{message.DateTime: yyyy/MM/dd HH:mm:ss fff}] [TID{message.ThreadId}] [{message.Level}] {message.CallingClass}.{message.CallingMethod}({message.LineNumber}) {message.Text}";

                // Debug entries are written at Info, so an NLog rule with a minimum level of Info
                // still accepts them. The text keeps [Debug] as its level tag.
                Logger.Log(NLog.LogLevel.Info, formattedMessage);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._logModel != null)
                {
                    // Unsubscribing stops the log model from calling this instance after disposal.
                    this._logModel.LogMessageReady -= OnLogMessageReady;
                    this._logModel = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
