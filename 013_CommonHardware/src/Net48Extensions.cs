using System.Collections.Concurrent;

namespace Common.Hardware
{
    /// <summary>
    /// The collection method this library calls that net48 lacks.
    /// </summary>
    internal static class Net48Extensions
    {
        public static void Clear<T>(this BlockingCollection<T> collection)
        {
            while (collection.TryTake(out _)) { }
        }
    }
}
