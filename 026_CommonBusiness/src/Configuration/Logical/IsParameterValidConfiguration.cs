/*
 * Defines a conditional step holding a list of parameter checks, each a ParameterIDs value, a
 * MathOperation and an object operand, with true and false branch targets. Validity adds one rule
 * to the base index rules: the list must not be null.
 */
using System.Collections.Generic;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;
    using Common.Services;

    using System;

    public sealed class IsParameterValidConfiguration : ConditionalConfigurationBase, IIsParameterValidConfiguration
    {
        #region StaticFields

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Constructors and Destructors

        public IsParameterValidConfiguration() : base(Version, OperationPrimitive.IsParameterValid)
        {
            this.Title = "Is parameter valid?";
            this.Prompt = "Is valid?";
        }

        public IsParameterValidConfiguration(string alias, int index = 1, int trueIndex = -1, int falseIndex = -1, string title = null, string prompt = null, IList<Tuple<ParameterIDs, MathOperation, Object>> parameterList = null)
            : base(Version, OperationPrimitive.IsParameterValid, alias, index, trueIndex, falseIndex, title, prompt)
        {
            // Reassigns what the base already stored, so a null title and prompt stay null here.
            // The parameterless constructor supplies defaults instead.
            this.Title = title;
            this.Prompt = prompt;
            this.ParameterList = parameterList;
        }

        #endregion

        #region Public Properties

        public IList<Tuple<ParameterIDs, MathOperation, Object>> ParameterList { get; set; }

        /// <summary>
        /// An empty list passes, since only null is rejected.
        /// </summary>
        public override bool IsValid => base.IsValid && (this.ParameterList != null);

        #endregion
    }
}
