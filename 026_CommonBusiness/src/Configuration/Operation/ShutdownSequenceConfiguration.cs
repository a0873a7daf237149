/*
 * Configuration of the shutdown sequence at schema version 1.2, built with
 * OperationSequenceType.Shutdown. It has no extra fields beyond the base and only defines its
 * version and migration chain.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;
using Common.Services.Errors;

namespace Common.Business.Configuration.Operation;

/// <summary>
/// Class for persisting the shutdown operation sequence to disk
/// </summary>
public sealed class ShutdownSequenceConfiguration : OperationSequenceConfigurationBase
{
    /// <summary>
    /// Matches the 1.2 target of the last migration step.
    /// </summary>
    private static readonly Version Version = new(1, 2);

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public ShutdownSequenceConfiguration
    (
        string name,
        Guid guid,
        string description, 
        bool inUse,
        uint scheduledAlert, 
        uint retries,
        IList<IOperationConfiguration> operationsConfigurations
    ) 
        : base(Version, OperationSequenceType.Shutdown, name, guid, description, inUse, scheduledAlert, retries, operationsConfigurations)
    {
    }
    
    /// <summary>
    /// Chain from 0.0 to 1.2 with no Guid step: the first step changes nothing, 1.0 to 1.1 sets
    /// ScheduledAlert to CycloneErrorsAlerts.Unscheduled.Code, and 1.1 to 1.2 sets Retries to 3,
    /// replacing whatever was stored.
    /// </summary>
    protected override IEnumerable<VersionedConfiguration.ConfigMigration> GetMigrations()
    {
        return new[]
        {
            new VersionedConfiguration.ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
            new VersionedConfiguration.ConfigMigration(new Version(1, 0), new Version(1, 1), () => ScheduledAlert = CycloneErrorsAlerts.Unscheduled.Code ),
            new VersionedConfiguration.ConfigMigration(new Version(1, 1), new Version(1, 2), () => Retries = 3),
        };
    }
    #endregion
}
