using System;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// Supports passing timeout error information among event handlers.
    /// </summary>
    public class TimeoutErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TimeoutErrorEventArgs class.
        /// </summary>
        /// <param name="errorCount">The current number of timeout errors</param>
        public TimeoutErrorEventArgs(int errorCount)
        {
            // This is the running count given by the sender, not a count for this event alone.
            ErrorCount = errorCount;
        }

        /// <summary>
        /// Gets the current number of timeout errors.
        /// </summary>
        public int ErrorCount { get; private set; }
    }
}
