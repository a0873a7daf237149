/*
 * Scale contract with event-driven updates and polled reads; each read returns success as a bool
 * and writes the weight through its ref argument.
 */
using System;
using Common.Business;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's scale.
    /// </summary>
    public interface IScaleWrapperAdapter
    {
        event EventHandler<ScaleEventArgs> ScaleChanged;
        bool IsConnected { get; }
        bool ReadImmediatelyFromScale(ref float weight);
        void Close();
        bool Connect();
        bool ResetScale();
        bool TareScale();
        bool ReadFromScale(ref float weight);
    }
}
