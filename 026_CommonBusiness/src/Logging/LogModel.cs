/*
 * Acts as an ILogger that queues each published message in the injected data queue. When the queue
 * raises DataReady, it raises LogMessageReady with the same batch, and the Cyclone and Dev log
 * models subscribe to that event. Start starts the queue; Dispose disposes it and clears the
 * field.
 */
using Common.Business.Interfaces.Logging;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging.Interfaces;
using Jaldetia.Common.Utilities.MVVM;
using System;

namespace Common.Business.Logging
{
    public class LogModel : DisposableModelBase, ILogModel, ILogger
    {
        private IDataQueue<ILogMessage> _logMessageQueue;

        public LogModel(IDataQueue<ILogMessage> logMessageQueue)
        {
            if(logMessageQueue == null) throw new ArgumentNullException(nameof(logMessageQueue));

            this._logMessageQueue = logMessageQueue;
            this._logMessageQueue.DataReady += OnDataReady;
        }

        public event EventHandler<DataEventArgs<ILogMessage>> LogMessageReady;

        public void Publish(ILogMessage message)
        {
            // Publish and Start use the queue field without a null check, so neither may be called
            // after Dispose.
            this._logMessageQueue.Add(message);
        }

        public void Start()
        {
            this._logMessageQueue.Start();
        }

        private void OnDataReady(object sender, DataEventArgs<ILogMessage> e)
        {
            // Passes the queue's event arguments through unchanged, so every subscriber sees the
            // same batch object.
            this.LogMessageReady.RaiseEvent(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._logMessageQueue != null)
                {
                    this._logMessageQueue.Dispose();
                    this._logMessageQueue = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
