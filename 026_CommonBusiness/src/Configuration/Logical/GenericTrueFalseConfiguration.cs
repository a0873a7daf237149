/*
 * Defines a conditional step whose Rule is a list of five-part tuples. Both constructors set
 * MustGetData to true and Write to false. Both also set Title to TitleText, overriding any title
 * argument. IsValid is inherited, so Rule is not checked.
 */
using System;
using System.Collections.Generic;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Interfaces.Operations;
    using Common.Business.Operations;
    using Common.Services;

    public sealed class GenericTrueFalseConfiguration : ConditionalConfigurationBase, IGenericTrueFalseConfiguration
    {
        #region StaticFields

        private static readonly Version Version = new Version(1, 0);

        private const string TitleText = "Generic True-False";
        private const string PromptText = "Evaluate Shared Data";

        #endregion

        #region Constructors and Destructors

        public GenericTrueFalseConfiguration() 
            : base(Version, OperationPrimitive.GenericTrueFalse)
        {
            this.Index = 1;
            this.OkOperationIndex = -1;
            this.NotOkOperationIndex = -1;
            this.Title = TitleText;
            this.Prompt = PromptText;
            this.Write = false;
            this.SourceSequencePrimitive = "";
            this.WriteType = null;
            this.ReadType = null;
            this.MustGetData = true;
        }

        /// <summary>
        /// sourceSequencePrimitive defaults to an empty string rather than null, which matches the
        /// parameterless constructor.
        /// </summary>
        public GenericTrueFalseConfiguration(string alias, int index = 1, int trueIndex = -1, int falseIndex = -1, 
            string title = null, string prompt = null, IList<Tuple<String, ActionItem, Object, Type, LogicItem>> rule = null, 
            string sourceSequencePrimitive = "", Type readType = null)
            : base(Version, OperationPrimitive.GenericTrueFalse, alias, index, trueIndex, falseIndex, title, prompt)
        {
            this.Title = GenericTrueFalseConfiguration.TitleText;
            // Only the empty string is replaced: prompt "" gives PromptText, while the default
            // null stays null.
            this.Prompt = prompt == String.Empty? PromptText : prompt;
            this.Rule = rule;
            this.Write = false;

            this.MustGetData = true;
            
            this.SourceSequencePrimitive = sourceSequencePrimitive;
            // WriteType is not assigned here, so it keeps its default of null.
            this.ReadType = readType;
        }
        #endregion

        #region Public Properties

        public IList<Tuple<string, ActionItem, Object, Type, LogicItem>> Rule { get; set; }

        public Boolean Write { get; set; }

        public string SourceSequencePrimitive { get; set; }

        public Type ReadType { get; set; }

        public Type WriteType { get; set; }

        public bool MustGetData { get; set; }
        #endregion
    }
}
