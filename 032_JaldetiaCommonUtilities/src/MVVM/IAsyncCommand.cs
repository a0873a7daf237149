using System.Threading.Tasks;

namespace Jaldetia.Common.Utilities.MVVM
{
    /// <summary>A command whose work is a task.</summary>
    public interface IAsyncCommand : IDelegateCommand
    {
        Task ExecuteAsync();
    }
}
