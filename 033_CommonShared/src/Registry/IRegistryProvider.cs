using System.Collections.Generic;

namespace Common.Shared.Registry
{
    /// <summary>
    /// Reads the Windows registry by full key path.
    /// </summary>
    public interface IRegistryProvider
    {
        IEnumerable<string> GetChildKeyNames(string parentKeyFullPath);
    }
}
