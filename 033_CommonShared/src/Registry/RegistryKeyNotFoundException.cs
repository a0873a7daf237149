using System;

namespace Common.Shared.Registry
{
    /// <summary>
    /// Thrown when a registry key that is read does not exist.
    /// </summary>
    public class RegistryKeyNotFoundException : Exception
    {
        public RegistryKeyNotFoundException(string message)
            : base(message)
        {
        }
    }
}
