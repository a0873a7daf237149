/*
 * A read-only view of the application state for reporting. It covers the current state, its
 * timestamp, the current error and operation, and the pending user interaction data: prompt,
 * arguments, lists and parameters. Changes are announced both as plain PropertyChanged and as
 * WithValuePropertyChanged, which carries the values.
 */
using Common.Services;
using Common.Business.Interfaces.Operations;
using Common.Services.Interfaces;
using System.ComponentModel;

namespace Common.Business.Interfaces.StateMachines;

public interface IReportState : INotifyPropertyChanged
{
    event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged; 

    ApplicationState State { get; }
    IStateTimestamp LastUpdated { get; }
    uint CurrentError { get; }
    IOperation CurrentOperation { get; }

    UserAction CurrentUserAction { get; }
    string[] SelectFromList { get; }
    string[] LoopFromList { get; }
    IParameter[] UpdateParameters { get; }
    ICoreValue[] UpdateProperties { get; }
    string UserPrompt { get; }
    string[] UserPromptArgs { get; }
}
