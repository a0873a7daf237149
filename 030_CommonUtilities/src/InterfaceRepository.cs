using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Common.Utilities
{
    /// <summary>
    /// General Interface Repository
    /// </summary>
    public class InterfaceRepository
    {
        /// <summary>
        /// The registry is process-wide and keyed by exact Type, so an entry is found only by that
        /// same type and never through a base type or an interface.
        /// </summary>
        private static ConcurrentDictionary<Type, object> _internalInterfaces = new ConcurrentDictionary<Type, object>();

        /// <summary>
        /// Add an appliction interface of the specfied type.  An interface set by an earlier call is kept
        /// </summary>
        public static void Add(Type type, object interf)
        {
            Logger.Log(LogLevel.LOW, $"Add generic interface: {type}");
            // TryAdd never replaces an existing entry; to change one, call Remove first.
            _internalInterfaces.TryAdd(type, interf);
        }

        /// <summary>
        /// Retrieve an application interface of the specified type
        /// </summary>
        public static T Get<T>() where T : class
        {
            Logger.Log(LogLevel.LOW, "Looking for generic interface: " + typeof(T).FullName);
            if (!_internalInterfaces.TryGetValue(typeof(T), out object value))
            {
                Logger.Log(LogLevel.ERROR, "Failed to find generic interface: " + typeof(T).FullName);
                DumpRegisteredInterfaces();
                return null;
            }
            // If the stored object is not a T, the result is null even though the key exists.
            return value as T;
        }

        /// <summary>
        /// Dump (LOW) the registered interfaces
        /// </summary>
        private static void DumpRegisteredInterfaces()
        {
            foreach (var kvp in _internalInterfaces)
            {
                Logger.Log(LogLevel.LOW, $"Found interfaces for key {kvp.Key}: {kvp.Value.GetType()}");
            }
        }

        /// <summary>
        /// Remove an application interface of the specified type
        /// </summary>
        public static bool Remove(Type type)
        {
            Logger.Log(LogLevel.LOW, $"Remove interface: {type}");
            return _internalInterfaces.TryRemove(type, out _);
        }
    }
}
