/*
 * Settings for the asynchronous purge primitive; they also carry the IBuildDwell members.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IPurgeConfiguration : IAsyncPrimitiveConfiguration, IBuildDwell
    {
        /// <summary>
        /// Read-only purge sequence settings object.
        /// </summary>
        public PurgeSequenceConfiguration PurgeSeqConfiguration { get; }
    }
}
