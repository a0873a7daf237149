/*
 * Base for steps that choose between two successors, held in OkOperationIndex and
 * NotOkOperationIndex, with Title and Prompt as text. The two-argument constructor uses the
 * primitive's name as the alias. The five-argument constructor resets both branches to -1 and the
 * title to Conditional. The eight-argument constructor takes branches, title and prompt from the
 * caller and fixes the next index at -99.
 */
namespace Common.Business.Configuration.Logical
{
    using System;

    using Common.Business.Configuration.Operation;
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;

    public abstract class ConditionalConfigurationBase : OperationConfiguration, IConditionalConfiguration
    {
        protected ConditionalConfigurationBase(Version version, OperationPrimitive primitive)
            : base(version, primitive.ToString(), 1, -1)
        {
            this.Primitive = primitive;
        }

        protected ConditionalConfigurationBase(Version version, OperationPrimitive primitive, string alias, int index = 1, int nextIndex = -1)
            : base(version, alias, index, nextIndex)
        {
            this.Primitive = primitive;
            this.OkOperationIndex = -1;
            this.NotOkOperationIndex = -1;
            this.Title = "Conditional";
        }

        protected ConditionalConfigurationBase(Version version, OperationPrimitive primitive, string alias, int index, int okOperationIndex, int notOkOperationIndex,
                                               string title, string prompt)
            : base(version, alias, index, -99)
        {
            this.Primitive = primitive;
            this.OkOperationIndex = okOperationIndex;
            this.NotOkOperationIndex = notOkOperationIndex;
            this.Title = title;
            this.Prompt = prompt;
        }


        public int OkOperationIndex { get; set; }

        public int NotOkOperationIndex { get; set; }

        public string Title { get; set; }

        public string Prompt { get; set; }

        public string Tooltip { get; }

        /// <summary>
        /// Checks indices only and does not call the inherited check. Example: index 3 with
        /// OkOperationIndex 3 fails, index 3 with 4 and -1 passes, and index 0 fails.
        /// </summary>
        public override bool IsValid => this.Index > 0 && this.OkOperationIndex >= -1 && this.NotOkOperationIndex >= -1 && this.Index != this.OkOperationIndex && this.Index != this.NotOkOperationIndex;
    }
}
