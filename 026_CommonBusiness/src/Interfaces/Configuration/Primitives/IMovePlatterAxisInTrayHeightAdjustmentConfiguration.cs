using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Interface for IMovePlatterAxisInTrayHeightAdjustment configuration .
    /// </summary>
    public interface IMovePlatterAxisInTrayHeightAdjustmentConfiguration : IAsyncPrimitiveConfiguration
    {
        /// <summary>
        /// Gets the speed to move Platter Axis into tray height adjustment position.
        /// </summary>
        public int Speed { get; }
    }
}
