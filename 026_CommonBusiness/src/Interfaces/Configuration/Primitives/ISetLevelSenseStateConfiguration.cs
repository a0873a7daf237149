/*
 * Synchronous primitive settings with one read-only MdsLevelSenseState value from Common.Hardware.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ISetLevelSenseStateConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets Level Sense State.
        /// </summary>
        public MdsLevelSenseState State { get; }
    }
}
