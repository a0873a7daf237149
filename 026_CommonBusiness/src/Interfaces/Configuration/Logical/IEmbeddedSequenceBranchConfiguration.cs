using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    /// <summary>
    /// Settings of the embedded sequence branch step.
    /// </summary>
    public interface IEmbeddedSequenceBranchConfiguration : IOperationConfiguration, ILogicalConfiguration
    {
        IList<Tuple<string, int, int>> Sequences { get; set; }
    }
}
