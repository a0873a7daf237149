/*
 * Describes a prompt-to-continue step: a prompt the user answers, flags for reading display data
 * from the database and for generating dynamic arguments, and a blocking type that decides which
 * user action ends the prompt. Subclasses such as the yes-no and recover-wizard configurations
 * build on it through the version-and-index constructor. The full constructor derives
 * RequiredAction from the blocking type, so the two agree at construction. The migration steps for
 * this type change no fields.
 */
using System;
using System.Collections.Generic;
using Common.Business.Enumerations;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public class PromptToContinueConfiguration : PromptUserConfiguration, IPromptToContinueConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Parameterless form gives a step at index 1 with no successor, blocking OK-only and a
        /// zero timeout; the alias passed up is the primitive's enum name.
        /// </summary>
        public PromptToContinueConfiguration()
            : base(Version, OperationPrimitive.PromptToContinue.ToString())
        {
            // Set again because the base prompt constructor writes PromptUser.
            this.Primitive = OperationPrimitive.PromptToContinue;
            this.Index = 1;
            // -1 means no next operation, the lowest value the inherited validity check accepts.
            this.NextOperationIndex = -1;
            this.Prompt = "Prompt?";
            this.RequiredAction = UserAction.OK;
            this.PromptToContinueBlockingType = Business.PromptToContinueBlockingType.BlockingOkOnly;
            this.ReadDisplayDataFromDb = false;
            this.GenerateDynamicArguments = false;
            this.Timeout = new TimeSpan();
        }

        /// <summary>
        /// Form for subclasses that supply their own version and primitive. It does not set
        /// RequiredAction, so the subclass must set it, because the inherited validity check
        /// rejects a RequiredAction of zero. Prompt and Timeout keep the values the base
        /// constructor gives them.
        /// </summary>
        public PromptToContinueConfiguration(
            Version version,
            OperationPrimitive primitive,
            int index,
            int nextOperationIndex) : base(version, primitive.ToString(), index, nextOperationIndex)
        {
            this.Primitive = primitive;
            this.ReadDisplayDataFromDb = false;
            this.GenerateDynamicArguments = false;
            this.PromptToContinueBlockingType = Business.PromptToContinueBlockingType.BlockingOkOnly;
            this.Timeout = new TimeSpan();
        }

        public PromptToContinueConfiguration(
            OperationPrimitive primitive,
            string alias,
            int index,
            int nextOperationIndex,
            string prompt,
            bool readDisplayDataFromDb,
            bool generateDynamicArguments,
            PromptToContinueBlockingType blockingType,
            TimeSpan timeout) : base(Version, primitive, alias, index, nextOperationIndex, prompt, timeout)
        {
            this.ReadDisplayDataFromDb = readDisplayDataFromDb;
            this.GenerateDynamicArguments = generateDynamicArguments;
            this.PromptToContinueBlockingType = blockingType;
            // Maps the blocking type to the action that ends the prompt. For example,
            // BlockingOkAndCancel gives OKAndCancel and NonBlockingOkOnly gives NonBlockingOK,
            // while BlockingOkOnly or any unlisted value falls to the default and gives OK.
            switch (this.PromptToContinueBlockingType)
            {
                case Business.PromptToContinueBlockingType.BlockingCancelOnly:
                    this.RequiredAction = UserAction.Cancel;
                    break;
                case Business.PromptToContinueBlockingType.BlockingOkAndCancel:
                    this.RequiredAction = UserAction.OKAndCancel;
                    break;
                case Business.PromptToContinueBlockingType.NonBlockingNoOkNoCancel:
                    this.RequiredAction = UserAction.None;
                    break;
                case Business.PromptToContinueBlockingType.NonBlockingOkOnly:
                    this.RequiredAction = UserAction.NonBlockingOK;
                    break;
                case Business.PromptToContinueBlockingType.NonBlockingCancelOnly:
                    this.RequiredAction = UserAction.NonBlockingCancel;
                    break;
                default:
                    this.RequiredAction = UserAction.OK;
                    break;
            }
        }

        public bool ReadDisplayDataFromDb { get; set; }

        public bool GenerateDynamicArguments { get; set; }

        public Business.PromptToContinueBlockingType PromptToContinueBlockingType { get; set; }

        /// <summary>
        /// Both steps have empty actions, so running either step leaves every field as it was.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
                new ConfigMigration(new Version(1, 0), new Version(1, 1), () => { })
            };
        }
    }
}
