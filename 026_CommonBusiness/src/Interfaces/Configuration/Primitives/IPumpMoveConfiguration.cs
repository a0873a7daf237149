/*
 * Settings for the asynchronous pump-move primitive: which pump to move and by how many steps.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IPumpMoveConfiguration : IAsyncPrimitiveConfiguration
    {
        /// <summary>
        /// Both values are read-only integers; no range is checked here.
        /// </summary>
        public int Pump { get; }

        public int Steps { get; }
    }
}
