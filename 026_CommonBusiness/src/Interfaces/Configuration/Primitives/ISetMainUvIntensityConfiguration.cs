/*
 * Synchronous primitive settings with one read-only integer intensity; this interface fixes no
 * unit or range.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ISetMainUvIntensityConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets Intensity.
        /// </summary>
        public int Intensity { get; }
    }
}
