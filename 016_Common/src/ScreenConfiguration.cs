/*
 * Get-only implementation of IScreenConfiguration whose values are fixed by the constructor. The
 * lists are stored by reference, not copied, so later changes to a passed list show through these
 * properties.
 */
using System.Collections.Generic;

namespace Common;

public sealed class ScreenConfiguration : IScreenConfiguration
{
    public ScreenConfiguration(string name, IList<string> alternativeNames, IList<IScreenElementConfiguration> leftPaneElements, IList<IScreenElementConfiguration> rightPaneElements)
    {
        Name = name;
        AlternativeNames = alternativeNames;
        LeftPaneElements = leftPaneElements;
        RightPaneElements = rightPaneElements;
    }
    public string Name { get; }
    public IList<string> AlternativeNames { get; }
    public IList<IScreenElementConfiguration> LeftPaneElements { get; }
    public IList<IScreenElementConfiguration> RightPaneElements { get; }
}
