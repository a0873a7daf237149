using System;
using System.Collections.Generic;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Operation
{
    public enum OperationSequenceType
    {
        /// <summary>
        /// Names are stored by value; add new kinds at the end so existing values keep their
        /// meaning.
        /// </summary>
        Maintenance, Dispense, Sample, Homing, Quick, Challenge, BIT, Custom, ErrorRecovery, InJobMaintenance, Environment, HRW, HowMain
    }

    /// <summary>
    /// Versioned sequence of operations identified by Guid.
    /// </summary>
    public interface IOperationSequenceConfiguration : IVersionedConfiguration
    {
        OperationSequenceType SequenceType { get; }
        Guid Guid { get; set; }
        string Name { get; }
        string Description { get; }
        string Category { get; set; }
        bool InUse { get; set; }
        uint ScheduledAlert { get; set; }
        /// <summary>
        /// Number of retries allowed for this sequence.
        /// </summary>
        uint Retries { get; set; }

        IList<IOperationConfiguration> OperationConfigurations { get; }

        bool IsValid { get; }
    }
}
