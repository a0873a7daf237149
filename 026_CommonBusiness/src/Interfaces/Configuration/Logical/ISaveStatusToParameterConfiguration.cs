/*
 * Logical operation holding a list of entries, each a parameter id, a math operation, an operand
 * object and two unnamed flags.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface ISaveStatusToParameterConfiguration : IOperationConfiguration, ILogicalConfiguration
    {
        IList<Tuple<ParameterIDs, MathOperation, object, bool, bool>> ParameterList { get; set; }
    }
}
