using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Operation;

/// <summary>
/// Class for persisting the ready to print operation sequence to disk
/// </summary>
public sealed class ReadyToPrintSequenceConfiguration : OperationSequenceConfigurationBase
{
    /// <summary>
    /// Ready-to-print sequence; schema version 1.3.
    /// </summary>
    private static readonly Version Version = new(1, 3);

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public ReadyToPrintSequenceConfiguration
    (
        string name,
        Guid guid,
        string description, 
        bool inUse,
        uint scheduledAlert, 
        uint retries,
        IList<IOperationConfiguration> operationsConfigurations
    ) 
        : base(Version, OperationSequenceType.ReadyToPrint, name, guid, description, inUse, scheduledAlert, retries, operationsConfigurations)
    {
    }
    
    /// <summary>
    /// The first step sets Retries to 10, not the 3 used by most other sequences.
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
