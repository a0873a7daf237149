/*
 * User prompt offering labels, each a string paired with an integer, held in a concrete List.
 */
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface ISelectionConfiguration : IPromptUserConfiguration
    {
        List<KeyValuePair<string, int>> Labels { get; set; }
    }
}
