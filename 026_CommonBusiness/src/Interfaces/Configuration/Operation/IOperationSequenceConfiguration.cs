/*
 * Named, versioned sequence of operation configurations with a sequence type, GUID, description,
 * category, in-use flag, scheduled alert and retry count.
 */
using System;
using System.Collections.Generic;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Operation
{
    public interface IOperationSequenceConfiguration : IVersionedConfiguration
    {
        OperationSequenceType SequenceType { get; }
        Guid Guid { get; set; }
        string Name { get; }
        string Description { get; }
        string Category { get; set; }
        bool InUse { get; set; }
        uint ScheduledAlert { get; set; }
        uint Retries { get; set; }

        /// <summary>
        /// Each entry carries its own Index and NextOperationIndex, which the list order does not
        /// replace.
        /// </summary>
        IList<IOperationConfiguration> OperationConfigurations { get; }

        bool IsValid { get; }
    }
}
