using System;

namespace Common.Business
{
    /// <summary>
    /// Event args for progress messages.
    /// </summary>
    public class GenericProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="currentStep">Current step.</param>
        /// <param name="percentDone">Percent of progress.</param>
        /// <param name="estimatedCompletionTime">Estimated completion time.</param>
        public GenericProgressEventArgs(uint currentStep, int percentDone, DateTime estimatedCompletionTime)
        {
            // Values are stored as given; PercentDone is an int with no range check, so values
            // outside 0 to 100 are passed on unchanged.
            CurrentStep = currentStep;
            PercentDone = percentDone;
            EstimatedCompletionTime = estimatedCompletionTime;
        }

        /// <summary>
        /// Current step.
        /// </summary>
        public uint CurrentStep { get; private set; }

        /// <summary>
        /// Percent of progress.
        /// </summary>
        public int PercentDone { get; private set; }

        /// <summary>
        /// Estimated end time.
        /// </summary>
        public DateTime EstimatedCompletionTime { get; private set; }
    }
}
