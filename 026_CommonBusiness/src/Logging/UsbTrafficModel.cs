/*
 * Logs the raw bytes of every message sent or received through the message router as hex text.
 * Each line is written to this class's NLog logger at Info and then raised through MessageReady.
 */
using Common.Hardware;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Messages;
using NLog;
using System;
using System.Linq;

namespace Common.Business.Logging
{
    public class UsbTrafficModel : MessageLoggingModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public UsbTrafficModel(IMessageRouter messageRouter)
            : base(messageRouter)
        {
        }

        protected override void MessageRouterOnMessageReceived(object sender, MessageEventArgs<IMessage> e)
        {
            // BitConverter.ToString joins bytes as uppercase hex pairs separated by dashes; for
            // example, bytes 0x01 and 0xAB give "01-AB", and empty data gives an empty string.
            string message = BitConverter.ToString(e.Message.Data.ToArray());
            // The arrow comes from the message's own Direction property, not from which router
            // event fired.
            string formattedMessage = $"{(e.Message.Direction == MessageDirection.Sent ? "->" : "<-")}[{e.Message.TimeStamp: yyyy/MM/dd HH:mm:ss fff}] {message}";

            Logger.Log(LogLevel.Info, formattedMessage);
            NotifyMessageReady(formattedMessage);
        }

        protected override void MessageRouterOnMessageSent(object sender, MessageEventArgs<IMessage> e)
        {
            // Identical formatting to the received handler, so both directions produce lines of
            // the same shape.
            string message = BitConverter.ToString(e.Message.Data.ToArray());
            string formattedMessage = $"{(e.Message.Direction == MessageDirection.Sent ? "->" : "<-")}[{e.Message.TimeStamp: yyyy/MM/dd HH:mm:ss fff}] {message}";

            Logger.Log(LogLevel.Info, formattedMessage);
            NotifyMessageReady(formattedMessage);
        }
    }
}
