/*
 * Primitive whose only setting is its environment-settings wizard stage.
 */
namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IEnvironmentSettingsConfiguration : IPrimitiveConfiguration
    {
        EnvironmentSettingsWizardStage WizardStage { get; set; }
    }
}
