/*
 * Conditional operation whose rules each combine a parameter id, an action, a value and a logic
 * item; BypassCache is a settable flag alongside them.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IParameterActionConfiguration : IConditionalConfiguration
    {
        IList<Tuple<ParameterIDs, ActionItem, object, LogicItem>> Rule { get; set; }
        bool BypassCache { get; set; }
    }
}
