/*
 * Get-only holder for the generics screen list, set once at construction.
 */
using System.Collections.Generic;

namespace Common;

public sealed class GenericsConfigurations : IGenericsConfigurations
{
    public GenericsConfigurations(IList<IScreenConfiguration> screens)
    {
        Screens = screens;
    }
    public IList<IScreenConfiguration> Screens { get; }
}
