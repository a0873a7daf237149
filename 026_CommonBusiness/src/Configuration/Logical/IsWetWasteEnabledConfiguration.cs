/*
 * Defines a conditional step that has no data of its own beyond its primitive, title and prompt.
 * Its validity rests entirely on the base index rules.
 */
using System;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;

    public class IsWetWasteEnabledConfiguration : ConditionalConfigurationBase, IIsWetWasteEnabledConfiguration
    {
        #region StaticFields

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Constructors and Destructors

        public IsWetWasteEnabledConfiguration()
            : base(Version, OperationPrimitive.IsWetWasteEnabled)
        {
            this.Title = "Is wet waste enabled";
            this.Prompt = "Enabled?";
        }

        public IsWetWasteEnabledConfiguration(
            string alias,
            int index = 1,
            int trueIndex = -1,
            int falseIndex = -1,
            string title = null,
            string prompt = null)
            : base(Version, OperationPrimitive.IsWetWasteEnabled, alias, index, trueIndex, falseIndex, title, prompt)
        {
            // The title is fixed here regardless of the title argument, while prompt keeps the
            // caller's value, which is null by default.
            this.Title = "Is wet waste enabled";
            this.Prompt = prompt;
        }

        #endregion
    }
}
