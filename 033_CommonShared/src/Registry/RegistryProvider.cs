/*
 * Lists the subkey names of a registry key given as a full path. The first segment of the path
 * must be HKEY_LOCAL_MACHINE, and the rest is opened under Registry.LocalMachine.
 */
using System;
using System.Collections.Generic;

namespace Common.Shared.Registry
{
    /// <summary>
    /// Registry access under HKEY_LOCAL_MACHINE, the only base key supported.
    /// </summary>
    public class RegistryProvider : IRegistryProvider
    {
        private const string LocalMachineKeyName = "HKEY_LOCAL_MACHINE";

        public IEnumerable<string> GetChildKeyNames(string parentKeyFullPath)
        {
            if (string.IsNullOrWhiteSpace(parentKeyFullPath))
            {
                throw new ArgumentException("A registry key path is required.", nameof(parentKeyFullPath));
            }

            // The base key is the text before the first backslash: HKEY_LOCAL_MACHINE\SOFTWARE\X
            // gives base HKEY_LOCAL_MACHINE and subpath SOFTWARE\X, while a path with no backslash
            // is taken whole as the base key.
            var separatorIndex = parentKeyFullPath.IndexOf('\\');
            var baseKeyName = separatorIndex < 0 ? parentKeyFullPath : parentKeyFullPath.Substring(0, separatorIndex);
            // The comparison is ordinal and case-sensitive, so a lowercase base name is rejected
            // as unsupported.
            if (baseKeyName != LocalMachineKeyName)
            {
                throw new NotSupportedException($"The specified base registry key '{baseKeyName}' is not supported.");
            }

            if (separatorIndex < 0)
            {
                return Microsoft.Win32.Registry.LocalMachine.GetSubKeyNames();
            }

            // OpenSubKey opens the key read-only and returns null when it is missing, which is
            // turned into RegistryKeyNotFoundException.
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(parentKeyFullPath.Substring(separatorIndex + 1)))
            {
                if (key == null)
                {
                    throw new RegistryKeyNotFoundException($"The registry key '{parentKeyFullPath}' does not exist.");
                }

                // GetSubKeyNames returns an array, so the names stay valid after the key is
                // disposed.
                return key.GetSubKeyNames();
            }
        }
    }
}
