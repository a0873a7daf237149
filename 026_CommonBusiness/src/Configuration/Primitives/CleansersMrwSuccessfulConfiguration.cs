using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for the CleansersMrwSuccessful step. It has no settings beyond the base ones.
    /// </summary>
    public sealed class CleansersMrwSuccessfulConfiguration : Operation.OperationConfiguration, ICleansersMrwSuccessfulConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);
        /// <summary>
        /// Parameterless form: the alias is the primitive name, index 1 and next index -1.
        /// </summary>
        public CleansersMrwSuccessfulConfiguration()
            : base(Version, OperationPrimitive.CleansersMrwSuccessful.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.CleansersMrwSuccessful;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CleansersMrwSuccessfulConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextOperationIndex">The next operation to advance to in the given sequence.</param>
        public CleansersMrwSuccessfulConfiguration(string alias, int index, int nextOperationIndex)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.CleansersMrwSuccessful;

        }
    }
}
