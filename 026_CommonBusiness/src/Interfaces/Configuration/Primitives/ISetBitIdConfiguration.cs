using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Defines the interface for the Set BitId Configuration.
    /// </summary>
    public interface ISetBitIdConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets or sets the global test id.
        /// </summary>
        public IGlobalTestId GlobalTestId { get; set; }
    }
}
