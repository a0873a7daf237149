using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using System.Collections.Generic;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for clearing error states, with three flags. The class is at version 1.1 and
    /// so needs the migration below.
    /// </summary>
    public sealed class ClearErrorStateConfiguration : Operation.OperationConfiguration, IClearErrorStateConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 1);
        /// <summary>
        /// All three flags default to false in this form.
        /// </summary>
        public ClearErrorStateConfiguration()
            : base(Version, OperationPrimitive.ClearErrorState.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.ClearErrorState;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ClearErrorStateConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        /// <param name="clearAnyError">Determines if any error state clears all errors.</param>
        /// <param name="clearOfflineErrors">Determines if offline errors should be cleared.</param>
        /// <param name="clearActiveErrors">Determines if active errors should be cleared.</param>
        public ClearErrorStateConfiguration(string alias, int index, int nextIndex, bool clearAnyError, bool clearOfflineErrors, bool clearActiveErrors)
            : base(Version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.ClearErrorState;
            this.ClearAnyError = clearAnyError;
            this.ClearOfflineErrors = clearOfflineErrors;
            this.ClearActiveErrors = clearActiveErrors;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether or not the operation should clear any error state.
        /// </summary>
        public bool ClearAnyError { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether or not the operation should clear offline errors.
        /// </summary>
        public bool ClearOfflineErrors { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether or not the operation should clear active errors.
        /// </summary>
        public bool ClearActiveErrors { get; set; }

        /// <summary>
        /// Upgrades stored configurations step by step from 0.0 to 1.1. Each step's lambda changes
        /// this instance.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            // Going from 0.0 to 1.0 changes nothing.
            return new[]
            {
                new ConfigMigration(new System.Version(0, 0), new System.Version(1, 0), () => { }),
                new ConfigMigration(
                    new System.Version(1, 0),
                    new System.Version(1, 1),
                    () => 
                    {
                        // Going from 1.0 to 1.1 overwrites all three flags, leaving only offline
                        // error clearing on. Any stored values are replaced.
                        this.ClearAnyError = false;
                        this.ClearActiveErrors = false;
                        this.ClearOfflineErrors = true;
                    })
            };
        }
    }
}
