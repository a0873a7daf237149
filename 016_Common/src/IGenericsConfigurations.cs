/*
 * Read-only contract exposing the generics section's list of screens.
 */
using System.Collections.Generic;

namespace Common;

public interface IGenericsConfigurations
{
    IList<IScreenConfiguration> Screens { get; }
}
