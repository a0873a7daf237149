/*
 * Configures the recover-wizard step as a prompt-to-continue variant with the primitive
 * RecoverWizard. Both constructors set the database-display and dynamic-argument flags to false.
 */
using System;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public sealed class RecoverWizardConfiguration : PromptToContinueConfiguration, IRecoverWizardConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// The prompt is the name of the RecoverWizard user-prompt enum value, not free text.
        /// RequiredAction is set to OK here because the base version constructor leaves it unset.
        /// </summary>
        public RecoverWizardConfiguration()
            : base(Version, OperationPrimitive.RecoverWizard, 1, -1)
        {
            this.RequiredAction = UserAction.OK;
            this.Prompt = UserPrompts.RecoverWizard.ToString();
        }

        /// <summary>
        /// RequiredAction comes from the base mapping of blockingType.
        /// </summary>
        public RecoverWizardConfiguration(
            string alias,
            int index,
            int nextOperationIndex,
            string prompt,
            PromptToContinueBlockingType blockingType,
            TimeSpan timeout)
            : base(
                OperationPrimitive.RecoverWizard,
                alias,
                index,
                nextOperationIndex,
                prompt,
                false,
                false,
                blockingType,
                timeout)
        {
        }
    }
}
