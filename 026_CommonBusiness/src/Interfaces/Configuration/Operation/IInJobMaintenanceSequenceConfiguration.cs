/*
 * Operation sequence that can be switched active and carries a time interval for in-job
 * maintenance.
 */
using System;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Operation
{
    public interface IInJobMaintenanceSequenceConfiguration : IOperationSequenceConfiguration, IVersionedConfiguration
    {
        bool Active { get; set; }
        TimeSpan Interval {get; set; }
    }
}
