/*
 * Settings for the asynchronous wipe-in primitive; the shape matches IMaintWipeConfiguration.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IMaintWipeInConfiguration : IAsyncPrimitiveConfiguration
    {
        /// <summary>
        /// Plain integer; no unit or range is set here.
        /// </summary>
        public int Speed { get; set; }
    }
}
