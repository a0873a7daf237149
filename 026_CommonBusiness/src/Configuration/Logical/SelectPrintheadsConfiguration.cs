/*
 * Configures a prompt that asks the user to pick printheads. SelectSingle switches RequiredAction
 * between SelectSinglePrinhead and SelectPrintheads. The step inherits the prompt validity check
 * and has a 1.0-to-1.1 migration that sets SelectSingle.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public class SelectPrintheadsConfiguration : PromptUserConfiguration, ISelectPrintheadsConfiguration
    {
        private static readonly Version Version = new Version(1, 1);

        /// <summary>
        /// Defaults to single selection, with RequiredAction SelectSinglePrinhead to match.
        /// </summary>
        public SelectPrintheadsConfiguration()
            : base(Version, OperationPrimitive.SelectPrintheads.ToString())
        {
            this.Primitive = OperationPrimitive.SelectPrintheads;
            this.Prompt = "Select Printheads";
            this.SelectSingle = true;
            this.RequiredAction = UserAction.SelectSinglePrinhead;
            this.Timeout = TimeSpan.Zero;
        }

        /// <summary>
        /// index and nextIndex come last with the defaults 1 and -1. For example, selectSingle
        /// false gives RequiredAction SelectPrintheads.
        /// </summary>
        public SelectPrintheadsConfiguration(string prompt, bool selectSingle, string alias, TimeSpan timeout, int index = 1, int nextIndex = -1)
            : base(Version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.SelectPrintheads;
            this.Prompt = prompt;
            this.SelectSingle = selectSingle;
            this.RequiredAction = selectSingle ? UserAction.SelectSinglePrinhead : UserAction.SelectPrintheads;
            this.Timeout = timeout;
        }

        /// <summary>
        /// Only the constructors keep this flag in step with RequiredAction; a later change leaves
        /// RequiredAction unchanged.
        /// </summary>
        public bool SelectSingle { get; set; }

        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () => {}),
                new ConfigMigration(
                    new Version(1, 0),
                    new Version(1, 1),
                    () =>
                    {
                        // Records migrated from 1.0 get SelectSingle set to false, and
                        // RequiredAction is left as loaded.
                        this.SelectSingle = false;
                    })
            };
        }
    }
}
