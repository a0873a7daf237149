/*
 * Settings for the asynchronous power-down primitive, held as three independent settable flags.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Interfacte for IPowerDownConfiguration.
    /// </summary>
    public interface IPowerDownConfiguration : IAsyncPrimitiveConfiguration
    {
        /// <summary>
        /// Flags are independent; none of them constrains the others in this interface.
        /// </summary>
        bool IsRestart { get; set; }

        bool CommitCache { get; set; }

        bool MovePhToSs { get; set; }
    }
}
