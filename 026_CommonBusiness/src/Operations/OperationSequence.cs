/*
 * Holds a named, typed list of operations and a retry budget for a sequence. The constructor
 * rejects an empty name or a null list. When validate is true it also rejects an empty list and
 * checks that operation indices run 1, 2, 3 in list order. Callers call RetriesExceeded once per
 * attempt and call ResetRetryCount to start counting again.
 */
using Common.Business.Interfaces.Operations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Business.Operations
{
    public abstract class OperationSequence : IOperationSequence
    {
        #region private member vars

        private uint _retryCount;

        #endregion

        #region ctor

        protected OperationSequence(OperationSequenceType sequenceType,
                                    string sequenceName,
                                    IList<IOperation> operations,
                                    bool validate = true)
        {
            if (string.IsNullOrEmpty(sequenceName)) throw new ArgumentNullException(nameof(sequenceName));
            if (operations == null) throw new ArgumentNullException(nameof(operations));
            if (validate && !operations.Any()) throw new ArgumentException("Sequence contains no elements");

            SequenceType = sequenceType;
            UniqueName = sequenceName;
            Operations = operations;

            if (validate)
            {
                Validate();
            }
        }

        #endregion

        #region public properties

        public int FirstOperationIndex { get; } = 1;
        public OperationSequenceType SequenceType { get; }
        public string UniqueName { get; set; }
        public Guid Guid { get; set; }
        public bool InUse { get; set; }
        public uint Alert { get; set; }
        public string Description { get; set; }
        public uint Retries { get; set; }
        public IList<IOperation> Operations { get; }

        #endregion

        #region private methods

        private void Validate()
        {
            var currentIndex = 0;

            foreach (var op in Operations)
            {
                // Each Index must equal its position plus one, so order matters as well as values:
                // a list indexed 1, 2, 4 throws on the third element.
                if (op.Index != currentIndex + 1) throw new ArgumentException("Operation indecies must be sequential");
                currentIndex++;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Compares before incrementing, so with Retries = 2 the first three calls return false (0,
        /// 1 and 2 are not above 2) and the fourth returns true.
        /// </summary>
        public bool RetriesExceeded() => _retryCount++ > Retries;

        public void ResetRetryCount() => _retryCount = 0;

        #endregion
    }
}
