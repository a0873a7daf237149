using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Interface for IReadHeadboardRegConfiguration configuration .
    /// </summary>
    public interface IReadHeadboardRegConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets the Address of headboard register.
        /// </summary>
        public int Address { get; }
    }
}
