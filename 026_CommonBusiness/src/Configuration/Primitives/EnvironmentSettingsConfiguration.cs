/*
 * Configures the EnvironmentSettings primitive by recording which wizard stage it runs. The
 * parameterless constructor opens at LanguageSettings with the enum name as alias, index 1 and
 * next index -1. The other constructor takes the stage from the caller, and both pass version 1.0
 * to the base.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class EnvironmentSettingsConfiguration : OperationConfiguration, IEnvironmentSettingsConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Declared ahead of the constructors, and assigned in both of them, so an instance never
        /// carries an unset stage by accident.
        /// </summary>
        public EnvironmentSettingsWizardStage WizardStage { get; set; }
        public EnvironmentSettingsConfiguration()
            : base(Version, OperationPrimitive.EnvironmentSettings.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.EnvironmentSettings;
            WizardStage = EnvironmentSettingsWizardStage.LanguageSettings;
        }

        public EnvironmentSettingsConfiguration(string alias, int index, int nextOperationIndex, EnvironmentSettingsWizardStage stage)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.EnvironmentSettings;
            WizardStage = stage;
        }
    }
}
