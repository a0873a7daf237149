/*
 * Configures an InJobBranch step that holds a list of sequence entries, each a string and two
 * integers. The parameterless constructor leaves the list null, so that instance stays invalid
 * until Sequences is set. The full constructor rejects a null list even though the parameter
 * defaults to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Configuration.Operation;
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;

    public class EmbeddedSequenceBranchConfiguration : OperationConfiguration, IEmbeddedSequenceBranchConfiguration
    {
        #region Fields

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Constructors and Destructors

        public EmbeddedSequenceBranchConfiguration()
            : base(Version, OperationPrimitive.InJobBranch.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.InJobBranch;
        }

        public EmbeddedSequenceBranchConfiguration(string alias, int index = 1, IList<Tuple<string, int, int>> sequences = null)
                : base(Version, alias, index, -1)
        {
            if (sequences == null)
            {
                throw new ArgumentNullException("sequences");
            }

            this.Primitive = OperationPrimitive.InJobBranch;
            this.Sequences = sequences;
        }

        #endregion

        #region Public Properties

        public IList<Tuple<string, int, int>> Sequences { get; set; }

        public override bool IsValid
        {
            get
            {
                // Groups entries by their third item, and any group with more than one member is a
                // duplicate. Example: (a,1,5) and (b,2,5) share 5 and make the configuration
                // invalid.
                var duplicates =
                    this.Sequences?.GroupBy(c => c.Item3)
                        .Where(
                            g => g.Skip(1).Any());

                // An empty list is invalid. A null list is invalid too.
                return this.Sequences != null && this.Sequences.Any() && !duplicates.Any() && base.IsValid;
            }
        }

        #endregion
    }
}
