/*
 * Watches resources arriving from the message router and ignores everything except ILogResource.
 * Each log resource becomes a formatted line, which is first written to this class's NLog logger
 * at Info and then raised through MessageReady with the same text.
 */
using Common.Hardware.Interfaces.Messages;
using NLog;
using System;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Resources;

namespace Common.Business.Logging
{
    public class FirmwareLogModel : MessageLoggingModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public FirmwareLogModel(IMessageRouter messageRouter)
            : base(messageRouter) 
        {
        }

        protected override void MessageRouterOnResourceReceived(object sender, ResourceEventArgs<IResource> e)
        {
            if (e.Resource is ILogResource log)
            {
                string formattedMessage = FormatLogMessage(log);

                Logger.Log(NLog.LogLevel.Info, formattedMessage);
                NotifyMessageReady(formattedMessage);
            }
        }

        private static string FormatLogMessage(ILogResource log)
        {
            // Makes the level name exactly 8 characters: "Error" becomes "   Error", and a longer
            // name keeps only its first 8.
            string logLevelName = log.Level.ToString().PadLeft(8).Substring(0, 8);
            // D9 zero-pads the firmware timestamp to at least nine digits; for example, 1234 gives
            // 000001234.
            string message = $"[{logLevelName}-{log.Timestamp:D9}] {log.Message}";
            // When details exist, " : File.Function.Line" is appended to the message.
            if (log.HasDetails)
                message = $"{message} : {log.File}.{log.Function}.{log.Line}";
            // The leading time is the host's local time at formatting, not the firmware timestamp.
            return $"[{DateTime.Now: yyyy/MM/dd HH:mm:ss fff}] {message}";
        }
    }
}
