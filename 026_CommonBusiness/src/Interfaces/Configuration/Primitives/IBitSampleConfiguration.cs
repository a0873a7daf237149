/*
 * Primitive settings for sampling, like IBitConfiguration but with rules of just name, type and
 * units, and no BIT logic, failure reason or abort flag.
 */
using System;
using System.Collections.Generic;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IBitSampleConfiguration : IPrimitiveConfiguration
    {
        IList<Tuple<string, Type, Units>> Rule { get; set; }
        IList<Tuple<string, string, MathOperation, object, Type, Units>> Expressions { get; set; }
        IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> ExtendedExpressions { get; set; }
        bool UseStepIdIndex { get; set; }
    }
}
