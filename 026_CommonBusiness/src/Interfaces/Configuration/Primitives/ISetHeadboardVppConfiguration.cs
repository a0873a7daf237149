using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Interface for ISetHeadboardVppConfiguration configuration .
    /// </summary>
    public interface ISetHeadboardVppConfiguration : IAsyncPrimitiveConfiguration
    {
        /// <summary>
        /// Gets the Head #.
        /// </summary>
        public int Head { get; }

        /// <summary>
        /// Gets the Vpp Volts.
        /// </summary>
        public float Volts { get; }
    }
}
