/*
 * Stores firmware-upgrade state, per-board version strings, machine type, and application and
 * shutdown status as named values under one HKEY_LOCAL_MACHINE subkey, so a later run or another
 * process can read them. Most setters open the existing key for writing and do nothing when it is
 * missing. The application and shutdown status setters create the key first. Getters fall back to
 * 0, -1, null or Mercury when the key or the value is absent. Deleters either pass false for
 * throwOnMissingValue or catch the exception that DeleteValue raises.
 */
using Common.Hardware;
using Common.Services;
using Microsoft.Win32;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Common.Business.Helpers
{
    [ExcludeFromCodeCoverage]
	public static class UpgradeRegistryHelper
	{
		/// <summary>
		/// All three path constants name the same subkey, so every value in this class lives under
		/// one key.
		/// </summary>
		private const string FirmwareUpgradeRegistryPath = @"Software\Brisavia\Cyclone";

		private const string ApplicationStatusRegistryPath = @"Software\Brisavia\Cyclone";

        private const string ShutdownStatusRegistryPath = @"Software\Brisavia\Cyclone";

        /// <summary>
        /// These are value names under that key. The four version names are chosen per
        /// FirmwareImageType by the two version-string methods and removed by flag in
        /// DeleteFirmwareUpgradeKeys.
        /// </summary>
        private const string FirmwareUpgradeRegistryKey = "FwUpgrade";
		private const string FirmwareStageRegistryKey = "Stage";

		private const string CycloneUpgradeRegistryKey = "CycloneUpgrade";

		private const string MainboardPlusFpgaVersionRegistryKey = "MainboardFwVersion";
		private const string MainboardFpgaVersionRegistryKey = "MainboardFpgaVersion";
		private const string HeadboardFpgaVersionRegistryKey = "HeadboardFpgaVersion";
		private const string SecondaryboardFpgaVersionRegistryKey = "SecondaryboardFpgaVersion";

		private const string MachineTypeRegistryKey = "MachineType";
		private const string ScratchInstallation = "ScratchInstallation";
		private const string DifferentMachinesTypeUpgrade = "DifferentMachinesTypeUpgrade";
		private const string ForceRestartAfterUpgrade = "ForceRestartAfterUpgrade";

		private const string ApplicationStatusKey = "ApplicationStatus";
		private const string ShutdownStatusKey = "ShutdownStatus";

		/// <summary>
		/// Writes the code as a DWORD, which GetFirmwareUpgradeOptions reads back through its int?
		/// cast.
		/// </summary>
		public static void SetFirmwareUpgradeCode(uint code)
		{
			using RegistryKey registryKey =  Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);
	
            registryKey?.SetValue(FirmwareUpgradeRegistryKey, code, RegistryValueKind.DWord);
		}

		/// <summary>
		/// No value kind is given here, and an int argument is then stored as a DWORD, which
		/// matches the int? cast in GetFirmwareUpgradeStage.
		/// </summary>
		public static void SetFirmwareUpgradeStage(int stage)
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			registryKey?.SetValue(FirmwareStageRegistryKey, stage);
		}

		/// <summary>
		/// Maps the image type to a version value name and writes the version as a string. This
		/// switch must stay in step with the one in GetFirmwareVersionString, or a written version
		/// will not be read back under the same name.
		/// </summary>
		public static void SetFirmwareVersionString(FirmwareImageType code, string version)
		{
			string subKey = string.Empty;

			switch (code)
			{
				case FirmwareImageType.MucFpga:
					{
						subKey = HeadboardFpgaVersionRegistryKey;

						break;
					}
				
				case FirmwareImageType.Mainboard_plus:
					{
						subKey = MainboardPlusFpgaVersionRegistryKey;

						break;
					}
				case FirmwareImageType.Mainboard:
					{
						subKey = MainboardFpgaVersionRegistryKey;

						break;
					}
					case FirmwareImageType.SecondaryBrdFpga:
					{
						subKey = SecondaryboardFpgaVersionRegistryKey;

						break;
					}
			}
			var path = FirmwareUpgradeRegistryPath;
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);

			registryKey?.SetValue(subKey, version);
		}

        /// <summary>
        /// Unlike the firmware setters, this method creates the key when it is missing, so the
        /// status is still written on a fresh system.
        /// </summary>
        public static void SetApplicationStatus(uint code)
        {
            var registryKey = Registry.LocalMachine.OpenSubKey(ApplicationStatusRegistryPath, true);
            if (registryKey is null)
            {
                // The key returned by CreateSubKey is closed and the key is reopened with write
                // access.
                Registry.LocalMachine.CreateSubKey(ApplicationStatusRegistryPath).Dispose();
                registryKey = Registry.LocalMachine.OpenSubKey(ApplicationStatusRegistryPath, true);
            }

            registryKey?.SetValue(ApplicationStatusKey, code, RegistryValueKind.DWord);
            // Closed so that Mono's file-backed registry reads later changes of other processes.
            registryKey?.Dispose();
        }

        /// <summary>
        /// Returns -1 when the key or the value is absent, so a caller can tell "never set" apart
        /// from a stored 0.
        /// </summary>
        public static int GetApplicationStatus()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(ApplicationStatusRegistryPath);

            var registryContent = (int?)registryKey?.GetValue(ApplicationStatusKey);
            return registryContent ?? -1;
        }

        /// <summary>
        /// DeleteValue without the throwOnMissingValue flag throws ArgumentException for an absent
        /// value. Here that case is logged instead of propagated.
        /// </summary>
        public static void DeleteApplicationStatus()
        {
            using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(ApplicationStatusRegistryPath, true);

            try
            {
                registryKey?.DeleteValue(ApplicationStatusKey);
                Logger.Log(LogLevel.Info, "ApplicationStatus was found in registry - Deleting status");
            }
            catch (ArgumentException)
            {
                Logger.Log(LogLevel.Info, "ApplicationStatus was not found in registry");
            }
        }

        /// <summary>
        /// Like SetApplicationStatus, this creates the key if it is missing before writing the
        /// DWORD.
        /// </summary>
        public static void SetShutdownStatus(uint code)
        {
            var registryKey = Registry.LocalMachine.OpenSubKey(ShutdownStatusRegistryPath, true);
            if (registryKey is null)
            {
                Registry.LocalMachine.CreateSubKey(ShutdownStatusRegistryPath);
                registryKey = Registry.LocalMachine.OpenSubKey(ShutdownStatusRegistryPath, true);
            }

            registryKey?.SetValue(ShutdownStatusKey, code, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Follows the same pattern as DeleteApplicationStatus: an absent value is logged at Info
        /// level and not thrown.
        /// </summary>
        public static void DeleteShutdownStatus()
        {
            using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(ShutdownStatusRegistryPath, true);

            try
            {
                registryKey?.DeleteValue(ShutdownStatusKey);
                Logger.Log(LogLevel.Info, "ShutdownStatus was found in registry - Deleting status");
            }
            catch (ArgumentException)
            {
                Logger.Log(LogLevel.Info, "ShutdownStatus was not found in registry");
            }
        }

        /// <summary>
        /// Returns null when the key or the value is absent. For example, after
        /// SetFirmwareVersionString(FirmwareImageType.Mainboard, v), calling this with Mainboard
        /// returns v.
        /// </summary>
        public static string GetFirmwareVersionString(FirmwareImageType code)
		{
			string subKey = string.Empty;

			switch (code)
			{
				case FirmwareImageType.MucFpga:
					{
						subKey = HeadboardFpgaVersionRegistryKey;

						break;
					}
                case FirmwareImageType.Mainboard_plus:
					{
						subKey = MainboardPlusFpgaVersionRegistryKey;

						break;
					}
				
				case FirmwareImageType.Mainboard:
					{
						subKey = MainboardFpgaVersionRegistryKey;

						break;
					}
				case FirmwareImageType.SecondaryBrdFpga:
					{
						subKey = SecondaryboardFpgaVersionRegistryKey;

						break;
					}
			}
			var path = FirmwareUpgradeRegistryPath;
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);

			return (string)registryKey?.GetValue(subKey);
		}

		/// <summary>
		/// First removes the upgrade code and stage, ignoring any failure, then removes each
		/// version name whose flag bit is set in code. The enum members are tested as bit masks, so
		/// one call with several flags combined clears several boards.
		/// </summary>
		public static void DeleteFirmwareUpgradeKeys(uint code)
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			// The empty catch blocks mean a missing value or any other error here does not stop
			// the version cleanup below.
			try
			{
				registryKey?.DeleteValue(FirmwareUpgradeRegistryKey);
			}
			catch
			{
			}

			try
			{
				registryKey?.DeleteValue(FirmwareStageRegistryKey);
			}
			catch
			{
			}

			if ((code & (int)FirmwareImageType.MucFpga) != 0)
			{
				// A flag whose version was never written is skipped without an error, and the
				// remaining names are still removed.
				registryKey?.DeleteValue(HeadboardFpgaVersionRegistryKey, false);
			}

			if ((code & (int)FirmwareImageType.SecondaryBrdFpga) != 0)
			{
				registryKey?.DeleteValue(SecondaryboardFpgaVersionRegistryKey, false);
			}

			if ((code & (int)FirmwareImageType.Mainboard) != 0)
			{
			
				registryKey?.DeleteValue(MainboardFpgaVersionRegistryKey, false);
			}

			if ((code & (int)FirmwareImageType.Mainboard_plus) != 0)
			{
		
				registryKey?.DeleteValue(MainboardPlusFpgaVersionRegistryKey, false);
			}
		}

		/// <summary>
		/// Returns 0 when the key or the value is absent, so 0 also stands for "no upgrade options
		/// stored".
		/// </summary>
		public static int GetFirmwareUpgradeOptions()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath);

			var registryContent = (int?)registryKey?.GetValue(FirmwareUpgradeRegistryKey);

			if (registryContent.HasValue)
				return registryContent.Value;

			else
				return 0;
		}

		/// <summary>
		/// Stage 0 is returned both for a stored 0 and for an absent value.
		/// </summary>
		public static int GetFirmwareUpgradeStage()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath);

			var registryContent = (int?)registryKey?.GetValue(FirmwareStageRegistryKey);

			if (registryContent.HasValue)
				return registryContent.Value;

			else
				return 0;
		}

		public static void DeleteCycloneUpgradeKeys(uint code)
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			// An absent value is ignored. The code argument is not used.
			registryKey?.DeleteValue(CycloneUpgradeRegistryKey, false);
		}

		/// <summary>
		/// Reads the DWORD written by SetCycloneUpgradeOptions, or returns 0 when nothing is
		/// stored.
		/// </summary>
		public static int GetCycloneUpgradeOptions()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath);

			var registryContent = (int?)registryKey?.GetValue(CycloneUpgradeRegistryKey);

			if (registryContent.HasValue)
				return registryContent.Value;

			else
				return 0;
		}

		public static void SetCycloneUpgradeOptions(uint code)
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			// Written as DWORD so the (int?) cast in GetCycloneUpgradeOptions can unbox it.
			registryKey?.SetValue(CycloneUpgradeRegistryKey, code, RegistryValueKind.DWord);
		}

		/// <summary>
		/// Any exception from the delete, including one for an absent value, is logged as an error
		/// and not thrown.
		/// </summary>
		public static void DeleteMachineTypeUpgradeKeys()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			try
			{
				registryKey?.DeleteValue(MachineTypeRegistryKey);
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, $"Can't delete the machine type upgrade key{ex.InnerException}");
			}
		}

		/// <summary>
		/// SetMachineTypeUpgrade stores the enum member's name as a string, which Enum.Parse reads
		/// back without regard to case. An absent value yields Mercury, and a string that names no
		/// member makes Enum.Parse throw.
		/// </summary>
		public static MachineType GetMachineTypeUpgradeOptions()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath);

			var registryContent = (string)registryKey?.GetValue(MachineTypeRegistryKey);

			if (registryContent is not null)
			{
				return (MachineType)Enum.Parse(typeof(MachineType), registryContent, true);
			}

			else
				return MachineType.Mercury;
		}

		public static void SetMachineTypeUpgrade(MachineType machineType)
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);

			// SetValue without a kind stores a non-int object by its ToString result, so the enum
			// is written as its member name rather than its number.
			registryKey?.SetValue(MachineTypeRegistryKey, machineType);
		}

		/// <summary>
		/// Logs the error and does not throw when the value is absent or cannot be removed.
		/// </summary>
		public static void DeleteScratchInstallationUpgradeKeys()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			try
			{
				registryKey?.DeleteValue(ScratchInstallation);
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, $"Can't delete the scratch installation upgrade key{ex.InnerException}");
			}
		}

		/// <summary>
		/// Returns 0 when nothing is stored; this reads the int that SetScratchInstallationUpgrade
		/// writes.
		/// </summary>
		public static int GetScratchInstallationUpgradeOptions()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath);

			var registryContent = (int?)registryKey?.GetValue(ScratchInstallation);

			if (registryContent.HasValue)
				return registryContent.Value;

			else
				return 0;
		}

		/// <summary>
		/// An int written without a kind is stored as a DWORD, which
		/// GetScratchInstallationUpgradeOptions unboxes through int?.
		/// </summary>
		public static void SetScratchInstallationUpgrade(int code)
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);

			registryKey?.SetValue(ScratchInstallation, code);
		}

		/// <summary>
		/// Failures, including an absent value, are logged as errors and not thrown.
		/// </summary>
		public static void DeleteDifferentMachinesTypeUpgradeKeys()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			try
			{
				registryKey?.DeleteValue(DifferentMachinesTypeUpgrade);
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, $"Can't delete the different machines type upgrade key{ex.InnerException}");
			}
		}

		/// <summary>
		/// Returns 0 when the key or the value is absent.
		/// </summary>
		public static int GetDifferentMachinesTypeUpgradeOptions()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath);

			var registryContent = (int?)registryKey?.GetValue(DifferentMachinesTypeUpgrade);

			if (registryContent.HasValue)
				return registryContent.Value;

			else
				return 0;
		}

		/// <summary>
		/// Stored as a DWORD because the argument is an int, matching the getter's int? cast.
		/// </summary>
		public static void SetDifferentMachinesTypeUpgrade(int code)
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			registryKey?.SetValue(DifferentMachinesTypeUpgrade, code);
		}


		/// <summary>
		/// Failures, including an absent value, are logged as errors and not thrown.
		/// </summary>
		public static void DeleteForceRestartAfterUpgradeOptions()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			try
			{
				registryKey?.DeleteValue(ForceRestartAfterUpgrade);
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, $"Can't delete the force restart after upgrade key{ex.InnerException}");
			}
		}

		/// <summary>
		/// Returns 0 when the key or the value is absent, so a stored 0 and an absent value look
		/// the same.
		/// </summary>
		public static int GetForceRestartAfterUpgradeOptions()
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath);

			var registryContent = (int?)registryKey?.GetValue(ForceRestartAfterUpgrade);

			if (registryContent.HasValue)
				return registryContent.Value;

			else
				return 0;
		}

		/// <summary>
		/// Stored as a DWORD because the argument is an int; nothing is written when the key does
		/// not exist.
		/// </summary>
		public static void SetForceRestartAfterUpgradeOptions(int code)
		{
			using RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FirmwareUpgradeRegistryPath, true);

			registryKey?.SetValue(ForceRestartAfterUpgrade, code);
		}
	}
}
