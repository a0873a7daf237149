/*
 * Base for configuration objects that carry a schema version and can be migrated to the current
 * one. Setting SchemaVersion stores the text and a parsed Version, falling back to 0.0 when
 * parsing fails. The constructor stamps each new instance with the current version. Upgrade first
 * checks that the subclass's migrations form a gap-free chain. It then repeatedly applies the
 * migration whose From matches the stored version, advancing SchemaVersion to its To, until the
 * version equals the current one. ConfigMigration pairs two versions with the action that converts
 * the data between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Hardware.Interfaces.Configuration;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Hardware.Configuration
{
    public abstract class VersionedConfiguration : ModelBase, IVersionedConfiguration
    {
        public string SchemaVersion
        {
            get { return _schemaVersionString; }
            // Keeps the raw text and a parsed copy in step; text Version cannot parse, such as
            // null or "2" with no minor part, leaves the parsed copy at 0.0.
            set
            {
                _schemaVersionString = value;
                
                try
                {
                    _configurationVersion = new Version(value);
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Error, "Error parsing ConfigurationVersion " + value);
                    Logger.Log(ex);

                    _configurationVersion = new Version(0, 0);
                }
            }
        }

        /// <summary>
        /// Sorted by From, each migration's From must equal the previous one's To, or Upgrade
        /// refuses to run.
        /// </summary>
        protected abstract IEnumerable<ConfigMigration> GetMigrations();

        protected VersionedConfiguration(Version currentSchemaVersion)
        {
            if (currentSchemaVersion == null)
                throw new ArgumentNullException(nameof(currentSchemaVersion));

            CurrentSchemaVersion = currentSchemaVersion;
            // A new instance starts at the current version, so it needs no upgrade until
            // SchemaVersion is set to another value.
            SchemaVersion        = currentSchemaVersion.ToString();
        }

        protected Version CurrentSchemaVersion { get; set; }

        public virtual bool UpgradeRequired()
        {
            // A null string is replaced by "0.0" so the text matches the parsed fallback.
            if (SchemaVersion == null)
                SchemaVersion = new Version(0, 0).ToString();

            // Version equality compares every component, so "1.0" and "1.0.0" count as different
            // and would need a migration.
            return _configurationVersion != CurrentSchemaVersion;
        }

        public virtual bool Upgrade(ref List<string> upgradeMessages)
        {
            if (upgradeMessages == null)
                throw new ArgumentNullException(nameof(upgradeMessages));

            if (!UpgradeRequired())
                return false;

            Logger.Log(LogLevel.Info, $"Converting {GetType().Name} from Version {SchemaVersion} to {CurrentSchemaVersion}");
            var migrations = GetMigrations().ToList();

            if (!ValidateMigrations(migrations))
            {
                var message = "Migrations for class " + GetType().Name + " are not valid";
                Logger.Log(LogLevel.Error, message);
                upgradeMessages.Add(message);
                return false;
            }

            // Each pass applies one step and moves the version to that step's To; the loop ends
            // when the version equals the current one or a step is refused.
            while (UpgradeRequired())
            {
                var migration = migrations.FirstOrDefault(m => m.From == _configurationVersion);

                if (migration == null)
                {
                    var message = "No configuration to migrate " + GetType().Name + " from " + SchemaVersion;
                    Logger.Log(LogLevel.Warning, message);
                    upgradeMessages.Add(message);
                    // Without an exact match the lowest migration is tried; e.g. a config parsed
                    // as 0.0 with migrations starting at 1.0 runs the 1.0 step.
                    migration = migrations.OrderBy(m => m.From).First();
                }

                // A step that would not raise the version is refused, which also keeps the loop
                // from repeating forever; e.g. a config at 3.0 with only 1.0 to 2.0 available ends
                // here.
                if (migration.To <= _configurationVersion)
                {
                    var message = $"Invalid configuration to migrate {GetType().Name} from {migration.From} to {migration.To}";
                    Logger.Log(LogLevel.Error, message);
                    upgradeMessages.Add(message);
                    return false;
                }

                migration.Upgrade();
                // Setting SchemaVersion re-parses the text, advancing the parsed version used by
                // the next check.
                SchemaVersion = migration.To.ToString();
            }

            return true;
        }

        /// <summary>
        /// Example: 1.0 to 1.1 then 1.1 to 2.0 passes; 1.0 to 1.1 then 1.2 to 2.0 fails on the gap.
        /// </summary>
        private bool ValidateMigrations(List<ConfigMigration> migrations)
        {
            if (!migrations.Any())
            {
                Logger.Log(LogLevel.Error, "No migrations for class " + GetType().Name);
                return false;
            }

            Version previousTo = null;

            foreach (var migration in migrations.OrderBy(o => o.From))
            {
                if (previousTo != null)
                {
                    if (migration.From != previousTo)
                    {
                        Logger.Log(LogLevel.Error, $"Migrations for class {GetType().Name} are not valid have gap between versions {previousTo} and {migration.From}");
                        return false;
                    }
                }

                previousTo = migration.To;
            }

            return true;
        }

        private string _schemaVersionString;
        private Version _configurationVersion;

        /// <summary>
        /// Pairs a version step with the action that converts the data for it.
        /// </summary>
        protected class ConfigMigration
        {
            public Version From { get; }
            public Version To { get; }
            
            public ConfigMigration(Version from, Version to, Action upgrade)
            {
                if (from == null)
                    throw new ArgumentNullException(nameof(from));

                if (to == null)
                    throw new ArgumentNullException(nameof(to));

                if (upgrade == null)
                    throw new ArgumentNullException(nameof(upgrade));

                // Each step must raise the version strictly, which the loop in Upgrade depends on.
                if (from >= to)
                    throw new ArgumentException("from must be < to");

                From           = from;
                To             = to;
                _upgradeAction = upgrade;
            }

            public void Upgrade()
            {
                Logger.Log(LogLevel.Info, $"Upgrading {GetType().Name} configuration from {From} to {To}");
                _upgradeAction.Invoke();
            }

            private readonly Action _upgradeAction;
        }
    }
}
