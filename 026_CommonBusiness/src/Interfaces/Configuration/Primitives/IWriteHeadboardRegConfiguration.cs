using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings for writing one headboard register, with unsigned address and value fixed by
    /// configuration.
    /// </summary>
    public interface IWriteHeadboardRegConfiguration : IPrimitiveConfiguration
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
