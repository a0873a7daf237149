/*
 * Conditional operation holding a maximum duration and a list of operation primitives, each paired
 * with a string.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IPrimitiveDurationConfiguration : IConditionalConfiguration
    {
        TimeSpan MaximumDuration { get; set; }
        IList<Tuple<OperationPrimitive, string>> Primitives { get; set; }
    }
}
