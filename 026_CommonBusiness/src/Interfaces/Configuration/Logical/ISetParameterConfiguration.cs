/*
 * User prompt that sets parameters in a given mode; each entry holds a parameter id, five unnamed
 * flags and a value object, alongside IsSetFwCounters and cache-bypass flags.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface ISetParameterConfiguration : IPromptUserConfiguration
    {
        SetParameterMode Mode { get; set; }
        IList<Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>> ParameterList { get; set; }
        bool IsSetFwCounters { get; set; }
        bool BypassCache { get; set; }
    }
}
