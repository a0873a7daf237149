using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for cleaning the GC job queue, with an option to clean history as well.
    /// </summary>
    public sealed class CleanGCJobQueueConfiguration : Operation.OperationConfiguration, ICleanGCJobQueueConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);
        /// <summary>
        /// History cleanup is off by default.
        /// </summary>
        public CleanGCJobQueueConfiguration()
            : base(Version, OperationPrimitive.CleanGCJobQueue.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.CleanGCJobQueue;
            this.WithHistory = false;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CleanGCJobQueueConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextOperationIndex">The next operation to advance to in the given sequence.</param>
        /// <param name="withHistory">Indicated if the task clean operation is accompanied by a history clean up.</param>
        public CleanGCJobQueueConfiguration(string alias, int index, int nextOperationIndex, bool withHistory)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.CleanGCJobQueue;
            this.WithHistory = withHistory;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether history collection is accompanied with this pool operation.
        /// </summary>
        public bool WithHistory { get; set; }
    }
}
