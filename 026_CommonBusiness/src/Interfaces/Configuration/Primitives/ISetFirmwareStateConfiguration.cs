/*
 * Synchronous primitive settings that carry one read-only PrinterStatus value from
 * Common.Hardware.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ISetFirmwareStateConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets printer state.
        /// </summary>
        public PrinterStatus State { get; }
    }
}
