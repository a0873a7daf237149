using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// The result-less task completion source that net48 lacks (it came with .NET 5).
    /// </summary>
    public class TaskCompletionSource : TaskCompletionSource<object>
    {
        public void SetResult() => SetResult(null);
    }
}
