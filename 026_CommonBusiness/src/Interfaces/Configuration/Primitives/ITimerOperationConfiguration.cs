using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;
using System;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Defines properties for TimerOperation
    /// </summary>
    public interface ITimerOperationConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets TimerOperationType.
        /// </summary>
        public TimerOperationType TimerOperationType { get; set; }

        /// <summary>
        /// Gets Timeout.
        /// </summary>
        public TimeSpan Timeout { get; set; }
    }
}
