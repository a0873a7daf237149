/*
 * Reports the current wizard stage of initial printer setup.
 */
namespace Common.Business.Interfaces.Operations;

public interface IInitialPrinterSetup
{
    public InitialPrinterSetupWizardStage WizardStage { get; }
}
