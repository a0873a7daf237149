/*
 * Conditional operation that also shares data and acts as a generic true/false check; each rule
 * combines a name, action, value, type and logic item.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IGenericTrueFalseConfiguration : IConditionalConfiguration, IGenericTrueFalse, IDataSharingPrimitive
    {
        IList<Tuple<string, ActionItem, object, Type, LogicItem>> Rule { get; set; }        
    }
}
