/*
 * Settings for the asynchronous wipe primitive; on top of the shared async contract they carry
 * only a speed.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IMaintWipeConfiguration : IAsyncPrimitiveConfiguration
    {
        /// <summary>
        /// Plain integer; this interface fixes no unit or range.
        /// </summary>
        public int Speed { get; set; }
    }
}
