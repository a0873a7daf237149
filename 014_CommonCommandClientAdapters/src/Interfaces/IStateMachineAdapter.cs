using System;
using System.ComponentModel;
using Common.Services;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's application state and current error, kept current.
    /// </summary>
    public interface IStateMachineAdapter : INotifyPropertyChanged
    {
        ApplicationState State { get; }
        uint CurrentError { get; }
        event EventHandler FatalError;
        void ResetErrorState();
    }
}
