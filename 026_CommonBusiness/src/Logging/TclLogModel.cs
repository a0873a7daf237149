/*
 * Takes firmware log resources from the message router and forwards only those at Error or Warning
 * level, as formatted lines, to MessageReady. It writes nothing to NLog, and other levels and
 * resource types are ignored.
 */
using Common.Hardware.Interfaces.Messages;
using System;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Resources;

namespace Common.Business.Logging
{
    public class TclLogModel : MessageLoggingModel
    {
        public TclLogModel(IMessageRouter messageRouter)
            : base(messageRouter)
        {
        }

        protected override void MessageRouterOnResourceReceived(object sender, ResourceEventArgs<IResource> e)
        {
            if (!(e.Resource is ILogResource log))
                return;

            // Any other firmware level, such as Info, produces no line.
            if (log.Level == Common.Hardware.FirmwareLogLevel.Error || log.Level == Common.Hardware.FirmwareLogLevel.Warning)
                NotifyMessageReady(FormatLogMessage(log));
        }

        private static string FormatLogMessage(ILogResource log)
        {
            // The formatting matches FirmwareLogModel: the level name is fixed at 8 characters,
            // the timestamp is zero-padded to nine digits, and the host's local time is placed in
            // front.
            string logLevelName = log.Level.ToString().PadLeft(8).Substring(0, 8);
            string message = $"[{logLevelName}-{log.Timestamp:D9}] {log.Message}";
            if (log.HasDetails)
                message = $"{message} : {log.File}.{log.Function}.{log.Line}";
            return $"[{DateTime.Now: yyyy/MM/dd HH:mm:ss fff}] {message}";
        }
    }
}
