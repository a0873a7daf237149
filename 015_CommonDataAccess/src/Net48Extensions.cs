using System.Collections.Generic;

namespace Common.DataAccess
{
    /// <summary>
    /// The .NET Core collection methods this library calls, for net48.
    /// </summary>
    internal static class Net48Extensions
    {
        public static bool TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
                return false;
            dictionary.Add(key, value);
            return true;
        }
    }
}
