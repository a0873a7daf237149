/*
 * Primitive settings for a BIT: rules, expressions and extended expressions that carry units as
 * well as types, a step-id index flag, the BIT logic type, a failure reason and whether failure
 * aborts the BIT.
 */
using System;
using System.Collections.Generic;
using Common.Services;
using Common.Services.Errors;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IBitConfiguration : IPrimitiveConfiguration
    {
        IList<Tuple<string, ActionItem, object, Type, Units, LogicItem>> Rule { get; set; }
        IList<Tuple<string, string, MathOperation, object, Type, Units>> Expressions { get; set; }
        IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> ExtendedExpressions { get; set; }
        bool UseStepIdIndex { get; set; }
        BitLogicTypes BitLogic { get; set; }
        string FailureReason { get; set; }
        bool AbortBitIfFail { get; set; }
    }
}
