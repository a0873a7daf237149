/*
 * Lets the view reset the application's error state after a super-user password check.
 * PasswordEntered reads the password from the PasswordBox passed as the command parameter and asks
 * the command handler to validate it. It calls ResetErrorState only when the response is
 * ResponseCode.Ok; any other response changes nothing.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class ResetErrorStateViewModel
    {
        private ICommand _passwordCommand;
        private ICommand _getFocusCommand;
        private readonly ICommandHandlerAdapter _commandHandlerAdapter;
        private readonly IStateMachineAdapter _stateMachineAdapter;

        public ResetErrorStateViewModel()
        {
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter == null) throw new System.NullReferenceException(nameof(_commandHandlerAdapter));
            _stateMachineAdapter = InterfaceRepository.Get<IStateMachineAdapter>();
            if (_stateMachineAdapter == null) throw new System.NullReferenceException(nameof(_stateMachineAdapter));
        }
        
        /// <summary>
        /// PasswordEntered does not read this; it takes the password from the PasswordBox instead.
        /// </summary>
        public string Password { get; set; }

        public ICommand PasswordCommand => _passwordCommand ?? (_passwordCommand = new DelegateCommand<object>(PasswordEntered));

        public ICommand GetFocusCommand => _getFocusCommand ?? (_getFocusCommand = new DelegateCommand<object>(GetFocus));

        public void PasswordEntered(object sender)
        {
            // If the parameter is not a PasswordBox, password becomes null and is still passed to
            // the validator.
            PasswordBox textbox = sender as PasswordBox;
            string password = textbox?.Password;
            
            if (_commandHandlerAdapter.ValidateSuperUserPassword(password) == ResponseCode.Ok)
            {
                _stateMachineAdapter.ResetErrorState();
            }
        }

        /// <summary>
        /// Moves keyboard focus to the PasswordBox given as the command parameter.
        /// </summary>
        private void GetFocus(object sender)
        {
            var element = sender as PasswordBox;
            Keyboard.Focus(element);
        }
    }
}
