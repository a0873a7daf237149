/*
 * Two command types over delegates: a parameterless action gated by an optional predicate, and a
 * typed action whose parameter is cast to T. Neither tracks its own enabled state, so callers
 * invoke RaiseCanExecuteChanged when the predicate's inputs change and bound controls ask
 * CanExecute again.
 */
using System;

namespace Jaldetia.Common.Utilities.MVVM
{
    /// <summary>Command that runs an action, enabled while the optional predicate returns true.</summary>
    public class DelegateCommand : IDelegateCommand
    {
        private readonly Action _execute;
        private readonly Func<object, bool> _canExecute;

        /// <summary>
        /// Adapts the parameterless predicate by ignoring the parameter; a null predicate stays
        /// null, so CanExecute returns true.
        /// </summary>
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
            : this(execute, canExecute == null ? (Func<object, bool>)null : _ => canExecute())
        {
        }

        /// <summary>The predicate receives the command parameter.</summary>
        public DelegateCommand(Action execute, Func<object, bool> canExecute)
        {
            this._execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this._canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return this._canExecute == null || this._canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            // The command parameter is not passed to the action, and CanExecute is not consulted
            // here.
            this._execute();
        }

        public void RaiseCanExecuteChanged()
        {
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Command that runs an action with the command parameter as a <typeparamref name="T"/>.</summary>
    public class DelegateCommand<T> : IDelegateCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this._execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this._canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // A parameter that is not a T makes the cast throw; null passes through when T is a
            // reference type.
            return this._canExecute == null || this._canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            this._execute((T)parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
