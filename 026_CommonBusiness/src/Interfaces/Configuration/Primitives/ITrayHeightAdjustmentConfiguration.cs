/*
 * Synchronous tray height adjustment settings holding one settable wizard stage value.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ITrayHeightAdjustmentConfiguration : IPrimitiveConfiguration
    {
        public TrayHeightAdjustmentWizardStage WizardStage { get; set; }
    }
}
