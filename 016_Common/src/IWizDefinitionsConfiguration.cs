/*
 * Root read-only contract combining the wizard list with the generics section.
 */
using System.Collections.Generic;

namespace Common;

public interface IWizDefinitionsConfiguration
{
    IList<IWizardConfiguration> WizardsConfigurations { get; }
    IGenericsConfigurations GenericsConfigurations { get; }
}
