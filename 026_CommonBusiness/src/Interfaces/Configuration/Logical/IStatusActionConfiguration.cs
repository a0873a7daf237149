/*
 * Conditional operation built from three lists: rules of name, action, value, type and logic item;
 * expressions applying a math operation to two strings and a value; and extended expressions using
 * an extended operation, plus a UseErrorModuleId flag.
 */
using Common.Business.Interfaces.Configuration.Operation;
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IStatusActionConfiguration : IConditionalConfiguration
    {
        IList<Tuple<string, ActionItem, object, Type, LogicItem>> Rule { get; set; }
        IList<Tuple<string, string, MathOperation, object, Type>> Expressions { get; set; }
        IList<Tuple<string, string, ExtendedOperation, string, Type>> ExtendedExpressions { get; set; }
        bool UseErrorModuleId { get; set; }
    }
}
