/*
 * Captures one log entry together with the time and managed thread of its construction, so the
 * recorded thread is whichever thread builds it; Logger supplies the level, text and caller
 * location.
 */
using System;
using Jaldetia.Common.Utilities.Logging.Interfaces;

namespace Jaldetia.Common.Utilities.Logging
{
    /// <summary>Immutable <see cref="ILogMessage"/> made by <see cref="Logger"/>.</summary>
    internal class LogMessage : ILogMessage
    {
        public LogMessage(LogLevel level, string text, string callingClass, string callingMethod, int lineNumber)
        {
            // Local time at construction; every logger that receives this instance sees the same
            // timestamp.
            this.DateTime = DateTime.Now;
            this.ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            this.Level = level;
            this.Text = text;
            this.CallingClass = callingClass;
            this.CallingMethod = callingMethod;
            this.LineNumber = lineNumber;
        }

        public DateTime DateTime { get; }
        public int ThreadId { get; }
        public LogLevel Level { get; }
        public string CallingClass { get; }
        public string CallingMethod { get; }
        public int LineNumber { get; }
        public string Text { get; }
    }
}
