/*
 * Supplies dictionary, concurrent-queue and array helpers as extension methods for the net48
 * build.
 */
using System.Collections.Concurrent;

namespace Common.Utilities;

/// <summary>
/// The .NET Core collection methods this library calls, for net48.
/// </summary>
internal static class Net48Extensions
{
    /// <summary>
    /// Returns false and keeps the existing value when the key is present.
    /// </summary>
    public static bool TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        if (dictionary.ContainsKey(key))
            return false;
        dictionary.Add(key, value);
        return true;
    }

    /// <summary>
    /// Dequeues until empty. Items added concurrently may be removed too.
    /// </summary>
    public static void Clear<T>(this ConcurrentQueue<T> queue)
    {
        while (queue.TryDequeue(out _)) { }
    }

    /// <summary>
    /// Sets indices startIndex to startIndex+count-1: start 2, count 3 sets 2, 3 and 4.
    /// </summary>
    public static void Fill<T>(this T[] array, T value, int startIndex, int count)
    {
        for (int i = startIndex; i < startIndex + count; i++)
            array[i] = value;
    }
}
