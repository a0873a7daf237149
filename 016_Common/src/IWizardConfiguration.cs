/*
 * Read-only contract for one wizard: name, operation name and screen list.
 */
using System.Collections.Generic;

namespace Common;

public interface IWizardConfiguration
{
    string Name { get; }
    string OperationName { get; }
    IList<IScreenConfiguration> Screens { get; }
}
