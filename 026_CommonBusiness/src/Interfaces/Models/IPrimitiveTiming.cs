/*
 * Pairs an operation primitive with an index, an alias and a duration; ISequenceTiming keeps a
 * list of these in Times.
 */
using System;
using Common.Business.Operations;

namespace Common.Business.Interfaces.Models
{
    public interface IPrimitiveTiming
    {
        OperationPrimitive OperationPrimitive { get; set; }
        int Index { get; set; }
        string Alias { get; set; }
        TimeSpan Duration { get; set; }
    }
}
