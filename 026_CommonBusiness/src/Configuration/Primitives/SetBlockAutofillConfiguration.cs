using System;
using System.Collections.Generic;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the SetBlockAutofill operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="ISetBlockAutofillConfiguration" />
    public sealed class SetBlockAutofillConfiguration : Operation.OperationConfiguration, ISetBlockAutofillConfiguration, ISetBlockAutofill
    {
        #region Public types/data

        /// <summary>
        /// Version 1.2 matches the last migration below; a saved 1.1 configuration is upgraded
        /// through the 1.1 to 1.2 step.
        /// </summary>
        private static readonly Version Version = new Version(1, 2);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetBlockAutofillConfiguration"/> class.
        /// </summary>
        public SetBlockAutofillConfiguration()
            : base(Version, Operations.OperationPrimitive.SetBlockAutofill.ToString(), 1, -1)
        {
            // Odd, even and UseErrorModuleId keep the bool default false in a fresh instance.
            Primitive = Operations.OperationPrimitive.SetBlockAutofill;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetBlockAutofillConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="oddChannels">if set to <c>true</c> [odd channels].</param>
        /// <param name="evenChannels">if set to <c>true</c> [even channels].</param>
        /// <param name="useErrorModuleId">if set to <c>true</c> [use error module id].</param>
        public SetBlockAutofillConfiguration(string alias, int index, int nextIndex, bool oddChannels, bool evenChannels, bool useErrorModuleId)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = Operations.OperationPrimitive.SetBlockAutofill;
            OddChannels = oddChannels;
            EvenChannels = evenChannels;
            UseErrorModuleId = useErrorModuleId;
        }

        #endregion

        #region SetBlockAutofillConfiguration Members

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public override bool IsValid => base.IsValid;

        /// <summary>
        /// Gets or sets odd channels.
        /// </summary>
        /// <value>The odd channels.</value>
        public bool OddChannels { get; set; }

        /// <summary>
        /// Gets or sets even channels.
        /// </summary>
        /// <value>The even channels.</value>
        public bool EvenChannels { get; set; }
        
        /// <summary>
        /// Gets the migrations.
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            // Each step runs from its From version to its To version, so the chain must stay
            // contiguous from 0.0 up to the current Version.
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () =>
                {
                    // No changes
                }),
                new ConfigMigration(new Version(1, 0), new Version(1, 1), () =>
                {
                    // No changes
                }),
                new ConfigMigration(new Version(1, 1), new Version(1, 2), () =>
                {
                    // Configurations saved before 1.2 had no UseErrorModuleId setting, so the
                    // upgrade sets it off explicitly.
                    UseErrorModuleId = false;
                })
            };
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use error module identifier].
        /// </summary>
        /// <value><c>true</c> if [use error module identifier]; otherwise, <c>false</c>.</value>
        public bool UseErrorModuleId { get; set; }
        
        #endregion
    }
}
