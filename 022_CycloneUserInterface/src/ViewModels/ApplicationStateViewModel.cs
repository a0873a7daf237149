/*
 * Turns the state machine adapter's state into a display string and keeps that string current. The
 * constructor fetches the adapter from InterfaceRepository, subscribes to its PropertyChanged
 * event and fills State once. Each later change to the adapter's State recomputes the text, and
 * Dispose removes the subscription.
 */
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Utilities;
using System;
using System.ComponentModel;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels;

public class ApplicationStateViewModel : ViewModelBase, IApplicationStateViewModel
{
    private readonly IStateMachineAdapter _stateMachineAdapter;

    private string _state;


    public ApplicationStateViewModel()
        : base(nameof(ApplicationStateViewModel))
    {
        _stateMachineAdapter = InterfaceRepository.Get<IStateMachineAdapter>();
        // A missing adapter makes construction fail here, before anything subscribes or reads its
        // State.
        if ( _stateMachineAdapter == null ) throw new NullReferenceException(nameof(_stateMachineAdapter));

        _stateMachineAdapter.PropertyChanged += OnStateMachinePropertyChanged;

        UpdateStatus();
    }

    #region IApplicationStateViewModel Members

    public string State
    {
        get => _state;

        private set
        {
            // Equal strings raise no notification, so repeated adapter events that give the same
            // text stay silent.
            if ( value == _state ) return;

            _state = value;
            NotifyPropertyChanged("", nameof(State));
        }
    }

    public void Dispose()
    {
        if ( _stateMachineAdapter != null )
        {
            _stateMachineAdapter.PropertyChanged -= OnStateMachinePropertyChanged;
        }
    }

    #endregion

    private void OnStateMachinePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if ( e.PropertyName != nameof(IStateMachineAdapter.State) ) return;

        UpdateStatus();
    }

    private void UpdateStatus()
    {
        // Only FatalError adds the error code as eight hex digits; for example, 255 gives
        // "FatalError - 0x000000FF".
        State = _stateMachineAdapter.State == ApplicationState.FatalError
            ? $"{_stateMachineAdapter.State} - 0x{_stateMachineAdapter.CurrentError:X8}"
            : $"{_stateMachineAdapter.State}";
    }
}
