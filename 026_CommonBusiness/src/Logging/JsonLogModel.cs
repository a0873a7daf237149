/*
 * Records JSON messages passing through the message router in both directions and ignores non-JSON
 * messages. Each message becomes one line, which is written to this class's NLog logger at Info
 * and raised through MessageReady. Responses whose Action is "log" are left out.
 */
using Common.Hardware.Interfaces.Messages;
using System;
using Common.Hardware;
using Common.Hardware.Messages;
using Newtonsoft.Json;
using NLog;

namespace Common.Business.Logging
{
    public class JsonLogModel : MessageLoggingModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public JsonLogModel(IMessageRouter messageRouter)
            : base(messageRouter)
        {
        }

        protected override void MessageRouterOnMessageSent(object sender, MessageEventArgs<IMessage> e)
        {
            if (!(e.Message is IJsonMessage request))
                return;

            // Keeps log-action responses out of this traffic log.
            if (IsLogMessage(request))
                return;

            AddLogMessage(MessageDirection.Sent, request);
        }

        protected override void MessageRouterOnMessageReceived(object sender, MessageEventArgs<IMessage> e)
        {
            if (!(e.Message is IJsonMessage response))
                return;

            if (IsLogMessage(response))
                return;

            AddLogMessage(MessageDirection.Received, response);
        }

        private void AddLogMessage(MessageDirection direction, IJsonMessage message)
        {
            // The leading space is part of the format, so lines read "->[ time] ..." or "<-[ time]
            // ...".
            string timestamp = message.TimeStamp.ToString(" yyyy/MM/dd HH:mm:ss fff");
            string directionSymbol = direction == MessageDirection.Sent ? "->" : "<-";
            // Formatting.None renders the JSON object on a single line, which keeps one message
            // per log line.
            string formattedMessage = $"{directionSymbol}[{timestamp}] {message.JObject.ToString(Formatting.None)}";

            Logger.Log(LogLevel.Info, formattedMessage);
            NotifyMessageReady(formattedMessage);
        }

        private static bool IsLogMessage(IJsonMessage message)
        {
            // Only IJsonResponseMessage carries the Action checked here, so requests and other
            // JSON messages are never treated as log messages.
            if (!(message is IJsonResponseMessage response))
                return false;

            return response.Action == "log";
        }
    }
}
