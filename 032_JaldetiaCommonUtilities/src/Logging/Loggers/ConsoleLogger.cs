using System;
using Jaldetia.Common.Utilities.Logging.Interfaces;

namespace Jaldetia.Common.Utilities.Logging.Loggers
{
    /// <summary>Writes each published message as one line to the console.</summary>
    public class ConsoleLogger : ILogger
    {
        public void Publish(ILogMessage message)
        {
            Console.WriteLine($"[{message.DateTime:yyyy/MM/dd HH:mm:ss fff}] [TID{message.ThreadId}] [{message.Level}] {message.CallingClass}.{message.CallingMethod}({message.LineNumber}) {message.Text}");
        }
    }
}
