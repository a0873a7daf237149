using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Configuration
{
    /// <summary>
    /// Configuration class for Printer and Cartridge maintenance.
    /// </summary>
    public sealed class MaintenanceSequenceConfiguration : VersionedConfiguration, IMaintenanceSequenceConfiguration
    {
        /// <summary>
        /// Current format version; stored configs with a lower version are brought up to it through
        /// GetMigrations.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Constructor
        /// </summary>
        public MaintenanceSequenceConfiguration()
            : this(new List<IOperationSequenceConfiguration>())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MaintenanceSequenceConfiguration(IList<IOperationSequenceConfiguration> operationSequences) : base(Version)
        {
            // The list is held as given, not copied, so changes made by the caller are visible
            // here.
            OperationSequenceConfigurations = operationSequences;
        }

        /// <summary>
        /// Gets configuration version migrations.
        /// </summary>
        /// <returns>Migrations, in order.  List needs to include one entry for each change between versions.</returns>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            // One no-op step from 0.0 to 1.0 so an unversioned config is stamped with the current
            // version.
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () =>
                {
                    // need for first update
                }),
            };
        }

        #region IMaintenanceSequenceConfiguration interface items

        /// <summary>
        /// Property
        /// Gets or sets the list of maintenance operation sequences referenced inthis configuration
        /// </summary>
        public IList<IOperationSequenceConfiguration> OperationSequenceConfigurations { get; set; }

        /// <summary>
        /// Does this configuration (version and format) need to be upgraded?
        /// </summary>
        /// <returns>True if upgrade required, false, if the format and version are this format.</returns>
        public override bool UpgradeRequired()
        {
            // Also true when any contained sequence is outdated, even if this container's own
            // version is current.
            return base.UpgradeRequired() || (OperationSequenceConfigurations.Any(c => c.UpgradeRequired()));
        }

        /// <summary>
        /// Upgrade any old format to the current, adding messages to the message list as needed.
        /// </summary>
        /// <param name="upgradeMessages">Messages to add too, if needed.</param>
        /// <returns>True if the upgrade completed.</returns>
        public override bool Upgrade(ref List<string> upgradeMessages)
        {
            if (upgradeMessages == null) throw new System.ArgumentNullException(nameof(upgradeMessages));

            // Sequences are upgraded before the container; the first failure stops the upgrade and
            // returns false, leaving earlier sequences already upgraded.
            foreach (IOperationSequenceConfiguration cfg in OperationSequenceConfigurations)
            {
                if (!cfg.UpgradeRequired())
                {
                    continue; // already converted (most likely group point to the same object)
                }

                if (!cfg.Upgrade(ref upgradeMessages))
                {
                    Logger.Log(LogLevel.Error, "Failed to upgrade " + cfg.Name);
                    return false;
                }
            }

            // The container's own migration runs only if something still needs it after the
            // sequences were upgraded.
            return !UpgradeRequired() || base.Upgrade(ref upgradeMessages);
        }

        #endregion IMaintenanceSequenceConfiguration interface items
    }
}
