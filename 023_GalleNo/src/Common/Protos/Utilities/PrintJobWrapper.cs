/*
 * Implements IPrintJob as an immutable value: the constructor copies its eleven arguments into
 * get-only properties, with no checks or conversion. Start and end times stay as strings, so any
 * parsing is left to the consumer.
 */
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Protos.Utilities
{
    /// <summary>
    /// The current print job as the client receives it from the back end.
    /// </summary>
    public class PrintJobWrapper : IPrintJob
    {
        /// <summary>
        /// Each argument is stored unchanged, nulls included.
        /// </summary>
        public PrintJobWrapper(uint jobId, string jobName, string owner, int durationSeconds, PrintJobStatus status, double percentComplete,
            string startTime, string endTime, int timeRemaining, int currentSliceId, int lastPrintedTravelId)
        {
            JobId = jobId;
            JobName = jobName;
            Owner = owner;
            DurationSeconds = durationSeconds;
            Status = status;
            PercentComplete = percentComplete;
            StartTime = startTime;
            EndTime = endTime;
            TimeRemaining = timeRemaining;
            CurrentSliceId = currentSliceId;
            LastPrintedTravelId = lastPrintedTravelId;
        }

        public uint JobId { get; }

        public string JobName { get; }

        public string Owner { get; }

        public int DurationSeconds { get; }

        public PrintJobStatus Status { get; }

        public double PercentComplete { get; }

        public string StartTime { get; }

        public string EndTime { get; }

        public int TimeRemaining { get; }

        public int CurrentSliceId { get; }

        public int LastPrintedTravelId { get; }
    }
}
