/*
 * Configuration of the sequence type created as OperationSequenceType.Maintenance, at schema
 * version 1.4. It adds no fields of its own and only supplies its version and migration chain to
 * OperationSequenceConfigurationBase.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;
using Common.Services.Errors;

namespace Common.Business.Configuration.Operation;

/// <summary>
/// Class for persisting an operation sequence to disk
/// </summary>
public sealed class OperationSequenceConfiguration : OperationSequenceConfigurationBase
{
    /// <summary>
    /// Matches the last target version, 1.4, in GetMigrations below.
    /// </summary>
    private static readonly Version Version = new(1, 4);

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public OperationSequenceConfiguration
    (
        string name,
        Guid guid,
        string description, 
        bool inUse,
        uint scheduledAlert, 
        uint retries,
        IList<IOperationConfiguration> operationsConfigurations
    ) 
        : base(Version, OperationSequenceType.Maintenance, name, guid, description, inUse, scheduledAlert, retries, operationsConfigurations)
    {
    }
    
    /// <summary>
    /// Chain from 0.0 to 1.4: the first two steps change nothing, 1.1 to 1.2 assigns a new random
    /// Guid, 1.2 to 1.3 sets ScheduledAlert to CycloneErrorsAlerts.Unscheduled.Code and 1.3 to 1.4
    /// sets Retries to 3, overwriting any stored value.
    /// </summary>
    protected override IEnumerable<VersionedConfiguration.ConfigMigration> GetMigrations()
    {
        return new[]
        {
            new VersionedConfiguration.ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
            new VersionedConfiguration.ConfigMigration(new Version(1, 0), new Version(1, 1), () => { }),
            new VersionedConfiguration.ConfigMigration(new Version(1, 1), new Version(1, 2), () => Guid = Guid.NewGuid() ),
            new VersionedConfiguration.ConfigMigration(new Version(1, 2), new Version(1, 3), () => ScheduledAlert = CycloneErrorsAlerts.Unscheduled.Code),
            new VersionedConfiguration.ConfigMigration(new Version(1, 3), new Version(1, 4), () => Retries = 3),
        };
    }
    #endregion
}
