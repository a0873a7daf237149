/*
 * Get-only implementation of IWizardConfiguration, filled by the converter from "name", "operation
 * name" and "screens"; the screen list is kept by reference.
 */
using System.Collections.Generic;

namespace Common;

public sealed class WizardConfiguration : IWizardConfiguration
{
    public WizardConfiguration(string name, string operationName, IList<IScreenConfiguration> screens)
    {
        Name = name;
        OperationName = operationName;
        Screens = screens;
    }
    public string Name { get; }
    public string OperationName { get; }
    public IList<IScreenConfiguration> Screens { get; }
}
