/*
 * User-prompt operation whose property map is a list of string triples describing the values to
 * enter.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IEnterValueConfiguration : IPromptUserConfiguration
    {
        IList<Tuple<string, string, string>> PropertyMap { get; set; }
    }
}
