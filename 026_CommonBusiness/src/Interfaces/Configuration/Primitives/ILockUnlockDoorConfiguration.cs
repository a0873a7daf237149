/*
 * Settings for the asynchronous door primitive, built on IAsyncPrimitiveConfiguration, with one
 * settable flag.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Interfacte for ILockUnlockDoorConfiguration.
    /// </summary>
    public interface ILockUnlockDoorConfiguration : IAsyncPrimitiveConfiguration
    {
        /// <summary>
        /// Settable, so the same configuration object can request either a lock or an unlock.
        /// </summary>
        bool LockDoor { get; set; }
    }
}
