/*
 * Conditional operation holding a list of parameter checks, each a parameter id, a math operation
 * and an operand object.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IIsParameterValidConfiguration : IConditionalConfiguration
    {
        IList<Tuple<ParameterIDs, MathOperation, object>> ParameterList { get; set; }
    }
}
