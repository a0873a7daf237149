/*
 * Defines a generic conditional step whose primitive is Conditional by default; the third
 * constructor lets a caller choose any OperationPrimitive. Each constructor forwards to the
 * five-argument ConditionalConfigurationBase constructor and then assigns fields again. These
 * repeated assignments only change the outcome where they differ from what the base already set.
 */
using System;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Operations;

    public sealed class ConditionalConfiguration : ConditionalConfigurationBase
    {
        #region Static Methods and Operators

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Uses the enum name as the alias, with index 1 and both branches at -1. That combination
        /// passes IsValid.
        /// </summary>
        public ConditionalConfiguration()
            : base(Version, OperationPrimitive.Conditional, OperationPrimitive.Conditional.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.Conditional;
        }

        public ConditionalConfiguration(string alias, int index = 1, int nextIndex = -1)
            : base(Version, OperationPrimitive.Conditional, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.Conditional;
            OkOperationIndex = -1;
            NotOkOperationIndex = -1;
            Title = "Conditional";
        }

        /// <summary>
        /// The base stores -99 as the next index, and the branch targets are then written here.
        /// IsValid rejects a branch index below -1 or one that equals index.
        /// </summary>
        public ConditionalConfiguration(OperationPrimitive primitive, string alias, int index, int okOperationIndex, int notOkOperationIndex,
                                        string title, string prompt)
            : base(Version, primitive, alias, index, -99)
        {
            Primitive = primitive;
            OkOperationIndex = okOperationIndex;
            NotOkOperationIndex = notOkOperationIndex;
            Title = title;
            Prompt = prompt;
        }

        #endregion
    }
}
