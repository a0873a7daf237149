using System.ComponentModel;
using Common.Hardware;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's primitive mode, kept current.
    /// </summary>
    public interface IPrimitiveModeManagerAdapter : INotifyPropertyChanged
    {
        PrimitiveModeManagerStatus Status { get; }
        bool CanEnterPrimitiveMode();
        bool CanLeavePrimitiveMode();
        void EnterPrimitiveMode();
        void LeavePrimitiveMode();
    }
}
