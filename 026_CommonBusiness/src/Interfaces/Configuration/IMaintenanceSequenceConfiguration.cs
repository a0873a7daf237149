/*
 * Versioned configuration holding maintenance as a list of operation sequence configurations; the
 * list property has no setter.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;
using System.Collections.Generic;


namespace Common.Business.Interfaces.Configuration
{
    public interface IMaintenanceSequenceConfiguration : IVersionedConfiguration
    {
        IList<IOperationSequenceConfiguration> OperationSequenceConfigurations { get; }
    }
}
