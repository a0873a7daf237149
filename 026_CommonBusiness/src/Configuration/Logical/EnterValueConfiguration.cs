/*
 * Configures an EnterValue user prompt that holds a list of string triples in PropertyMap. It
 * builds on PromptUserConfiguration with a fixed prompt text, a required action of CancelOk and a
 * timeout. Version 1.1 is paired with migrations from 0.0 to 1.0 and from 1.0 to 1.1, both with
 * empty bodies, so they alter no fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;
    using static Common.Hardware.Configuration.VersionedConfiguration;
    using Common.Services;

    public sealed class EnterValueConfiguration : PromptUserConfiguration, IEnterValueConfiguration
    {
        private static readonly Version Version = new Version(1, 1);

        /// <summary>
        /// Leaves PropertyMap null, so IsValid is false until it is set.
        /// </summary>
        public EnterValueConfiguration()
            : base(Version, OperationPrimitive.EnterValue.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.EnterValue;
        }

        public EnterValueConfiguration(string alias, int index, int nextOperationIndex, IList<Tuple<string, string, string>> propertyMap, TimeSpan timeout)
            : base(Version, OperationPrimitive.EnterValue, alias, index, nextOperationIndex, "Prompt?", timeout)
        {
            this.RequiredAction = UserAction.CancelOk;
            this.PropertyMap = propertyMap;
        }

        public IList<Tuple<string, string, string>> PropertyMap { get; set; }

        /// <summary>
        /// Replaces the inherited check: index must be positive, next index at least -1 and
        /// different from index, and PropertyMap non-empty. Example: index 2 with next 2 fails even
        /// when entries exist.
        /// </summary>
        public override bool IsValid => this.Index > 0 && this.NextOperationIndex >= -1 && this.Index != this.NextOperationIndex && this.PropertyMap != null && this.PropertyMap.Any();

        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
                       {
                           new ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }), 
                           new ConfigMigration(new Version(1, 0), new Version(1, 1), () => { }),
                       };
        }
    }
}
