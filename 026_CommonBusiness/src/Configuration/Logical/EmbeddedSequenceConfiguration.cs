/*
 * Defines a concrete EmbeddedSequence step that adds nothing of its own. Both constructors forward
 * to EmbeddedSequenceConfigurationBase with the EmbeddedSequence primitive, so validity depends on
 * Sequence and HostSequence both being non-empty.
 */
using System;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Operations;

    public class EmbeddedSequenceConfiguration : EmbeddedSequenceConfigurationBase
    {
        #region Fields

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Constructors and Destructors

        public EmbeddedSequenceConfiguration()
            : base(Version, OperationPrimitive.EmbeddedSequence)
        {
        }

        public EmbeddedSequenceConfiguration(string alias, int index = 1, int nextOperationIndex = -1, string sequence = null, string hostSequence = null)
                : base(Version, OperationPrimitive.EmbeddedSequence, alias, index, nextOperationIndex, sequence, hostSequence)
        {
        }

        #endregion
    }
}
