/*
 * Configuration of the pre-print sequence at schema version 1.3, built with
 * OperationSequenceType.PrePrint. It adds no fields beyond the base and only defines its version
 * and migration chain.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;
using Common.Services.Errors;

namespace Common.Business.Configuration.Operation;

/// <summary>
/// Class for persisting the pre print operation sequence to disk
/// </summary>
public sealed class PrePrintSequenceConfiguration : OperationSequenceConfigurationBase
{
    /// <summary>
    /// Equal to the final target of GetMigrations, 1.3.
    /// </summary>
    private static readonly Version Version = new(1, 3);

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public PrePrintSequenceConfiguration
    (
        string name,
        Guid guid,
        string description, 
        bool inUse,
        uint scheduledAlert, 
        uint retries,
        IList<IOperationConfiguration> operationsConfigurations
    ) 
        : base(Version, OperationSequenceType.PrePrint, name, guid, description, inUse, scheduledAlert, retries,operationsConfigurations)
    {
    }
    
    /// <summary>
    /// Chain from 0.0 to 1.3: the first step changes nothing, 1.0 to 1.1 assigns a new Guid, 1.1 to
    /// 1.2 sets ScheduledAlert to the unscheduled alert code, and 1.2 to 1.3 sets Retries to 3.
    /// </summary>
    protected override IEnumerable<VersionedConfiguration.ConfigMigration> GetMigrations()
    {
        return new[]
        {
            new VersionedConfiguration.ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
            new VersionedConfiguration.ConfigMigration(new Version(1, 0), new Version(1, 1), () => Guid = Guid.NewGuid()),
            new VersionedConfiguration.ConfigMigration(new Version(1, 1), new Version(1, 2), () => ScheduledAlert = CycloneErrorsAlerts.Unscheduled.Code),
            new VersionedConfiguration.ConfigMigration(new Version(1, 2), new Version(1, 3), () => Retries = 3 ),
        };
    }
    #endregion
}
