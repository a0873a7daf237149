using Common.Services.Interfaces;

namespace Common.Business.Models
{
    /// <summary>
    /// Progress of a BIT run.
    /// </summary>
    public class BitProgress : IBitProgress
    {
        /// <summary>
        /// .ctor for <see cref="BitProgress"/>.
        /// </summary>
        /// <param name="total"></param>
        /// <param name="current"></param>
        /// <param name="currentTestName"></param>
        public BitProgress(int total, int current, string currentTestName)
        {
            // Values are taken as given; Current is not checked against Total.
            this.Total = total;
            this.Current = current;
            this.CurrentTestName = currentTestName;
        }

        /// <summary>
        /// The total work to be done.
        /// </summary>
        public int Total { get; }

        /// <summary>
        /// The work done so far.
        /// </summary>
        public int Current { get; }

        /// <summary>
        /// The name of the test currently under execution.
        /// </summary>
        public string CurrentTestName { get; }
    }
}
