/*
 * Holds how long one operation took, under the operation's primitive, index and alias.
 * SequenceTiming finds entries by Alias and adds elapsed time to Duration.
 */
using System;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Common.Business.Models
{
    public class PrimitiveTiming : IPrimitiveTiming
    {
        public PrimitiveTiming()
        {
        }

        /// <summary>
        /// A null operation throws NullReferenceException on the first property read.
        /// </summary>
        public PrimitiveTiming(IOperation primitive, TimeSpan duration)
        {
            OperationPrimitive = primitive.Primitive;
            Index = primitive.Index;
            Alias = primitive.Alias;
            Duration = duration;
        }

        public OperationPrimitive OperationPrimitive { get; set; }

        public int Index { get; set; }

        public string Alias { get; set; }

        public TimeSpan Duration { get; set; }
    }
}
