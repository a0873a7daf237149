/*
 * Opens a subkey of HKLM or HKCU through an explicitly chosen 32- or 64-bit registry view, so
 * lookups are not redirected by the running process's bitness.
 */
using System;
using Microsoft.Win32;

namespace BootstrapperApp
{
    internal class RegistryCompatabilityHelper
    {
        public enum RegArea
        {
            x64_HKLM,
            x86_HKLM,
            x64_HKCU,
            x86_HKCU
        }

        public static RegistryKey OpenSubKey(RegArea area, string subKeyName, bool writable)
        {
            RegistryKey hive;
            switch (area)
            {
                case RegArea.x64_HKLM:
                    hive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                    break;
                case RegArea.x86_HKLM:
                    hive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                    break;
                case RegArea.x64_HKCU:
                    hive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
                    break;
                case RegArea.x86_HKCU:
                    hive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
                    break;
                default:
                    // Reached only for a value cast to RegArea from an integer outside the four
                    // named members.
                    throw new ArgumentException("Invalid area option");
            }
            // Writable access opens or creates the subkey. Read-only access returns null when the
            // subkey does not exist, which callers must check.
            if (writable)
                return hive.CreateSubKey(subKeyName); // This will fail for writing HKLM when not admin and an exception will be thrown.
            else
                return hive.OpenSubKey(subKeyName);
        }
    }
}
