/*
 * Abstract base for steps that prompt the user. It adds the prompt text, the action the user must
 * take and a timeout to the shared operation fields, along with a validity check that subclasses
 * inherit or extend.
 */
using System;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public abstract class PromptUserConfiguration : Operation.OperationConfiguration, IPromptUserConfiguration
    {
        protected PromptUserConfiguration(Version version, string alias, int index = 1, int nextIndex = -1)
            : base(version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.PromptUser;
            this.Prompt = "Prompt?";
            this.Timeout = TimeSpan.FromSeconds(0);
        }

        /// <summary>
        /// Chains to the first constructor, which sets PromptUser, a default prompt and a zero
        /// timeout, and then overwrites all three with the given values.
        /// </summary>
        protected PromptUserConfiguration(
            Version version,
            OperationPrimitive primitive,
            string alias,
            int index,
            int nextOperationIndex,
            string prompt,
            TimeSpan timeout)
            : this(version, alias, index, nextOperationIndex)
        {
            this.Primitive = primitive;
            this.Prompt = prompt;
            this.Timeout = timeout;
        }

        public string Prompt { get; set; }

        public UserAction RequiredAction { get; set; }

        public TimeSpan Timeout { get; set; }

        public override bool IsValid
        {
            // Valid when the index is positive, the next index is -1 or above and differs from the
            // index, and RequiredAction is not zero. For example, Index 1 with Next -1 passes,
            // while Index 2 with Next 2 fails.
            get { return this.Index > 0 && this.NextOperationIndex >= -1 && this.Index != this.NextOperationIndex && this.RequiredAction != 0; }
        }
    }
}
