/*
 * Configuration of the service sequence at schema version 1.3, built with
 * OperationSequenceType.Service and no extra fields. It supplies only its version and a two-step
 * migration chain.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Operation;

/// <summary>
/// Class for persisting the service operation sequence to disk
/// </summary>
public sealed class ServiceSequenceConfiguration : OperationSequenceConfigurationBase
{
    /// <summary>
    /// Service sequence; schema version 1.3.
    /// </summary>
    private static readonly Version Version = new(1, 3);

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public ServiceSequenceConfiguration
    (
        string name,
        Guid guid,
        string description, 
        bool inUse,
        uint scheduledAlert, 
        uint retries,
        IList<IOperationConfiguration> operationsConfigurations
    ) 
        : base(Version, OperationSequenceType.Service, name, guid, description, inUse, scheduledAlert, retries, operationsConfigurations)
    {
    }
    
    /// <summary>
    /// Unlike most sequences here, the first step sets Retries to 10. A single empty step then
    /// jumps from 1.0 directly to 1.3, so there is no Guid or ScheduledAlert step.
    /// </summary>
    protected override IEnumerable<VersionedConfiguration.ConfigMigration> GetMigrations()
    {
        return new[]
        {
            new VersionedConfiguration.ConfigMigration(new Version(0, 0), new Version(1, 0), () => Retries = 10),
            new VersionedConfiguration.ConfigMigration(new Version(1, 0), new Version(1, 3), () => { }),
        };
    }
    #endregion
}
