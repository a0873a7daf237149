using Common.Services;
using Jaldetia.Common.Utilities.MVVM;
using System.Collections.Generic;

namespace Cyclone.UserInterface.ViewModels.OperationSequence
{
    /// <summary>
    /// Represents a state that can be selected
    /// </summary>
    public class SelectableState : ModelBase
    {
        private bool _isEnabled;
        /// <summary>
        /// A new state starts both selected and enabled.
        /// </summary>
        public SelectableState(ApplicationState state)
        {
            State = state;
            IsSelected = true;
            _isEnabled = true;
        }
        /// <summary>
        /// Application state associated with this selectable state
        /// </summary>
        public ApplicationState State { get; set; }
        /// <summary>
        /// Whether the state is selected or not
        /// </summary>
        public bool IsSelected { get; set; }
        /// <summary>
        /// Whether the state is enabled (can be selected or not)
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                NotifyPropertyChanged();
            }
        }
    }

    /// <summary>
    /// A list of errors and states
    /// </summary>
    public class SelectableErrorsStates
    {
        /// <summary>
        /// The list starts empty, never null, so it can be added to straight away.
        /// </summary>
        public SelectableErrorsStates()
        {
            applicationStates = new List<ApplicationState>();
        }
        /// <summary>
        /// Contain all the application state of the validation
        /// </summary>
        public List<ApplicationState> applicationStates { get; set; }
        /// <summary>
        /// The recovered state error code 
        /// </summary>
        public uint ErrorCode { get; set; }
        /// <summary>
        /// The recovered state
        /// </summary>
        public string ErrorRecoveryState { get; set; }
    }
}
