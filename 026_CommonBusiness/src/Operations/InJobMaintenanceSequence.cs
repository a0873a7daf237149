using Common.Business.Interfaces.Operations;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.Business.Operations
{
    /// <summary>
    /// In job main sequence
    /// </summary>
    /// <remarks>Scheduled sequence - => one operation => priority sequence </remarks>
    public class InJobMaintenanceSequence : OperationSequence, IInJobMaintenanceSequence
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sequenceName">name of the sequence</param>
        /// <param name="operations">collection of operations</param>
        /// <param name="validate">true to validate operations are of the correct type, false otherwise</param>
        public InJobMaintenanceSequence(string sequenceName, IList<IOperation> operations, bool validate = true)
            : base(OperationSequenceType.InJobMaintenance, sequenceName, operations, validate)
        {
            // A new sequence starts inactive until it is switched on at run time; Active is not
            // serialized, only Interval is.
            Active = false;
        }

        /// <summary>
        /// Gets or sets a value determining whether the maintenance sequence is active or not
        /// </summary>
        [IgnoreDataMember]
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the time interval for scheduling maintenance sequences
        /// </summary>
        [XmlAttribute]
        public TimeSpan Interval { get; set; }
    }
}
