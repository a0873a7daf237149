/*
 * Configures a yes-no prompt that branches to one of two operation indexes instead of a single
 * next index. It builds on the prompt-to-continue configuration and fixes the primitive to
 * PromptYesNo. In the full constructor, YesNo replaces the RequiredAction that the base derived
 * from the blocking type.
 */
using System;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public class PromptYesNoConfiguration : PromptToContinueConfiguration, IPromptYesNoConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Both branch indexes start at -1, meaning no target.
        /// </summary>
        public PromptYesNoConfiguration()
            : base(Version, OperationPrimitive.PromptYesNo, 1, -1)
        {
            this.Index = 1;
            this.YesOperationIndex = -1;
            this.NoOperationIndex = -1;
            this.Title = "Yes-No";
            this.Prompt = "Prompt?";
            this.Timeout = new TimeSpan();
        }

        /// <summary>
        /// The base gets -1 as its next index and BlockingOkOnly, because the branch indexes below
        /// carry the flow for this step.
        /// </summary>
        public PromptYesNoConfiguration(
            string alias,
            int index,
            int yesOperationIndex,
            int noOperationIndex,
            string title,
            string prompt,
            bool generateDynamicArguments,
            TimeSpan timeout)
            : base(
                OperationPrimitive.PromptYesNo,
                alias,
                index,
                -1,
                prompt,
                false,
                generateDynamicArguments,
                Business.PromptToContinueBlockingType.BlockingOkOnly,
                timeout)
        {
            // Assigned after the base constructor has mapped BlockingOkOnly to OK, so YesNo
            // replaces that value.
            this.RequiredAction = UserAction.YesNo;
            this.YesOperationIndex = yesOperationIndex;
            this.NoOperationIndex = noOperationIndex;
            this.Title = title;
        }

        public int YesOperationIndex { get; set; }

        public int NoOperationIndex { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Checks the two branch indexes in place of NextOperationIndex and does not test
        /// RequiredAction. A branch of -1 is allowed: Index 3 with Yes 4 and No -1 is valid, while
        /// Yes 3 is not.
        /// </summary>
        public override bool IsValid => this.Index > 0 &&
                                        this.YesOperationIndex >= -1 &&
                                        this.NoOperationIndex >= -1 &&
                                        this.Index != this.YesOperationIndex &&
                                        this.Index != this.NoOperationIndex;
    }
}
