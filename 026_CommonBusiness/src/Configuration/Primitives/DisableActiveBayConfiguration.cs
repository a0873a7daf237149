using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for disabling the active bay. A flag chooses where the bay id comes from.
    /// </summary>
    public sealed class DisableActiveBayConfiguration : Operation.OperationConfiguration, IDisableActiveBayConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);

        /// <summary>
        /// UseErrorModuleId defaults to false, so the passed module id is used.
        /// </summary>
        public DisableActiveBayConfiguration()
            : base(Version, OperationPrimitive.DisableActiveBay.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.DisableActiveBay;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DisableActiveBayConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextOperationIndex">The next operation to advance to in the given sequence.</param>
        /// <param name="useErrorModuleId">Indicating whether the active bay comes from ErrorHandler.</param>
        public DisableActiveBayConfiguration(string alias, int index, int nextOperationIndex, bool useErrorModuleId)
             : base(Version, alias, index,  nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.DisableActiveBay;
            this.UseErrorModuleId = useErrorModuleId;
        }

        /// <summary>
        /// Gets or sets the operation flag that indicates whether the active bay comes from ErrorHandler shared data or from passed module id.
        /// </summary>
        public bool UseErrorModuleId { get; set; }
    }
}
