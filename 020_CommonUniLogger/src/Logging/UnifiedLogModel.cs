/*
 * Receives batches of log entries from a UnifiedLoggingModel and writes each entry as one line to
 * NLog. The constructor subscribes to the model's message-ready event and then starts the model's
 * queue. Sniff-level entries are written as their bare text. Every other entry gets a prefix
 * holding its category's position in the enum, then the timestamp, then the level. Dispose(true)
 * unsubscribes and drops the model reference, so no further batches reach this sink.
 */
using NLog;

using System;

using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.MVVM;
using Common.UniLogger.Interfaces;

namespace Common.UniLogger.Logging {

    /// <summary>
    /// UnifiedLogModel - message sink for unified logging,
    /// outputs the messages to output device.  
    /// </summary>
    public class UnifiedLogModel {

        private UnifiedLoggingModel _logModel;

        public UnifiedLogModel(UnifiedLoggingModel logger) {

            if (logger == null)    throw new ArgumentNullException("logger");
            
            _logModel = logger;
            // Subscribing before Start means any batch the queue raises once it is running reaches
            // this handler.
            _logModel.UniLogMessageReady += OnUnifiedLogMessageReady;
            _logModel?.Start();
        }
        
        private void OnUnifiedLogMessageReady(object sender, DataEventArgs<IUnifiedLogMessage> e) {

            foreach (IUnifiedLogMessage logEntry in e.Data) {
                string txt;
                    if (logEntry.Level==Jaldetia.Common.Utilities.Logging.LogLevel.Sniff) {
                    txt = logEntry.Text ?? "";
                } else {
                    Type type = logEntry.Category.GetType();
                    Array categoryArrary = Enum.GetValues(type);
                    // GetValues returns the enum values sorted by value, so Motors (2) gives index
                    // 2 and the line starts with "<2>".
                    int index = Array.IndexOf(categoryArrary, logEntry.Category);

                    // The format specifier begins with a space, so the line has the shape "<2>
                    // yyyy/MM/dd HH:mm:ss fff : Level text".
                    txt = $"<{index}>{logEntry.DateTime: yyyy/MM/dd HH:mm:ss fff} : {logEntry.Level} {logEntry.Text}";
                }
                // Every line goes to NLog at Info, whatever the entry's own level; that level
                // survives only inside the text.
                Logger.Log(LogLevel.Info, txt);
            }
        }
        
        //Dispose
        protected void Dispose(bool disposing) {
            if (disposing)
            {
                if (_logModel != null)
                {
                    _logModel.UniLogMessageReady -= OnUnifiedLogMessageReady;
                    _logModel = null;
                }
            }
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
