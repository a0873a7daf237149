using System;
using Jaldetia.Common.Utilities.Enums;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Common.UniLogger.Interfaces;
using System.Diagnostics;

namespace Common.UniLogger.Logging {

    /// <summary>
    /// Central Logging Model for Unified Logging
    /// Each Logging entry is placed in a queue and a DataReady event is raised for each data entry.
    /// Any entity wanting to report log entries can subscribe to this event and output
    /// messages based on the LogLevel.  
    /// </summary>
    public class UnifiedLoggingModel : DisposableModelBase {
        private IDataQueue<IUnifiedLogMessage>    _uniLogMessageQueue;

        public event EventHandler<DataEventArgs<IUnifiedLogMessage>>    UniLogMessageReady;

        /// <summary>
        /// Throws on a null queue. An unparsable verbosity falls back to Info with a trace message
        /// instead of failing.
        /// </summary>
        public UnifiedLoggingModel(DataQueue<IUnifiedLogMessage>    logMsgDataQueue, string uniLogVerbosity, string version)
        {
            if (logMsgDataQueue == null)   throw new ArgumentNullException("logMsgDataQueue");
            if (!Enum.TryParse(uniLogVerbosity, true, out LogLevel logLevel))
            {
                logLevel = LogLevel.Info;
                Trace.WriteLine($"Error parsing unified logging verbosity ({uniLogVerbosity}) - defaulting to {logLevel}");
            }

            _uniLogMessageQueue = logMsgDataQueue;
            _uniLogMessageQueue.DataReady += OnDataReady;

            // Constructing a model replaces the static logger's target, so the most recently built
            // model receives all messages.
            UnifiedLogger.LogLevel = logLevel;
            UnifiedLogger.UnifiedLogging = this;
            PrintSWversionInstalled(version);
        }

        private void PrintSWversionInstalled(string version)
        {
        }

        public void Publish(LogRecordCategory category, LogLevel level, string message)  {
            // Local time is stamped at publish time, before queuing, so entries keep caller order
            // and time even if the queue drains later.
            DateTime DateTime = DateTime.Now;
            UnifiedLogMessage logentry = new UnifiedLogMessage(category, DateTime, level, message);
            _uniLogMessageQueue.Add(logentry);
        }

        /// <summary>
        /// Starts the unified logging queue
        /// </summary>
        public void Start() {
            // Entries added before Start are held in the queue; listeners only receive them once
            // the queue runs.
            _uniLogMessageQueue.Start();
        }

        /// <summary>
        /// Broadcast the event through, referring all messages from the queue
        /// </summary>
        private void OnDataReady(object sender, DataEventArgs<IUnifiedLogMessage> e) {
            // Relays each queue batch unchanged to subscribers of UniLogMessageReady.
            UniLogMessageReady.RaiseEvent(this, e);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (_uniLogMessageQueue != null) {
                    // The queue is disposed and cleared; Publish after disposal throws because the
                    // field is null.
                    _uniLogMessageQueue.Dispose();
                    _uniLogMessageQueue = null;
                }
                if (UnifiedLogger.UnifiedLogging == this) {
                    UnifiedLogger.UnifiedLogging = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
