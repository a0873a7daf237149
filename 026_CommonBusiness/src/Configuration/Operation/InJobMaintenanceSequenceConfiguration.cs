/*
 * Configuration of an in-job maintenance sequence at schema version 1.5, adding an Active flag and
 * a repeat Interval to the shared sequence fields. The constructor always starts with Active
 * false, and IsValid requires a positive Interval.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Machine;
using Common.Services.Errors;

namespace Common.Business.Configuration.Operation;
public sealed class InJobMaintenanceSequenceConfiguration : OperationSequenceConfigurationBase, IInJobMaintenanceSequenceConfiguration
{
    private static readonly Version Version = new(1, 5);

    public InJobMaintenanceSequenceConfiguration(
        string name,
        Guid guid,
        string description, 
        bool inUse,
        uint scheduledAlert,
        uint retries,
        TimeSpan interval,
        IList<IOperationConfiguration> operationsConfigurations
    ) 
        : base(Version, OperationSequenceType.InJobMaintenance, name, guid, description, inUse, scheduledAlert, retries, operationsConfigurations)
    {
        // Active is not a constructor argument, so every new instance begins inactive.
        Active = false;
        Interval = interval;
    }

    /// <summary>
    /// Chain from 0.0 to 1.5: the 1.1 to 1.2 step assigns a new Guid, 1.2 to 1.3 sets
    /// ScheduledAlert to the unscheduled alert code, 1.3 to 1.4 resets Active to false and 1.4 to
    /// 1.5 sets Retries to 3.
    /// </summary>
    protected override IEnumerable<VersionedConfiguration.ConfigMigration> GetMigrations()
    {
        return new[]
        {
            new VersionedConfiguration.ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
            new VersionedConfiguration.ConfigMigration(new Version(1, 0), new Version(1, 1), () => { }),
            new VersionedConfiguration.ConfigMigration(new Version(1, 1), new Version(1, 2), () => Guid = Guid.NewGuid() ),
            new VersionedConfiguration.ConfigMigration(new Version(1, 2), new Version(1, 3), () => ScheduledAlert = CycloneErrorsAlerts.Unscheduled.Code ),
            new VersionedConfiguration.ConfigMigration(new Version(1, 3), new Version(1, 4), () => Active = false),
            new VersionedConfiguration.ConfigMigration(new Version(1, 4), new Version(1, 5), () => Retries = 3),
        };
    }

    public bool Active { get; set; }
    public TimeSpan Interval { get; set; }

    /// <summary>
    /// TimeSpan.Zero or any negative interval makes the configuration invalid.
    /// </summary>
    public override bool IsValid => Interval > TimeSpan.Zero;
}
