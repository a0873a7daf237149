/*
 * Logical operation whose property map is a list of entries, each two strings and a parameter id.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IUpdateFromParameterConfiguration : IOperationConfiguration, ILogicalConfiguration
    {
        IList<Tuple<string, string, ParameterIDs>> PropertyMap { get; set; }
    }
}
