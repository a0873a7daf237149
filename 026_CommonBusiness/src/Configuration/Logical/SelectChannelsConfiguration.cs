/*
 * Configures a prompt that asks the user to pick channels. SelectSingle switches RequiredAction
 * between SelectSingleChannel and SelectChannels. The step inherits the prompt validity check, and
 * the 1.0-to-1.1 migration sets SelectSingle to false.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public class SelectChannelsConfiguration : PromptUserConfiguration, ISelectChannelsConfiguration
    {
        private static readonly Version Version = new Version(1, 1);

        /// <summary>
        /// Defaults to multi-channel selection, with RequiredAction set to SelectChannels to match.
        /// </summary>
        public SelectChannelsConfiguration()
            : base(Version, OperationPrimitive.SelectChannels.ToString())
        {
            this.Primitive = OperationPrimitive.SelectChannels;
            this.Prompt = "Select Channels";
            this.SelectSingle = false;
            this.RequiredAction = UserAction.SelectChannels;
            this.Timeout = TimeSpan.Zero;
        }

        /// <summary>
        /// index and nextIndex come last with the defaults 1 and -1. RequiredAction is derived from
        /// selectSingle: true gives SelectSingleChannel and false gives SelectChannels.
        /// </summary>
        public SelectChannelsConfiguration(string prompt, bool selectSingle, string alias, TimeSpan timeout, int index = 1, int nextIndex = -1)
            : base(Version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.SelectChannels;
            this.Prompt = prompt;
            this.SelectSingle = selectSingle;
            this.RequiredAction = selectSingle ? UserAction.SelectSingleChannel : UserAction.SelectChannels;
            this.Timeout = timeout;
        }

        /// <summary>
        /// Only the constructors keep this flag in step with RequiredAction; setting it later
        /// leaves RequiredAction unchanged.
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
                        // False matches the parameterless default, and RequiredAction is not
                        // touched here.
                        this.SelectSingle = false;
                    })
            };
        }
    }
}
