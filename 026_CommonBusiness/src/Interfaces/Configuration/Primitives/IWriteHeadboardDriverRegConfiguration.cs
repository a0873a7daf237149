using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings for writing one headboard driver register; both address and value are unsigned and
    /// read-only.
    /// </summary>
    public interface IWriteHeadboardDriverRegConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets the Address.
        /// </summary>
        public uint Address { get; }

        /// <summary>
        /// Gets the value to be set.
        /// </summary>
        public uint Value { get; }
    }
}
