/*
 * Configuration of an error recovery sequence at schema version 1.5. Beyond the shared sequence
 * fields, it stores the error codes and application states it applies to, and an error counter.
 * The constructor copies both sequences into new lists and passes the common fields with
 * OperationSequenceType.ErrorRecovery to the base. The migration chain fills in fields that older
 * stored versions did not have.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations.Qualification;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Machine;
using Common.Services;
using Common.Services.Errors;

namespace Common.Business.Configuration.Operation;

public sealed class ErrorRecoverySequenceConfiguration : OperationSequenceConfigurationBase, IErrorRecoverySequenceConfiguration
{
    private static readonly Version Version = new(1, 5);

    public ErrorRecoverySequenceConfiguration(
        string name, 
        Guid guid, 
        string description, 
        bool inUse, 
        uint scheduledAlert,
        uint retries, 
        IEnumerable<uint> errorCodes,
        IEnumerable<ApplicationState> states,
        IList<IOperationConfiguration> operationsConfigurations,
        int errorCounter
    ) 
        : base(Version, OperationSequenceType.ErrorRecovery, name, guid, description, inUse, scheduledAlert, retries, operationsConfigurations)
    {
        // A null argument leaves the list null rather than empty; a non-null one is copied by
        // ToList, so later changes to the caller's source do not show here.
        ErrorCodes = errorCodes?.ToList();
        States = states?.ToList();
        ErrorCounter = errorCounter;
    }

    protected override IEnumerable<VersionedConfiguration.ConfigMigration> GetMigrations()
    {
        // From 1.1 onward each step rewrites one field: first a new random Guid, then
        // ScheduledAlert set to the unscheduled alert code, then States set to an empty list, and
        // finally Retries set to 3.
        return new[]
        {
            // Added ErrorCounter
            new VersionedConfiguration.ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
            new VersionedConfiguration.ConfigMigration(new Version(1, 0), new Version(1, 1), () => { }),
            new VersionedConfiguration.ConfigMigration(new Version(1, 1), new Version(1, 2), () => Guid = Guid.NewGuid() ),
            new VersionedConfiguration.ConfigMigration(new Version(1, 2), new Version(1, 3), () => ScheduledAlert = CycloneErrorsAlerts.Unscheduled.Code ),
            new VersionedConfiguration.ConfigMigration(new Version(1, 3), new Version(1, 4), () => States = new List<ApplicationState>()),
            new VersionedConfiguration.ConfigMigration(new Version(1, 4), new Version(1, 5), () => Retries = 3),
        };
    }

    public IList<uint> ErrorCodes { get; set; }
    public IList<ApplicationState> States { get; set; }
    public int ErrorCounter { get; set; }

    /// <summary>
    /// Valid only when ErrorCounter is zero or more; for example, -1 fails.
    /// </summary>
    public override bool IsValid => ErrorCounter >= 0;
}
