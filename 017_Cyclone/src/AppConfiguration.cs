/*
 * Loads the application's JSON configuration, definition lists, maintenance sequences and
 * simulated data files from the data folder, and falls back to copies embedded in the executing
 * assembly. Most Initialize methods follow the same path: read the file under
 * PlatformSettings.DataFolderPath; if it is missing, deserializes to null or throws, deserialize
 * the embedded default and write it back to disk; then, for versioned types, upgrade and re-save
 * when required. Where an embedded default cannot be read, most loaders log a fatal message and
 * end the process with exit code -1 instead of throwing. Maintenance sequences are stored as one
 * JSON file per sequence plus a text list of their file names. Reading walks that list, and saving
 * deletes every file in the folder and rewrites the sequence files and the list together.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Common.Business.Configuration;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Models;
using Common.Business.Operations;
using Common.DataAccess;
using Common.Hardware;
using Common.Hardware.Interfaces.Configuration;
using Common.Services.Interfaces;
using Cyclone.Business.Configurations;
using Cyclone.Business.Interfaces.Configurations;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities.Logging;

namespace Cyclone
{
	/// <summary>
	/// Holds no state of its own; every call re-reads the files, so two calls can return distinct
	/// objects and see changes written in between.
	/// </summary>
	internal static class AppConfiguration
	{
		/// <summary>
		/// Names of files kept directly under PlatformSettings.DataFolderPath; each Initialize
		/// method combines one of them with that folder.
		/// </summary>
		private const string SystemConfigFileName = "configuration.json";
		private const string PrimitivesConfigFileName = "primitives.json";
		private const string WasteCuringConfigFileName = "wasteCuring.json";
		private const string SimulatedFwCartridgesSolvatoDataFileName = "fwCartridgesSolvato.csv";
		private const string SimulatedFwCartridgesSolvato4KGDataFileName = "fwCartridgesSolvato4KG.csv";
		private const string SimulatedFwCartridgesDataArbelFileName = "fwCartridgesArbel.csv";
		private const string SimulatedGmCartridgesSolvatoDataFileName = "gmCartridgesSolvato.csv";
		private const string SimulatedGmCartridgesArbelDataFileName = "gmCartridgesArbel.csv";
		private const string SimulatedGmCartridgesSolvato4KGDataFileName = "gmCartridgesSolvato4KG.csv";
		private const string LicensePackagesDataFileName = "Packages.dat";
		private const string MonitorsAndActuatorsDefinitionsFileName = "MonitorsAndActuatorsDefinitions.json";
		private const string BitDefinitionsFileName = "BitDefinitions.json";
		/// <summary>
		/// Subfolder of the data folder that holds one JSON file per maintenance sequence plus the
		/// list file named below.
		/// </summary>
		private const string MaintenanceSequencesFolderName = "MaintenanceSequences";
		/// <summary>
		/// Every generated sequence file name starts with this prefix and ends in .json;
		/// BuildSequenceFileName adds both, and AddDefaultOperationSequenceConfiguration requires
		/// both before it looks for an embedded default.
		/// </summary>
		private const string SequenceGeneratedPrefixFileName = "sequence_generated_";
		private const string MaintenanceSequencesListFileName = "maintenanceSequencesList.txt";
		private const bool IsGenerateNewSequencesFilesFromOldMaintenanceJsonNeeded = false;
		/// <summary>
		/// Manifest resource names in the executing assembly, in dotted
		/// namespace-plus-folder-plus-file form; LoadEmbeddedResource throws when a name matches no
		/// resource.
		/// </summary>
		private const string DefaultSystemConfigResource = "Cyclone.DefaultConfigurations.configuration.json";
		private const string DefaultPrimitivesConfigResource = "Cyclone.DefaultConfigurations.primitives.json";
		private const string DefaultWasteCuringConfigResource = "Cyclone.DefaultConfigurations.wasteCuring.json";
		private const string DefaultMaintenanceSequenceConfigResource = "Cyclone.DefaultConfigurations.maintenance.json";
		private const string DefaultSimulatedFwCartridgesSolvatoDataFileName = "Cyclone.DefaultConfigurations.fwCartridgesSolvato.csv";
		private const string DefaultSimulatedFwCartridgesSolvato4KGDataFileName = "Cyclone.DefaultConfigurations.fwCartridgesSolvato4KG.csv";
		private const string DefaultSimulatedFwCartridgesArbelDataFileName = "Cyclone.DefaultConfigurations.fwCartridgesArbel.csv";
		private const string DefaultSimulatedGmCartridgesSolvatoDataFileName = "Cyclone.DefaultConfigurations.GmCartridgesCsvFiles.gmCartridgesSolvato.csv";
		private const string DefaultSimulatedGmCartridgesSolvato4KGDataFileName = "Cyclone.DefaultConfigurations.GmCartridgesCsvFiles.gmCartridgesSolvato4KG.csv";
		private const string DefaultSimulatedGmCartridgesArbelDataFileName = "Cyclone.DefaultConfigurations.GmCartridgesCsvFiles.gmCartridgesArbel.csv";
		private const string DefaultLicensePackagesDataFileName = "Cyclone.DefaultConfigurations.Packages.dat";
		private const string DefaultMonitorsAndActuatorsDefinitionsFileName = "Cyclone.DefaultConfigurations.MonitorsAndActuatorsDefinitions.json";
		private const string DefaultBitDefinitionsFileName = "Cyclone.DefaultConfigurations.BitDefinitions.json";
		private const string DefaultMaintenanceSequencesListFileResource = "Cyclone.DefaultConfigurations.MaintenanceSequences.maintenanceSequencesList.txt";
		/// <summary>
		/// A sequence file name from the list is appended directly to this prefix to form its
		/// resource name, so the trailing dot is required.
		/// </summary>
		private const string DefaultMaintenanceSequencesFilesNamespaceName = "Cyclone.DefaultConfigurations.MaintenanceSequences.";


		/// <summary>
		/// Returns the system configuration and creates configuration.json from the embedded
		/// default when it does not exist. A file that deserializes to null or throws is replaced
		/// on disk by the default, so any content in an unreadable file is overwritten.
		/// </summary>
		public static ISystemConfiguration InitializeSystemConfiguration()
		{
			var configFile = Path.Combine(PlatformSettings.DataFolderPath, SystemConfigFileName);
			ISystemConfiguration configuration;
			if (!File.Exists(configFile))
			{
				configuration = LoadDefaultSystemConfiguration(configFile);
			}
			else
			{

				try
				{
					// A JSON literal null yields a null result here rather than an exception,
					// which is why the null-coalescing fallback is needed as well as the catch.
					configuration = JsonConvert.DeserializeObject<SystemConfiguration>(File.ReadAllText(configFile)) ?? LoadDefaultSystemConfiguration(configFile);
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Error, "Exception thrown deserializing system configuration " + configFile);
					Logger.Log(ex);
					Logger.Log(LogLevel.Info, "Using default system configuration");

					configuration = LoadDefaultSystemConfiguration(configFile);
				}
			}

			// Runs after either source, so an outdated embedded default is upgraded too; the file
			// is rewritten only when UpgradeRequired is true.
			UpgradeConfiguration(configuration, configFile);

			return configuration;
		}

		/// <summary>
		/// Uses the same fallback as the system configuration, but the result is flattened, so
		/// nested definitions inside groups appear as separate entries in the returned list.
		/// </summary>
		public static List<IMonitorActuatorDefinition> InitializeMonitorsActuators()
		{
			var monitorsActuatorsConfigFile = Path.Combine(PlatformSettings.DataFolderPath, MonitorsAndActuatorsDefinitionsFileName);
			List<IMonitorActuatorDefinition> monitorActuatorDefinitions;
			if (!File.Exists(monitorsActuatorsConfigFile))
			{
				monitorActuatorDefinitions = LoadDefaultMonitorsAndActuators(monitorsActuatorsConfigFile);
			}
			else
			{
				try
				{
					monitorActuatorDefinitions = JsonConvert.DeserializeObject<List<IMonitorActuatorDefinition>>(File.ReadAllText(monitorsActuatorsConfigFile)) ?? LoadDefaultMonitorsAndActuators(monitorsActuatorsConfigFile);
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Error, "Exception thrown while deserializing monitors and actuators definitions " + monitorsActuatorsConfigFile);
					Logger.Log(ex);
					Logger.Log(LogLevel.Info, "Using default system configuration");

					monitorActuatorDefinitions = LoadDefaultMonitorsAndActuators(monitorsActuatorsConfigFile);
				}
			}
			// Runs on every path, including the default one, so each group in the returned list
			// has its child list set to null by FlattenGroupDefinition.
			return FlattenDefinitionsList(monitorActuatorDefinitions);
		}

		/// <summary>
		/// Deserializes the embedded definitions, writes them to saveToPath and returns them; any
		/// failure, including a missing resource, ends the process.
		/// </summary>
		private static List<IMonitorActuatorDefinition> LoadDefaultMonitorsAndActuators(string saveToPath)
		{
			try
			{
				using (var defaultSystemConfigurationSource = LoadEmbeddedResource(DefaultMonitorsAndActuatorsDefinitionsFileName))
				using (var reader = new StreamReader(defaultSystemConfigurationSource))
				{
					var monitorsActuators = JsonConvert.DeserializeObject<List<IMonitorActuatorDefinition>>(reader.ReadToEnd());
					SaveFile(saveToPath, monitorsActuators);
					return monitorsActuators;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, "Monitors and actuators cannot be loaded from local embedded resource");
				Logger.Log(ex);
				Environment.Exit(-1);
			}
			// Only satisfies the compiler; Environment.Exit does not return.
			return null;
		}


		/// <summary>
		/// Loads BIT definitions with the same missing, null or exception fallback to the embedded
		/// default; unlike monitors and actuators, the list is returned as read, with no flattening
		/// or upgrade step.
		/// </summary>
		public static List<BitDefinition> InitializeBitDefinitions()
		{
			var bitDefinitionsConfigFile = Path.Combine(PlatformSettings.DataFolderPath, BitDefinitionsFileName);
			List<BitDefinition> bitDefinitions;
			if (!File.Exists(bitDefinitionsConfigFile))
			{
				bitDefinitions = LoadDefaultBitDefinitions(bitDefinitionsConfigFile);
			}
			else
			{
				try
				{
					bitDefinitions = JsonConvert.DeserializeObject<List<BitDefinition>>(File.ReadAllText(bitDefinitionsConfigFile)) ?? LoadDefaultBitDefinitions(bitDefinitionsConfigFile);
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Error, "Exception thrown while deserializing BIT Definitions " + bitDefinitionsConfigFile);
					Logger.Log(ex);
					Logger.Log(LogLevel.Info, "Using default system configuration");

					bitDefinitions = LoadDefaultBitDefinitions(bitDefinitionsConfigFile);
				}
			}
			return bitDefinitions;
		}

		private static List<BitDefinition> LoadDefaultBitDefinitions(string saveToPath)
		{
			try
			{
				using (var defaultBitDefinitionsSource = LoadEmbeddedResource(DefaultBitDefinitionsFileName))
				using (var reader = new StreamReader(defaultBitDefinitionsSource))
				{
					var bitDefinitions = JsonConvert.DeserializeObject<List<BitDefinition>>(reader.ReadToEnd());
					SaveFile(saveToPath, bitDefinitions);
					return bitDefinitions;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, "BIT Definitions cannot be loaded from local embedded resource");
				Logger.Log(ex);
				Environment.Exit(-1);
			}
			return null;
		}

		/// <summary>
		/// Replaces PrimitiveSortCategories in the stored system configuration and writes the whole
		/// configuration back. Only a non-null empty list returns early; a null list does not match
		/// the pattern, so it is stored as null.
		/// </summary>
		public static void SaveSystemConfigurationPrimitiveCategories(IList<Tuple<OperationPrimitive, string>> categories)
		{
			if (categories is { Count: 0 })
				return;

			var configFile = Path.Combine(PlatformSettings.DataFolderPath, SystemConfigFileName);
			try
			{
				// Re-reads from disk rather than using a cached object, so the other settings in
				// the file are preserved; this call may itself create or repair the file from the
				// default before the categories are written.
				var configuration = InitializeSystemConfiguration(); ;
				configuration.PrimitiveSortCategories = categories;

				// SaveFile logs and swallows its own write errors, so this catch only sees
				// failures from reading or assigning.
				SaveFile(configFile, configuration);
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, "Exception thrown serializing system configuration " + configFile);
				Logger.Log(ex);
			}
		}

		/// <summary>
		/// Reads the categories fresh from disk on each call; the result is null both on an
		/// exception and when the stored value is null.
		/// </summary>
		public static IList<Tuple<OperationPrimitive, string>> GetSystemConfigurationPrimitiveCategories()
		{
			try
			{
				return InitializeSystemConfiguration().PrimitiveSortCategories;
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, "Exception thrown deserializing system configuration file");
				Logger.Log(ex);

				return null;
			}
		}

		/// <summary>
		/// Same pattern as InitializeSystemConfiguration, applied to primitives.json and ending in
		/// the same upgrade check.
		/// </summary>
		public static IPrimitivesConfiguration InitializePrimitivesConfiguration()
		{
			var primitivesConfigFile = Path.Combine(PlatformSettings.DataFolderPath, PrimitivesConfigFileName);

			IPrimitivesConfiguration configuration;
			if (!File.Exists(primitivesConfigFile))
			{
				configuration = LoadDefaultPrimitivesConfiguration(primitivesConfigFile);
				SaveFile(primitivesConfigFile, configuration);
			}
			else
			{
				try
				{
					configuration = JsonConvert.DeserializeObject<PrimitivesConfiguration>(File.ReadAllText(primitivesConfigFile)) ?? LoadDefaultPrimitivesConfiguration(primitivesConfigFile);
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Error, "Exception thrown deserializing primitives configuration " + primitivesConfigFile);
					Logger.Log(ex);
					Logger.Log(LogLevel.Info, "Using default primitives configuration");

					configuration = LoadDefaultPrimitivesConfiguration(primitivesConfigFile);
				}
			}

			UpgradeConfiguration(configuration, primitivesConfigFile);

			return configuration;
		}

		/// <summary>
		/// Same pattern for wasteCuring.json: the default is used for a missing, null or unreadable
		/// file, and the result is upgraded and re-saved if required.
		/// </summary>
		public static IWasteCuringConfiguration InitializeWasteCuringConfiguration()
		{
			var wasteCuringConfigFile = Path.Combine(PlatformSettings.DataFolderPath, WasteCuringConfigFileName);

			IWasteCuringConfiguration configuration;
			if (!File.Exists(wasteCuringConfigFile))
			{
				configuration = LoadDefaultWasteCuringConfiguration(wasteCuringConfigFile);
			}
			else
			{
				try
				{
					configuration = JsonConvert.DeserializeObject<WasteCuringConfiguration>(File.ReadAllText(wasteCuringConfigFile)) ?? LoadDefaultWasteCuringConfiguration(wasteCuringConfigFile);
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Error, "Exception thrown deserializing waste curing configuration " + wasteCuringConfigFile);
					Logger.Log(ex);
					Logger.Log(LogLevel.Info, "Using default waste curing configuration");

					configuration = LoadDefaultWasteCuringConfiguration(wasteCuringConfigFile);
				}
			}

			UpgradeConfiguration(configuration, wasteCuringConfigFile);

			return configuration;
		}


		/// <summary>
		/// Reads one sequence from the embedded resources. Each resource holds a wrapper, and the
		/// wrapper's OperationSequenceConfiguration is returned. A null wrapper gives null without
		/// logging. An exception is logged and gives null unless isShutdownNeededIfFailed ends the
		/// process; every call in this class passes false.
		/// </summary>
		private static IOperationSequenceConfiguration? LoadDefaultOperationSequenceConfigurationFromResource(string sequenceFileName, bool isShutdownNeededIfFailed)
		{
			string resourceNameStr = DefaultMaintenanceSequencesFilesNamespaceName + sequenceFileName;
			try
			{
				using (var defaultMaintenanceSource = LoadEmbeddedResource(resourceNameStr))
				using (var reader = new StreamReader(defaultMaintenanceSource))
				{
					var sequenceConfigurationWrapper = JsonConvert.DeserializeObject<OperationSequenceConfigurationWrapper>(reader.ReadToEnd());
					return sequenceConfigurationWrapper?.OperationSequenceConfiguration;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, $"Sequence configuration '{sequenceFileName}' cannot be loaded from the local embedded resource '{resourceNameStr}' => Shutdown the system.");
				Logger.Log(ex);
				if (isShutdownNeededIfFailed)
					Environment.Exit(-1);
			}
			return null;
		}

		/// <summary>
		/// Appends the embedded default for one listed file name to the configuration and returns
		/// true on success. Names lacking the generated prefix or .json have no default; for
		/// example, a line 'custom.json' is logged and skipped with false. Both checks use
		/// Contains, so the prefix need not be at the start of the name.
		/// </summary>
		private static bool AddDefaultOperationSequenceConfiguration(
			string sequenceFileName, MaintenanceSequenceConfiguration maintenanceSequenceConfiguration,
			bool isShutdownNeededIfFailed)
		{
			if (!sequenceFileName.Contains(SequenceGeneratedPrefixFileName) || !sequenceFileName.Contains(".json"))
			{
				Logger.Log(LogLevel.Error, "The name '" + sequenceFileName + "' doesn't match the sequences file name convention. No default file exists for this name.");
				return false;
			}

			IOperationSequenceConfiguration? configuration = LoadDefaultOperationSequenceConfigurationFromResource(sequenceFileName, isShutdownNeededIfFailed);
			if (configuration != null)
				maintenanceSequenceConfiguration.OperationSequenceConfigurations.Add(configuration);
			else
			{
				Logger.Log(LogLevel.Info, "Cannot load default " + sequenceFileName + ".");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Turns the list text into a configuration, one file name per line, in list order. For
		/// each line it reads MaintenanceSequences/&lt;name&gt; from the data folder. A missing,
		/// null or unreadable file is replaced by its embedded default, and a line with neither is
		/// skipped. wasDefaultConfigurationLoaded reports whether any default was substituted, so
		/// the caller can rewrite the files on disk.
		/// </summary>
		private static MaintenanceSequenceConfiguration BuildMaintenanceSequenceConfiguration(string maintenanceSequencesListStr, out bool wasDefaultConfigurationLoaded)
		{
			MaintenanceSequenceConfiguration maintenanceSequenceConfiguration = new MaintenanceSequenceConfiguration();
			wasDefaultConfigurationLoaded = false;

			using (StringReader stringReader = new StringReader(maintenanceSequencesListStr))
			{
				string? sequenceFileName;
				while ((sequenceFileName = stringReader.ReadLine()) != null)
				{
					// An empty line yields the folder path itself, which File.Exists reports as
					// missing, and the default lookup then rejects the empty name.
					var sequenceConfigFile = Path.Combine(PlatformSettings.DataFolderPath, MaintenanceSequencesFolderName, sequenceFileName);

					if (!File.Exists(sequenceConfigFile))
					{
						// Load from default; a user-created sequence has none and is left out.
						if (AddDefaultOperationSequenceConfiguration(sequenceFileName, maintenanceSequenceConfiguration, false))
							wasDefaultConfigurationLoaded = true;
					}
					else
					{ 
						try
						{
							var sequenceConfigurationWrapper = JsonConvert.DeserializeObject<OperationSequenceConfigurationWrapper>(File.ReadAllText(sequenceConfigFile));
							if (sequenceConfigurationWrapper?.OperationSequenceConfiguration != null)
								maintenanceSequenceConfiguration.OperationSequenceConfigurations.Add(sequenceConfigurationWrapper.OperationSequenceConfiguration);
							else
							{
								Logger.Log(LogLevel.Error, "Cannot deserialize loaded sequence configuration file " + sequenceConfigFile +
								                           ". Load default sequence configuration file instead.");
								if (AddDefaultOperationSequenceConfiguration(sequenceFileName, maintenanceSequenceConfiguration, false))
									wasDefaultConfigurationLoaded = true;
							}
						}
						catch (Exception ex)
						{
							Logger.Log(LogLevel.Error, "Exception thrown deserializing sequence configuration file " + sequenceConfigFile +
							                           ". Load default sequence configuration file instead.");
							Logger.Log(ex);

							if (AddDefaultOperationSequenceConfiguration(sequenceFileName, maintenanceSequenceConfiguration, false))
								wasDefaultConfigurationLoaded = true;
						}
					}
				}
			}

			return maintenanceSequenceConfiguration;

		}


		/// <summary>
		/// Rewrites the sequences folder whenever defaults were used in whole or in part, and also
		/// whenever an upgrade is required.
		/// </summary>
		public static IMaintenanceSequenceConfiguration? InitializeMaintenanceSequenceConfiguration(bool loadDefaultMaintenanceJson)
		{
			var configurationFile = Path.Combine(PlatformSettings.DataFolderPath, MaintenanceSequencesFolderName, MaintenanceSequencesListFileName);
			IMaintenanceSequenceConfiguration? configuration;

			bool shouldSaveNeeded = false;
			// The non-short-circuit & evaluates both operands. With loadDefaultMaintenanceJson
			// false and no list file, the else branch runs, File.ReadAllText throws, and the catch
			// below loads the same defaults after logging an error.
			if (!File.Exists(configurationFile) & loadDefaultMaintenanceJson)
			{
				// Load from default
				configuration = LoadDefaultMaintenanceSequenceConfiguration();
				shouldSaveNeeded = true;
			}
			else
			{
				try
				{
					bool wasDefaultConfigurationLoaded = false;
					configuration = BuildMaintenanceSequenceConfiguration(File.ReadAllText(configurationFile), out wasDefaultConfigurationLoaded);
					// A list whose lines all fail to load yields an empty configuration, which is
					// then treated like a missing list.
					if (configuration.OperationSequenceConfigurations == null || configuration.OperationSequenceConfigurations.Count == 0)
					{
						Logger.Log(LogLevel.Error, "No maintenance sequences' configurations were loaded from " + configurationFile +". Try to load from default maintenance sequences list file.");

						// Load from the default maintenance sequences list & seqeunces files.
						configuration = LoadDefaultMaintenanceSequenceConfiguration();
						shouldSaveNeeded = true;
					}
					else {
						if (wasDefaultConfigurationLoaded)
							shouldSaveNeeded = true;				
					}
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Error, "Exception thrown during read of maintenance sequences list file " + configurationFile + ". Load default file instead.");
					Logger.Log(ex);

					// Load from the default maintenance sequences list & seqeunces files.
					configuration = LoadDefaultMaintenanceSequenceConfiguration();
					shouldSaveNeeded = true;
				}
			}

			if (configuration == null)
				return null;

			// Saving here deletes and rewrites every file in the sequences folder; exceptions from
			// deleting the old files are not caught on this path.
			UpgradeMaintenanceSequencesConfigurationAndSave(configuration, shouldSaveNeeded);

			return configuration;
		}

		/// <summary>
		/// Builds the configuration from the embedded list text, but the files on disk are still
		/// tried first for each listed name. There is no try here, so a missing list resource
		/// throws out of this method instead of ending the process.
		/// </summary>
		private static IMaintenanceSequenceConfiguration LoadDefaultMaintenanceSequenceConfiguration()
		{
			using (var defaultMaintenanceSource = LoadEmbeddedResource(DefaultMaintenanceSequencesListFileResource))
			using (var reader = new StreamReader(defaultMaintenanceSource))
			{
				bool wasDefaultConfigurationLoaded = false;
				return BuildMaintenanceSequenceConfiguration(reader.ReadToEnd(), out wasDefaultConfigurationLoaded);
			}
		}

		/// <summary>
		/// Picks the per-hardware CSV name and its embedded default. It copies the default into the
		/// data folder only when the file is missing and returns the path in both cases, so an
		/// existing file is never overwritten.
		/// </summary>
		public static string InitializeSimulatedFwCartridgesDataFile(HardwareType printerHardwareType)
		{
			string simulateFwCartridgesDataFileName;
			string defaultSimulatedFwCartridgesDataFilePathName;

			switch (printerHardwareType)
			{
				case HardwareType.Arbel:
					simulateFwCartridgesDataFileName = SimulatedFwCartridgesDataArbelFileName;
					defaultSimulatedFwCartridgesDataFilePathName = DefaultSimulatedFwCartridgesArbelDataFileName;
					break;
				case HardwareType.Solvato4KG:
					simulateFwCartridgesDataFileName = SimulatedFwCartridgesSolvato4KGDataFileName;
					defaultSimulatedFwCartridgesDataFilePathName = DefaultSimulatedFwCartridgesSolvato4KGDataFileName;
					break;
				// Every hardware type other than Arbel and Solvato4KG gets the Solvato data.
				default:
					simulateFwCartridgesDataFileName = SimulatedFwCartridgesSolvatoDataFileName;
					defaultSimulatedFwCartridgesDataFilePathName = DefaultSimulatedFwCartridgesSolvatoDataFileName;
					break;
			}

			string simFwCartridgesDataFile = Path.Combine(PlatformSettings.DataFolderPath, simulateFwCartridgesDataFileName);

			if (!File.Exists(simFwCartridgesDataFile))
			{
				// Load from default
				LoadDefaultSimulatedGmOrFwCartridgesDataFile(simFwCartridgesDataFile, defaultSimulatedFwCartridgesDataFilePathName);
			}

			return simFwCartridgesDataFile;
		}



		/// <summary>
		/// Same selection for GM cartridge data: Arbel and Solvato4KG have their own files, and any
		/// other hardware type uses the Solvato file.
		/// </summary>
		public static string InitializeSimulatedGmCartridgesDataFile(HardwareType printerHardwareType)
		{
			string simulateGmCartridgesDataFileName;
			string defaultSimulatedGmCartridgesDataFilePathName;

			switch (printerHardwareType)
			{
				case HardwareType.Arbel:
					simulateGmCartridgesDataFileName = SimulatedGmCartridgesArbelDataFileName;
					defaultSimulatedGmCartridgesDataFilePathName = DefaultSimulatedGmCartridgesArbelDataFileName;
					break;
				case HardwareType.Solvato4KG:
					simulateGmCartridgesDataFileName = SimulatedGmCartridgesSolvato4KGDataFileName;
					defaultSimulatedGmCartridgesDataFilePathName = DefaultSimulatedGmCartridgesSolvato4KGDataFileName;
					break;
				default:
					simulateGmCartridgesDataFileName = SimulatedGmCartridgesSolvatoDataFileName;
					defaultSimulatedGmCartridgesDataFilePathName = DefaultSimulatedGmCartridgesSolvatoDataFileName;
					break;
			}

			string simGmCartridgesDataFile = Path.Combine(PlatformSettings.DataFolderPath, simulateGmCartridgesDataFileName);

			if (!File.Exists(simGmCartridgesDataFile))
			{
				// Load from default
				LoadDefaultSimulatedGmOrFwCartridgesDataFile(simGmCartridgesDataFile, defaultSimulatedGmCartridgesDataFilePathName);
			}

			return simGmCartridgesDataFile;
		}

		/// <summary>
		/// Copies Packages.dat from the embedded resource only when it does not exist yet; nothing
		/// is returned, and the file sits under its fixed name in the data folder.
		/// </summary>
		public static void InitializeLicensePackagesDataFile()
		{
			string licensePackagesDataFile = Path.Combine(PlatformSettings.DataFolderPath, LicensePackagesDataFileName);

			if (!File.Exists(licensePackagesDataFile))
			{
				// Load from default
				LoadDefaultLicensePackagesDataFile(licensePackagesDataFile);
			}
		}

		/// <summary>
		/// Always writes the sequences to files, upgrading them first if required. Errors are
		/// logged and swallowed, so the caller cannot tell whether the save succeeded.
		/// </summary>
		public static void SaveMaintenanceSequencesConfiguration(IMaintenanceSequenceConfiguration maintenanceSequence)
		{
			try
			{
				UpgradeMaintenanceSequencesConfigurationAndSave(maintenanceSequence, true);
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, "Exception thrown serializing maintenance sequence configuration to files");
				Logger.Log(ex);
			}
		}

		#region Private Functions
		/// <summary>
		/// Deserializes the embedded system configuration, writes it to saveToPath and returns it.
		/// A missing resource or bad JSON ends the process; a failed write is only logged by
		/// SaveFile, and the returned object is still used.
		/// </summary>
		private static ISystemConfiguration LoadDefaultSystemConfiguration(string saveToPath)
		{
			try
			{
				using (var defaultSystemConfigurationSource = LoadEmbeddedResource(DefaultSystemConfigResource))
				using (var reader = new StreamReader(defaultSystemConfigurationSource))
				{
					var configuration = JsonConvert.DeserializeObject<SystemConfiguration>(reader.ReadToEnd());
					SaveFile(saveToPath, configuration);
					return configuration;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, "System configuration cannot be loaded from local embedded resource");
				Logger.Log(ex);
				Environment.Exit(-1);
			}
			return null;
		}

		/// <summary>
		/// Same as the system default loader, for the primitives resource and type.
		/// </summary>
		private static IPrimitivesConfiguration LoadDefaultPrimitivesConfiguration(string saveToPath)
		{
			try
			{
				using (var defaultPrimitivesConfigurationSource = LoadEmbeddedResource(DefaultPrimitivesConfigResource))
				using (var reader = new StreamReader(defaultPrimitivesConfigurationSource))
				{
					var configuration = JsonConvert.DeserializeObject<PrimitivesConfiguration>(reader.ReadToEnd());
					SaveFile(saveToPath, configuration);
					return configuration;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, "Primitives configuration cannot be loaded from local embedded resource");
				Logger.Log(ex);
				Environment.Exit(-1);
			}
			return null;
		}


		/// <summary>
		/// Same as the system default loader, for the waste curing resource and type.
		/// </summary>
		private static IWasteCuringConfiguration LoadDefaultWasteCuringConfiguration(string saveToPath)
		{
			try
			{
				using (var defaultWasteCuringConfigurationSource = LoadEmbeddedResource(DefaultWasteCuringConfigResource))
				using (var reader = new StreamReader(defaultWasteCuringConfigurationSource))
				{
					var configuration = JsonConvert.DeserializeObject<WasteCuringConfiguration>(reader.ReadToEnd());
					SaveFile(saveToPath, configuration);
					return configuration;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, "Waste curing configuration cannot be loaded from local embedded resource");
				Logger.Log(ex);
				Environment.Exit(-1);
			}
			return null;
		}

		/// <summary>
		/// Converts the single embedded maintenance.json into the per-sequence file layout. It
		/// loads that file, then upgrades and saves it unconditionally, which replaces every file
		/// in the sequences folder. One fixed console line is printed per upgrade message, without
		/// the message text.
		/// </summary>
		private static void CreateNewMaintenanceSequencesFilesFromOldDefaultMaintenanceJson ()
		{
			Logger.Log(LogLevel.Verbose, "CreateNewMaintenanceSequencesFilesFromOldDefaultMaintenanceJson - started");

			var oldConfiguration = LoadOldDefaultMaintenanceSequenceConfiguration();
			if (oldConfiguration == null)
				Logger.Log (LogLevel.Error,
					"CreateNewMaintenanceSequencesFilesFromOldDefaultMaintenanceJson: cannot create MaintenanceSequenceConfiguration object from the old default maintenance json loaded from the embedded resources");
			else
			{
				List<string> upgradeResponseMessages = UpgradeMaintenanceSequencesConfigurationAndSave(oldConfiguration, true);

				foreach (var upgradeResponseMessage in upgradeResponseMessages)
					Console.WriteLine(
						"CreateNewMaintenanceSequencesFilesFromOldDefaultMaintenanceJson: Old maintenance configuration upgraded");

				Logger.Log(LogLevel.Verbose, "CreateNewMaintenanceSequencesFilesFromOldDefaultMaintenanceJson - ended");
			}
		}

		private static IMaintenanceSequenceConfiguration LoadDefaultMaintenanceSequenceConfiguration(string saveToPath)
		{
			try
			{
				using (var defaultMaintenanceSource = LoadEmbeddedResource(DefaultMaintenanceSequencesListFileResource))
				using (var reader = new StreamReader(defaultMaintenanceSource))
				{
					var configuration = JsonConvert.DeserializeObject<MaintenanceSequenceConfiguration>(reader.ReadToEnd());
					SaveFile(saveToPath, configuration);
					return configuration;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, "Maintenance sequence configuration cannot be loaded from local embedded resource");
				Logger.Log(ex);
				Environment.Exit(-1);
			}
			return null;
		}

		/// <summary>
		/// Deserializes the embedded maintenance.json as one MaintenanceSequenceConfiguration;
		/// failure to read it ends the process.
		/// </summary>
		private static IMaintenanceSequenceConfiguration LoadOldDefaultMaintenanceSequenceConfiguration()
		{
			try
			{
				using (var defaultMaintenanceSource = LoadEmbeddedResource(DefaultMaintenanceSequenceConfigResource))
				using (var reader = new StreamReader(defaultMaintenanceSource))
				{
					return JsonConvert.DeserializeObject<MaintenanceSequenceConfiguration>(reader.ReadToEnd());
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, "Old maintenance.json cannot be loaded from local embedded resource");
				Logger.Log(ex);
				Environment.Exit(-1);
			}
			return null;
		}

		/// <summary>
		/// Copies an embedded text resource to saveToPath as a string, overwriting any file already
		/// there; the callers shown invoke it only after confirming the file is missing.
		/// </summary>
		private static void LoadDefaultSimulatedGmOrFwCartridgesDataFile(string saveToPath, string defaultCartridgesFileName)
		{
			try
			{
				using (var defaultCartridgesSource = LoadEmbeddedResource(defaultCartridgesFileName))
				using (var reader = new StreamReader(defaultCartridgesSource))
				{
					File.WriteAllText(saveToPath, reader.ReadToEnd());
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, "Simulated GM/FW Materials configuration " + defaultCartridgesFileName +
				                           " cannot be loaded from local embedded resource");
				Logger.Log(ex);
				Environment.Exit(-1);
			}
		}

		/// <summary>
		/// Copies the embedded Packages.dat byte for byte in 32 KiB chunks rather than as text.
		/// </summary>
		private static void LoadDefaultLicensePackagesDataFile(string saveToPath)
		{
			try
			{
				using (var defaultGmCartridgesSource = LoadEmbeddedResource(DefaultLicensePackagesDataFileName))
				{
					// CreateNew throws if the file already exists, and that exception ends the
					// process through the catch below; the caller checks for existence first.
					using (var fileStream = File.Open(saveToPath, FileMode.CreateNew))
					{
						var buffer = new byte[32768];

						int read;
						// Read returns 0 only at the end of the stream and may return fewer bytes
						// than the buffer holds, so exactly the bytes read are written each time.
						while ((read = defaultGmCartridgesSource.Read(buffer, 0, buffer.Length)) > 0)
						{
							fileStream.Write(buffer, 0, read);
						}
						fileStream.Flush();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Fatal, "License packages data file cannot be loaded from local embedded resource");
				Logger.Log(ex);
				Environment.Exit(-1);
			}
		}
		/// <summary>
		/// Looks the name up in the assembly that contains this class. A null stream becomes an
		/// exception, so callers handle a missing resource like any other read error.
		/// </summary>
		private static Stream LoadEmbeddedResource(string embeddedResourceName)
		{
			Assembly execAssembly = Assembly.GetExecutingAssembly();
			var stream = execAssembly.GetManifestResourceStream(embeddedResourceName);
			if (stream == null)
				throw new InvalidOperationException("Embedded resource not found: " + embeddedResourceName);
			return stream;
		}

		/// <summary>
		/// Serializes with indentation and writes the whole file, creating the parent folder first.
		/// Errors are logged and not rethrown, so callers go on with the in-memory object.
		/// </summary>
		private static void SaveFile(string path, object configuration, Newtonsoft.Json.JsonSerializerSettings settings = null)
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, settings == null ? JsonConvert.SerializeObject(configuration, Formatting.Indented)
					                                         : JsonConvert.SerializeObject(configuration, Formatting.Indented, settings));
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, "Exception thrown saving file " + path);
				Logger.Log(ex);
			}
		}

		/// <summary>
		/// Maps a sequence name to its file name. For example, 'Purge Head.v2' becomes
		/// 'Purge_Head_v2', then is lowercased and wrapped to give
		/// sequence_generated_purge_head_v2.json.
		/// </summary>
		public static string BuildSequenceFileName(string sequenceName)
		{
			// The character class holds every character that is invalid in file names on this
			// platform, plus whitespace, apostrophe and dot; each one is replaced by an
			// underscore.
			Regex regex = new Regex("[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + @"\s\'\.]", RegexOptions.IgnoreCase);
			string newSequenceName = regex.Replace(sequenceName, "_");
			// Because of lowercasing, names that differ only in case or in replaced characters map
			// to the same file; 'Purge Head' and 'purge.head' both give
			// sequence_generated_purge_head.json.
			return SequenceGeneratedPrefixFileName + newSequenceName.ToLower() + ".json";
		}

		/// <summary>
		/// Deletes the file generated for sequenceName; the list file is not changed here.
		/// File.Delete raises no error when the file is absent, and other failures are logged.
		/// </summary>
		public static void DeleteSequenceFile(string sequenceName)
		{
			var configFolder = Path.Combine(PlatformSettings.DataFolderPath, MaintenanceSequencesFolderName);
			if (!Directory.Exists(configFolder))
				return;

			var sequenceFileName = BuildSequenceFileName(sequenceName);

			var sequenceFilePath = Path.Combine(configFolder, sequenceFileName);
			try
			{
				File.Delete(sequenceFilePath);
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, "Exception thrown during deletion of sequence file " + sequenceFilePath);
				Logger.Log(ex);
			}
		}

		/// <summary>
		/// Writes each sequence to its own file, then writes the list file naming them in the
		/// configuration's order.
		/// </summary>
		private static void SaveMaintenanceSequencesConfigurationToFiles(IMaintenanceSequenceConfiguration maintenanceSequenceConfiguration)
		{
            Logger.Log(LogLevel.Verbose, "SaveMaintenanceFiles called");

            // Check if exists. If not create.
            var configFolder = Path.Combine(PlatformSettings.DataFolderPath, MaintenanceSequencesFolderName);
			if (!Directory.Exists(configFolder))
			{
				try
				{
					Directory.CreateDirectory(configFolder);
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Error, "Exception thrown during creation of directory " + configFolder);
					Logger.Log(ex);
					return;
				}
			}
			else
			{
				// Folder exists => delete existing files
				DirectoryInfo configFolderInfo = new DirectoryInfo(configFolder);
				// Removes every file in the folder, so sequences no longer in the configuration
				// disappear; subfolders are kept.
				foreach (FileInfo file in configFolderInfo.GetFiles())
				{
					file.Delete();
				}
			}

			// https://docs.microsoft.com/en-us/windows/win32/fileio/maximum-file-path-limitation?tabs=cmd
			// https://docs.microsoft.com/en-us/windows/win32/fileio/naming-a-file?redirectedfrom=MSDN#naming-conventions
			// On which Windows files names are relative to that directory and don't exceed MAX_PATH characters
			//  => it's OK to write all files in one folder.

			var sequencesListStringBuilder = new StringBuilder();

			foreach (var sequenceConfiguration in maintenanceSequenceConfiguration.OperationSequenceConfigurations)
			{
				// Two sequences whose names map to the same file name overwrite each other's file,
				// and that name then appears twice in the list.
				var sequenceFileName = BuildSequenceFileName(sequenceConfiguration.Name);
				var sequenceFilePath = Path.Combine(configFolder, sequenceFileName);

				var sequenceConfigurationWrapper = new OperationSequenceConfigurationWrapper(sequenceConfiguration);
				try
				{
					// WriteThrough asks the operating system to write through its cache to the
					// device before the write completes.
					using (var packageFileStream = File.Create(sequenceFilePath, 64 * 1024, FileOptions.WriteThrough))
					{
						using (TextWriter writer = new StreamWriter(packageFileStream))
						{
							writer.Write(JsonConvert.SerializeObject(sequenceConfigurationWrapper, Formatting.Indented));
						}
					}

					// A name is added only after its file was written, so a sequence that failed
					// to save is left out of the list and is not looked for on the next load.
					sequencesListStringBuilder.AppendLine(sequenceFileName);
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Error, "Exception thrown saving file " + sequenceFilePath);
					Logger.Log(ex);
				}
			}

			// Save Maintenance Sequences List File
			var maintenanceSequencesListFilename = Path.Combine(configFolder, MaintenanceSequencesListFileName);
			try
			{
				// Written last, after the sequence files. If this write fails, the folder holds
				// sequence files but no list, and the next
				// InitializeMaintenanceSequenceConfiguration falls back to the embedded list.
				using (var packageFileStream = File.Create(maintenanceSequencesListFilename, 64 * 1024, FileOptions.WriteThrough))
				{
					using (TextWriter writer = new StreamWriter(packageFileStream))
					{
						writer.Write(sequencesListStringBuilder.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, "Exception thrown saving Maintenance Sequences List file " + maintenanceSequencesListFilename);
				Logger.Log(ex);
			}
		}

		/// <summary>
		/// Upgrades a versioned configuration in place and rewrites its file only when
		/// UpgradeRequired is true; a null configuration is ignored. The messages collected by
		/// Upgrade are returned, and the callers in this class discard them.
		/// </summary>
		private static List<string> UpgradeConfiguration(
			IVersionedConfiguration configuration, string configPath)
		{
			List<string> upgradeResponseMessages = new List<string>();
			if (configuration != null && configuration.UpgradeRequired())
			{
				configuration.Upgrade(ref upgradeResponseMessages);
				SaveFile(configPath, configuration);
			}

			return upgradeResponseMessages;
		}

		/// <summary>
		/// Writes the sequence files at most once: after an upgrade, or otherwise only when
		/// isSaveAlwaysNeeded is true.
		/// </summary>
		private static List<string> UpgradeMaintenanceSequencesConfigurationAndSave(
			IMaintenanceSequenceConfiguration maintenanceSequenceConfiguration, bool isSaveAlwaysNeeded)
		{
			bool wasSaveCalled = false;
			List<string> upgradeResponseMessages = new List<string>();
			if (maintenanceSequenceConfiguration != null && maintenanceSequenceConfiguration.UpgradeRequired())
			{
				maintenanceSequenceConfiguration.Upgrade(ref upgradeResponseMessages);
				SaveMaintenanceSequencesConfigurationToFiles(maintenanceSequenceConfiguration);
				wasSaveCalled = true;
			}

			if (!wasSaveCalled && isSaveAlwaysNeeded)
				SaveMaintenanceSequencesConfigurationToFiles(maintenanceSequenceConfiguration);

			return upgradeResponseMessages;
		}

		/// <summary>
		/// Copies the top-level entries and replaces each group with the group followed by all of
		/// its descendants in breadth-first order.
		/// </summary>
		private static List<IMonitorActuatorDefinition> FlattenDefinitionsList(List<IMonitorActuatorDefinition> monitorActuatorDefinitions)
		{
			var flattenList = new List<IMonitorActuatorDefinition>();
			foreach (var definition in monitorActuatorDefinitions)
			{
				if (definition is IMonitorsActuatorsGroupDefinition)
				{
					flattenList.AddRange(FlattenGroupDefinition((IMonitorsActuatorsGroupDefinition)definition));
				}
				else
				{
					flattenList.Add(definition);
				}
			}
			return flattenList;
		}

		private static List<IMonitorActuatorDefinition> FlattenGroupDefinition(IMonitorsActuatorsGroupDefinition monitorsActuatorsGroupDefinition)
		{
			var flattenList = new List<IMonitorActuatorDefinition>();
			flattenList.Add(monitorsActuatorsGroupDefinition);

			// The list grows while it is walked, and Count is read on each pass, so children of
			// nested groups are reached too. Example: group G with [a, H], where H holds [b],
			// gives [G, a, H, b].
			for (int i = 0; i < flattenList.Count; i++)
			{
				if (flattenList[i] is IMonitorsActuatorsGroupDefinition)
				{
					var definition = (IMonitorsActuatorsGroupDefinition)flattenList[i];
					flattenList.AddRange(definition.MonitorsActuators);
					// This changes the caller's group objects: afterwards each group has a null
					// MonitorsActuators, and its children exist only as separate entries in the
					// returned list.
					definition.MonitorsActuators = null; // avoind serializing child twice.
				}
			}

			return flattenList;
		}
		#endregion
	}
}
