/*
 * Collects bit-report text lines through a DataQueue and writes each one at Info level through
 * this class's NLog logger. The constructor does three things: it makes the instance
 * BitReportLogger's static target, sets the NLog variables printerSerialNumber and dateAddition,
 * and starts the queue, so BitReportLogger.Log works as soon as construction finishes.
 * RecreateNewLogFile flushes NLog and then gives dateAddition a new value.
 */
using NLog;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.MVVM;
using System;
using NLog.Layouts;
namespace Common.Business.Logging
{
    public class BitReportLogModel : DisposableModelBase
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private DataQueue<string> _bitReportMessageQueue;

        public BitReportLogModel(DataQueue<string> logMsgDataQueue, string printerSerialNumber)
        {
            if (logMsgDataQueue == null) throw new ArgumentNullException(nameof(logMsgDataQueue));
            this._bitReportMessageQueue = logMsgDataQueue;
            this._bitReportMessageQueue.DataReady += OnDataReady;

            // The static slot holds one instance, so the most recently constructed model receives
            // all BitReportLogger.Log calls.
            BitReportLogger.BitReportLogging = this;
            LogManager.Configuration.Variables["printerSerialNumber"] = printerSerialNumber;
            // The format uses dashes and an underscore instead of spaces and colons, and keeps
            // four fraction digits of the seconds.
            LogManager.Configuration.Variables["dateAddition"] = $"{DateTime.Now:yyyy-MM-dd_HH-mm-ss-ffff}";
            Start();
        }
        public void RecreateNewLogFile(DateTime currentTime) 
        {
            // The flush runs before the variable changes, so pending writes complete before the
            // new value is set.
            LogManager.Flush();
            LogManager.Configuration.Variables["dateAddition"] = $"{currentTime:yyyy-MM-dd_HH-mm-ss-ffff}";
        }

        public void Start()
        {
            _bitReportMessageQueue.Start();
        }

        public void Publish(string message)
        {
            // The null-conditional call drops messages silently once Dispose has cleared the queue
            // field.
            _bitReportMessageQueue?.Add(message);
        }

        private void OnDataReady(object sender, DataEventArgs<string> e)
        {
            // The queue hands over messages in batches, and each entry becomes its own Info log
            // line.
            foreach (string message in e.Data)
            {
                Logger.Info(message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The model disposes the queue it was given, and clearing the field makes a second
                // Dispose skip this block.
                if (this._bitReportMessageQueue != null)
                {
                    this._bitReportMessageQueue.Dispose();
                    this._bitReportMessageQueue = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
