/*
 * Synchronous primitive settings holding one settable flag; nothing here limits when it may
 * change.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ISetIsLastOperationConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets or sets a IsLastOperation.
        /// </summary>
        public bool IsLastOperation { get; set; }
    }
}
