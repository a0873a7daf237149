/*
 * Holds the printer type and IP for the installer, stored under a per-user registry key. The
 * constructor loads any stored values and then lets non-empty arguments replace them. Save writes
 * both back as strings. Failures in Load or Save are logged and reported through ErrorNotifier,
 * not thrown.
 */
using System;
using Microsoft.Win32;

namespace BootstrapperApp {
    class InstallerOptions {
        // using the same fields as the app, so that they can be set independently for testing
        public string PrinterType;
        public string PrinterIp;

        const string regsitryPath = @"Software\Brisavia\ZalneVik PolyJet Server";

        public InstallerOptions(string type, string ip) {
            Log.Standard($"InstallerOptions - old Values: printerType: {PrinterType}, printerIp: {PrinterIp}");

            // Load first, so that nullable args override the Loaded values.
            Load();

            // Only an empty string keeps the loaded value; null passes the test and replaces it.
            if (type != "") PrinterType = type;
            if (ip != "") PrinterIp = ip;

            Log.Standard($"InstallerOptions - New Values: printerType: {PrinterType}, printerIp: {PrinterIp}");
        }

        public void Load() {
            try {
                // A missing key leaves both fields unchanged. The "" default means a missing value
                // yields an empty string, never null.
                RegistryKey rootKey = Registry.CurrentUser.OpenSubKey(regsitryPath);

                if (rootKey != null) {
                    var value = rootKey.GetValue("PrinterType", "");
                    if (value != null) {
                        PrinterType = value.ToString();
                        Log.Standard($"Found RegKey, printerType: {PrinterType}");
                    }

                    value = rootKey.GetValue("PrinterIp", "");
                    if (value != null) {
                        PrinterIp = value.ToString();
                        Log.Standard($"Found RegKey, PrinterIp: {PrinterIp}");
                    }
                }
            } catch (Exception e) {
                Log.Error("Unable to load options",e);
                ErrorNotifier.Send(e, "Unable to load options");
            }
        }

        public void Save()
        {
            try {
                Log.Standard("Saving Options");

                // CreateSubKey opens the key or creates it if absent. A null field makes SetValue
                // throw, which lands in the catch below.
                RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(regsitryPath);
                if (rootKey == null) {
                    Log.Standard("Unable to create registry key");
                }

                rootKey.SetValue("PrinterType", PrinterType, RegistryValueKind.String);
                rootKey.SetValue("PrinterIp", PrinterIp, RegistryValueKind.String);

            } catch (Exception e) {
                Log.Error("Unable to save options",e);
                ErrorNotifier.Send(e, "Unable to save options");
            }
        }
    }
}
