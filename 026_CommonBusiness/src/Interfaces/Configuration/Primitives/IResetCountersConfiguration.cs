using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings for resetting counters tied to one wizard.
    /// </summary>
    public interface IResetCountersConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets or sets the wizard name.
        /// </summary>
        string WizardName { get; set; }
    }
}
