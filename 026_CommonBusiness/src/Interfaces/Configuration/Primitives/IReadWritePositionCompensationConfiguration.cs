/*
 * Settings for the asynchronous primitive that reads or writes position compensation data for one
 * axis.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;
using Common.Services;
using Common.Services.Interfaces.DataBase;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IReadWritePositionCompensationConfiguration : IAsyncPrimitiveConfiguration
    {
        /// <summary>
        /// All four members are settable, and this interface does not tie them to each other.
        /// </summary>
        public bool IsRead { get; set; }

        public bool SendToPrinter { get; set; }

        /// <summary>
        /// Axis whose compensation data the operation handles.
        /// </summary>
        public Axis Axis { get; set; }

        public bool BackupOnStartUp { get; set; }
    }
}
