/*
 * Shared base for every sequence configuration. It stores the sequence type, identity, text,
 * flags, alert, retry count and the list of operation configurations. It extends the versioned
 * upgrade so child operations are upgraded before the sequence itself. UpgradeRequired reports
 * true if the sequence or any child is out of date. Upgrade walks the children, stops at the first
 * failure, and only then calls the base upgrade for the sequence, appending messages to the
 * caller's list along the way.
 */
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;
using System;
using System.Linq;
using Common.Business.Operations.Qualification;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Configuration.Operation;

/// <summary>
/// Class for persisting an operation sequence to disk
/// </summary>
public abstract class OperationSequenceConfigurationBase : VersionedConfiguration , IOperationSequenceConfiguration
{
    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    protected OperationSequenceConfigurationBase
    (
        Version schemaVersion,
        OperationSequenceType sequenceType,
        string name,
        Guid guid,
        string description,
        bool inUse,
        uint scheduledAlert,
        uint retries,
        IList<IOperationConfiguration> operationsConfigurations)
        : base(schemaVersion)
    {
        SequenceType = sequenceType;
        Name = name;
        Description = description;
        OperationConfigurations = operationsConfigurations;
        InUse = inUse;
        ScheduledAlert = scheduledAlert;
        Retries = retries;
        Guid = guid;
    }

    #endregion

    #region IOperationSequenceConfiguration Members

    /// <summary>
    /// Set only by the constructor; each subclass fixes it, and nothing here can change it
    /// afterwards.
    /// </summary>
    public OperationSequenceType SequenceType { get; }

    public Guid Guid { get; set; }

    /// <summary>
    /// Name of operation sequence
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// UI user-friendly description
    /// </summary>
    public string Description { get; set; }

    public string Category { get; set; }

    public bool InUse { get; set; }
    public uint ScheduledAlert { get; set; }
    public uint Retries { get; set; }

    /// <summary>
    /// Configurations of the operations to be performed in this operation sequence 
    /// </summary>
    public IList<IOperationConfiguration> OperationConfigurations { get; set; }
    #endregion

    /// <summary>
    /// Subclasses override this with their own checks; the base accepts everything.
    /// </summary>
    public virtual bool IsValid => true;
    public override bool UpgradeRequired()
    {
        // Checks the sequence first, then each child; Any stops at the first child that needs an
        // upgrade.
        return base.UpgradeRequired() || OperationConfigurations.Any(c => c.UpgradeRequired());
    }

    public override bool Upgrade(ref List<string> upgradeMessages)
    {
        // The list must be non-null because both success and failure messages are added to it.
        if (upgradeMessages == null) throw new ArgumentNullException(nameof(upgradeMessages));

        foreach (var c in OperationConfigurations)
        {
            if (!c.UpgradeRequired())
                continue;

            if (!c.Upgrade(ref upgradeMessages))
            {
                var str = $"Failed to upgrade {c.Primitive} config";
                Logger.Log(LogLevel.Error, str);
                upgradeMessages.Add(str);
                // Returns at the first failing child, so children already upgraded keep their new
                // state, later children stay unchanged and the sequence's own upgrade is not
                // attempted.
                return false;
            }

            upgradeMessages.Add($"Successfully upgraded {c.Alias} in sequence {Name}");
        }

        // Re-evaluates after the children: if only children needed work, returns true without
        // calling the base; otherwise the base result decides.
        return !UpgradeRequired() || base.Upgrade(ref upgradeMessages);
    }
}

public sealed class OperationSequenceConfigurationWrapper
{
    public IOperationSequenceConfiguration OperationSequenceConfiguration { get; set; }

    public OperationSequenceConfigurationWrapper()
    {

    }

    public OperationSequenceConfigurationWrapper(IOperationSequenceConfiguration operationSequenceConfiguration)
    {
        OperationSequenceConfiguration = operationSequenceConfiguration;
    }
}
