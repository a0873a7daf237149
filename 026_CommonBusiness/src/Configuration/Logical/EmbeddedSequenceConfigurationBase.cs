/*
 * Base for steps that refer to a Sequence and a HostSequence by name string, kept next to the
 * inherited index data. The subclass supplies the version and primitive.
 */
using System;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Configuration.Operation;
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;

    public class EmbeddedSequenceConfigurationBase : OperationConfiguration, IEmbeddedSequenceConfiguration
    {
        #region Constructors and Destructors

        /// <summary>
        /// Leaves both names null, so the result is invalid until they are set.
        /// </summary>
        public EmbeddedSequenceConfigurationBase(Version version, OperationPrimitive primitive)
            : base(version, primitive.ToString(), 1, -1)
        {
            this.Primitive = primitive;
        }

        public EmbeddedSequenceConfigurationBase(Version version, OperationPrimitive primitive, string alias, int index = 1, int nextIndex = -1, string sequence = null, string hostSequence = null)
                : base(version, alias, index, nextIndex)
        {
            this.Primitive = primitive;
            this.Sequence = sequence;
            this.HostSequence = hostSequence;
        }

        #endregion

        #region Public Properties

        public string Sequence { get; set; }

        public string HostSequence { get; set; }

        /// <summary>
        /// Both names must be non-empty and the inherited check must pass as well. An empty string
        /// fails just as null does.
        /// </summary>
        public override bool IsValid => !string.IsNullOrEmpty(this.Sequence) && !string.IsNullOrEmpty(this.HostSequence) && base.IsValid;

        #endregion
    }
}
