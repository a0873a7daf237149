/*
 * Is a prompt-to-continue configuration for the RecoverPrintJob primitive;
 * PromptToContinueConfiguration holds the prompt, required action, blocking type and timeout.
 */
using System;
using Common.Business.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Primitives
{
    public sealed class RecoverPrintJobConfiguration : PromptToContinueConfiguration, IRecoverPrintJobConfiguration
    {
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// By default the user must answer Ok to the maintenance-door check prompt, which is stored
        /// as the enum member's name string.
        /// </summary>
        public RecoverPrintJobConfiguration() : base(Version, OperationPrimitive.RecoverPrintJob, 1, -1)
        {
            RequiredAction = UserAction.Ok;
            Prompt = UserPrompts.CheckMaintenanceDoor.ToString();
        }

        /// <summary>
        /// This form does not pass this class's Version to the base, supplies two fixed false flags
        /// and leaves RequiredAction unset here.
        /// </summary>
        public RecoverPrintJobConfiguration(string alias, int index,
            int nextOperationIndex, string prompt, PromptToContinueBlockingType blockingType,
            TimeSpan timeout) : base(OperationPrimitive.RecoverPrintJob, alias, index, nextOperationIndex, prompt, false, false, blockingType, timeout)
        { }
    }
}
