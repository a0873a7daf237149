/*
 * Configuration of a wizard sequence at schema version 1.0, built with
 * OperationSequenceType.Wizard. Besides the base fields, it only adds the
 * IWizardSequenceConfiguration interface.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Machine;
using Common.Services.Errors;

namespace Common.Business.Configuration.Operation;

public sealed class WizardSequenceConfiguration : OperationSequenceConfigurationBase, IWizardSequenceConfiguration
{
    private static readonly Version Version = new (1, 0);

    public WizardSequenceConfiguration(
        string name,
        Guid guid,
        string description, 
        bool inUse,
        uint scheduledAlert, 
        uint retries,
        IList<IOperationConfiguration> operationsConfigurations
    ) 
        : base(Version, OperationSequenceType.Wizard, name, guid, description, inUse, scheduledAlert, retries, operationsConfigurations)
    {
    }

    /// <summary>
    /// A single step from 0.0 to 1.0 with an empty action, so reaching the current version rewrites
    /// no field.
    /// </summary>
    protected override IEnumerable<VersionedConfiguration.ConfigMigration> GetMigrations()
    {
        return new[]
        {
            new VersionedConfiguration.ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
        };
    }
}
