/*
 * Primitive whose only setting is its initial-printer-setup wizard stage.
 */
namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IInitialPrinterSetupConfiguration : IPrimitiveConfiguration
    {
        InitialPrinterSetupWizardStage WizardStage { get; set; }
    }
}
