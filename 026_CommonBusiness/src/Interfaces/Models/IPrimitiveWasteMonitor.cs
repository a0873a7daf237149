using Common.Business.Operations;
using Common.Hardware;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// A contract for an object that is watching the execution of operation primitives so that it can report on the
    /// amount of waste produced in a sequence.
    /// </summary>
    public interface IPrimitiveWasteMonitor
    {
        /// <summary>
        /// Tells the monitor that a primitive is starting execution.
        /// </summary>
        /// <param name="uniquePrimitive">The unique ID of the primitive that is starting execution.</param>
        /// <param name="inlet">The inlet the primitive runs on.</param>
        /// <param name="channelVolumes">The channel volumes.</param>
        void PrimitiveStarting(OperationPrimitive uniquePrimitive, WasteInlet inlet, float[] channelVolumes);
    }
}
