/*
 * Wraps a task-returning delegate as a command that disables itself while its task runs.
 * ExecuteAsync checks CanExecute, then sets the busy flag and raises CanExecuteChanged, then
 * awaits the delegate. Afterwards it clears the flag and raises the event again, even when the
 * task fails.
 */
using System;
using System.Threading.Tasks;

namespace Jaldetia.Common.Utilities.MVVM
{
    /// <summary>
    /// Command that runs a task; it cannot execute again until that task has finished.
    /// </summary>
    public class AsyncDelegateCommand : IAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;
        private bool _isExecuting;

        public AsyncDelegateCommand(Func<Task> execute, Func<bool> canExecute = null)
        {
            this._execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this._canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return !this._isExecuting && (this._canExecute == null || this._canExecute());
        }

        /// <summary>
        /// The parameter is ignored and the task is not handed back to the caller, so exceptions
        /// surface only through ExecuteAsync callers.
        /// </summary>
        public async void Execute(object parameter)
        {
            await this.ExecuteAsync();
        }

        public async Task ExecuteAsync()
        {
            // A second call while the first task is still pending returns at once without running
            // the delegate.
            if (!this.CanExecute(null))
            {
                return;
            }

            this._isExecuting = true;
            this.RaiseCanExecuteChanged();
            try
            {
                await this._execute();
            }
            finally
            {
                this._isExecuting = false;
                this.RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
