/*
 * Configures the InitialPrinterSetup primitive by recording which wizard stage it runs. Both
 * constructors pass version 1.0 to the base. The stage comes from the caller, or from a fixed
 * default.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class InitialPrinterSetupConfiguration : OperationConfiguration, IInitialPrinterSetupConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public InitialPrinterSetupWizardStage WizardStage { get;  set; }
        public InitialPrinterSetupConfiguration()
            : base(Version, OperationPrimitive.InitialPrinterSetup.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.InitialPrinterSetup;
            // The parameterless constructor picks this stage as its starting point, along with the
            // enum name as alias, index 1 and next index -1.
            WizardStage = InitialPrinterSetupWizardStage.Stage_1_VacuumSensorsCalibrationFailed;
        }

        public InitialPrinterSetupConfiguration(string alias, int index, int nextOperationIndex, InitialPrinterSetupWizardStage stage)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.InitialPrinterSetup;
            WizardStage = stage;
        }
    }
}
