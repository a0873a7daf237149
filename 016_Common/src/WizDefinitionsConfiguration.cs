/*
 * Root of the loaded model, pairing the wizard list with the generics section; the converter
 * builds it from the top-level "Wizards" and "Generics" keys.
 */
using System.Collections.Generic;

namespace Common;

public sealed class WizDefinitionsConfiguration : IWizDefinitionsConfiguration
{
    public WizDefinitionsConfiguration(IList<IWizardConfiguration> wizardsConfigurations, IGenericsConfigurations genericsConfigurations)
    {
        WizardsConfigurations = wizardsConfigurations;
        GenericsConfigurations = genericsConfigurations;
    }
    public IList<IWizardConfiguration> WizardsConfigurations { get; }
    public IGenericsConfigurations GenericsConfigurations { get; }
}
