/*
 * Read-only contract for one screen: its name, alternative names and two pane element lists.
 */
using System.Collections.Generic;

namespace Common;

public interface IScreenConfiguration
{
    string Name { get; }
    IList<string> AlternativeNames { get; }
    IList<IScreenElementConfiguration> LeftPaneElements { get; }
    IList<IScreenElementConfiguration> RightPaneElements { get; }
}
