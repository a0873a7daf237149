using System.Windows.Input;

namespace Jaldetia.Common.Utilities.MVVM
{
    /// <summary>A command whose CanExecute can be re-queried on demand.</summary>
    public interface IDelegateCommand : ICommand
    {
        /// <summary>Raises CanExecuteChanged so that bound controls ask CanExecute again.</summary>
        void RaiseCanExecuteChanged();
    }
}
