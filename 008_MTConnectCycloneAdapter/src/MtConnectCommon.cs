/*
 * Translates printer state into agent data item ids and values. A caller passes a DataItemIds
 * member, a value by reference, an item carrying a flag, number or name, and a force-update flag
 * by reference. GenerateDataItemId picks the id string, may rewrite the value through the static
 * state dictionaries or its private helpers, and sets the flag for members it marks for forced
 * update. The enums give many members alias names that share one underlying value. The static
 * dictionaries map state, wizard and gateway strings to the text sent on, and none of the shown
 * methods write to them.
 */
using System;
using System.Collections.Generic;
using Common.Services;
using System.Linq;
using Jaldetia.Common.Utilities.Logging;
using ValueType = Common.Services.ValueType;

namespace MTConnectCycloneAdapter
{
    public class MTConnectCommon
    {
		#region Enums

		/// <summary>
		/// Aliases reuse the values of the first six members, so READY and Ready are one value,
		/// while FINISHED is set to 6 and is distinct. .NET does not define which name ToString
		/// returns for a value with several names, so printed text may show either spelling.
		/// </summary>
		public enum MtConnectPathProgramStatus
		{
			Ready,
			Active,
			Complete,
			Interrupted,
			Cancelled,
			Failed,
			READY = Ready,
			EXECUTING = Active,
			COMPLETE = Complete,
			ABORTED = Cancelled,
			ERROR = Failed,
			/// <summary>
			/// A member added after this one without an explicit value would get 7.
			/// </summary>
			FINISHED = 6
		}

		/// <summary>
		/// Only two distinct values exist: Add equals Added (0) and Remove equals Cleared (1).
		/// </summary>
		public enum MTConnectErrorAction
		{
			Added,
			Cleared,
			Add = Added,
			Remove = Cleared
		}
		/// <summary>
		/// Four distinct values, 0 to 3. Abort and CompletedWithError both equal Aborted (2), so
		/// code cannot tell them apart and a switch cannot list both as case labels.
		/// </summary>
		public enum WizardAction
		{
			None,
			Active,
			Aborted,
			Complete,
			Begin = Active,
			Started = Active,
			Abort = Aborted,
			CompletedWithoutError = Complete,
			CompletedWithError = Aborted
		}

		/// <summary>
		/// Members from None to MACHINE_SERIAL_NUMBER take consecutive values in declaration order,
		/// and the upper-case names after them are aliases set to those values. A switch allows one
		/// case label per value, so GenerateDataItemId uses only the primary names, and adding a
		/// case for an alias of a handled member would not compile.
		/// </summary>
		public enum DataItemIds
		{
			/// <summary>
			/// None is 0, the enum default, and has no case in GenerateDataItemId, so an unset
			/// member yields an empty id.
			/// </summary>
			None,
			//Device board versions
			MainBoardVersion,
			HeadBoardVersion,
			SecondaryBoardVersion,
			HeadBoardRevision,
			MainBoardRevision,
			ExpansionBoardVersion,
			CycloneVersion,
			JobManagerVersion,
			OsProductName,
			HostName,
			OsVersion,

			//  PrinterStatus
			PowerState,
			FunctionalMode,
			PathExecution,
			PathExecutionJobData,
			PathExecutionSliceData,
			PathExecutionWizardData,
			ApplicationState,
			PrinterStatus,
			PathProgramStatus,
			PathProgram,
			PathProgramID,
			CurrentLayer,
			Layers,


			// PrinterData
			PrintHeadTemperature,
			PrintHeadSerialNumber,
			PrintHeadSetPointTemperature,
			PrintHeadPWM,
			PrintHeadVoltageCalibration,
			MissingNozzles,
			BlockHeaterTemperature,
			EnvironmentTemperatureUpper,
			EnvironmentTemperatureBuild,
			ThermistorLevel,
			ThermistorThreshold,
			VacuumLevel,
			Pressure,
			BlockFloodSensorReading,
			Counter,
			CounterThreshold,
			Parameter,
			HaspBackupParameters,
			HaspBackupHeadsCalibrations,

			Wizard,
			UpdateRunningWizardType,
			PrintMode,
			PrintModeThickness,

			// Material
			MaterialIsActive,
			MaterialName,
			MaterialLicenseName,
			MaterialId,
			MaterialNetWeightLoadCell,
			MaterialInitialWeight,
			MaterialIsSupport,
			MaterialLoadCellA2D,
			MaterialExpirationDate,
			MaterialBatchNumber,
			MaterialSerialNumber,
			MaterialCartridgeStatus,
			MaterialCartridgeInfoJson,
			ExpectedMaterial,


			//PrinterFeatures
			LicensePackageNames,
			HaspSerialNumber,
			BofaIsInstalled,

			// Inventory
			LastSwFwUpgradeDate,
			RemainingDiskSpace,

			HeartbeatTimestamp,


			//Job data
			JobMaterialInfoMaterialLicenseName,
			JobMaterialInfoEstimatedtWeight,
			EstimatedJobTime,
			RemainingJobTime,

            //wet waste loadcell
			WetWasteLoadCellDisconnected,
			WetWasteInPlace,
			WetWasteLoadCellA2D,
			WetWasteWeightGramm,
			WetWasteWeightPercent,
			PrinterSequences,
			PrinterSerialNumberInHasp,
			CycloneVersionInHasp,
			PrinterConnectivityConfiguration,

			// Position Compensation
			PositiveLookupExpected,
			PositiveLookupActual,
			NegativeLookupExpected,
			NegativeLookupActual,
			EncodedPositiveLookupExpected,
			EncodedPositiveLookupActual,
			EncodedNegativeLookupExpected,
			EncodedNegativeLookupActual,
			/// <summary>
			/// Last member with an implicit value. A new implicit member placed after the alias
			/// block would take the last alias's value plus one, which equals this member, so new
			/// members belong above the aliases.
			/// </summary>
			MACHINE_SERIAL_NUMBER,
			/// <summary>
			/// Each alias reaches the same case as its target, so JOB_ID, JOBID and PRINT_JOB_ID
			/// all build "pathProgramId".
			/// </summary>
			NONE = None,
			APPLICATION_MODE = FunctionalMode,
			PROGRAM_STATE = PathExecution,
			EXECUTION = PathExecution,
			hPthT = PathExecution,
			MACHINE_MODE = ApplicationState,
			PRINTER_STATUS = PrinterStatus,
			POWER_STATE = PowerState,
			MAIN_BOARD_VERSION = MainBoardVersion,
			HEAD_BOARD_VERSION = HeadBoardVersion,
			SECONDARY_BOARD_REVISION = SecondaryBoardVersion,
			HEAD_BOARD_REVISION = HeadBoardRevision,
			MAIN_BOARD_REVISION = MainBoardRevision,
			EXPANSION_BOARD_VERSION = ExpansionBoardVersion,
			CYCLONE_SERVICES_VERSION = CycloneVersion,
			CYCLONE_SERVICES_VERSION_IN_HASP = CycloneVersionInHasp,
			JOB_MANAGER_VERSION = JobManagerVersion,
			OS_PRODUCT_NAME = OsProductName,
			OS_VERSION = OsVersion,
			COMPUTER_NAME = HostName,
			BLOCK_HEATER = BlockHeaterTemperature,
			PRINTHEAD_TEMPERATURE = PrintHeadTemperature,
			PRINTHEAD_TEMPERATURE_SETTING = PrintHeadSetPointTemperature,
			PRINTHEAD_HEATER_PWM = PrintHeadPWM,
			PRINTHEAD_VOLTAGE = PrintHeadVoltageCalibration,
			ID_DESIGNATION = PrintHeadSerialNumber,
			PercentageOfMissingNozzles = MissingNozzles,
			PUMP_LEVEL_SENSOR = ThermistorLevel,
			PUMP_LEVEL_SENSOR_THRESHOLD = ThermistorThreshold,
			EXTERNAL_TEMP = EnvironmentTemperatureUpper,
			INTERNAL_TEMP_CELSIUS = EnvironmentTemperatureBuild,
			VACUUM_LEVEL = VacuumLevel,
			PRESSURE_LEVEL = Pressure,
			BLOCK_FLOOD_LEVEL = BlockFloodSensorReading,
			COUNTER_VALUE = Counter,
			COUNTER_THRESHOLD = CounterThreshold,
			CALIBRATION_PARAMETERS = Parameter,
			HASP_BACKUP_PARAMETERS = HaspBackupParameters,
			HASP_BACKUP_CALIBRATION = HaspBackupHeadsCalibrations,
			PATH_PROGRAM_STATUS = PathProgramStatus,
			JOB_NAME = PathProgram,
			JOBNAME = PathProgram,
			PRINT_JOB_ID = PathProgramID,
			JOBID = PathProgramID,
			JOB_ID = PathProgramID,
			CURRENT_LAYER = CurrentLayer,
			SLICE_NUMBER = CurrentLayer,
			TOTAL_NUM_OF_LAYERS = Layers,
			PATH_EXECUTION_DATA = PathExecutionJobData,
			TelneDexSolvato_PrintPath = PathExecutionJobData,
			SLICE_COMPLETE = PathExecutionSliceData,
			CURRENT_MAINTENANCE_FUNCTION_AND_STATUS = Wizard,
			CURRENT_MAINTENANCE_TYPE = UpdateRunningWizardType,
			MATERIAL_COMPATIBILITY = PrintMode,
			CARTRIDGE_ACTIVE = MaterialIsActive,
			CARTRIDGE_USER_FRIENDLY_NAME = MaterialName,
			CARTRIDGE_LICENSE_NAME = MaterialLicenseName,
			CARTRIDGE_ID = MaterialId,
			CARTRIDGE_SERIAL_NUMBER = MaterialSerialNumber,
			CARTRIDGE_WEIGHT_COUNTER = MaterialNetWeightLoadCell,
			CARTRIDGE_NET_NOMINAL_WEIGHT = MaterialInitialWeight,
			CARTRIDGE_SUPPORT = MaterialIsSupport,
			CARTRIDGE_LOAD_CELL = MaterialLoadCellA2D,
			CARTRIDGE_EXPIRATION_DATE = MaterialExpirationDate,
			CARTRIDGE_BATCH_NUMBER = MaterialBatchNumber,
			CARTRIDGE_STATUS = MaterialCartridgeStatus,
			CARTRIDGE_INFO = MaterialCartridgeInfoJson,
			EXPECTED_MATERIAL_INFO = ExpectedMaterial,
			PRINTER_LICENSE = LicensePackageNames,
			HASP_SERIAL_NUMBER = HaspSerialNumber,
			BOFA_INSTALLED = BofaIsInstalled,
			REMAINING_DISK_SPACE = RemainingDiskSpace,
			DOWNLOAD_FIRMWARE_DATE_TIME = HeartbeatTimestamp,
			ESTIMATED_MATERIAL = JobMaterialInfoMaterialLicenseName,
			ESTIMATED_MATERIAL_WEIGHT = JobMaterialInfoEstimatedtWeight,
			ESTIMATED_PRINT_TIME = EstimatedJobTime,
			PRINT_TIME_REMAINING = RemainingJobTime,
			LOAD_CELL_DISCONNETCTED = WetWasteLoadCellDisconnected,
			WET_WASTE_PRESENT = WetWasteInPlace,
			WET_WASTE_LOAD_CELL = WetWasteLoadCellA2D,
			WET_WASTE_WEIGHT = WetWasteWeightGramm,
			WET_WASTE_WEIGHT_PERCENTAGE = WetWasteWeightPercent,
			CURRENT_ERROR_RECOVERY_SEQUENCE_STATUS = PrinterSequences,
			PRINTER_SERIAL_NUMBER_IN_HASP = PrinterSerialNumberInHasp,
			PRINTER_CONNECTIVITY_CONFIGURATION = PrinterConnectivityConfiguration,
			POSITIVE_COMPENSATION_TABLE_EXPECTED_VALUES = PositiveLookupExpected,
			POSITIVE_COMPENSATION_TABLE_ACTUAL_VALUES = PositiveLookupActual,
			NEGATIVE_COMPENSATION_TABLE_EXPECTED_VALUES = NegativeLookupExpected,
			NEGATIVE_COMPENSATION_TABLE_ACTUAL_VALUES = NegativeLookupActual,
			POSITIVE_COMPENSATION_TABLE_EXPECTED_BASE64 = EncodedPositiveLookupExpected,
			POSITIVE_COMPENSATION_TABLE_ACTUAL_BASE64 = EncodedPositiveLookupActual,
			NEGATIVE_COMPENSATION_TABLE_EXPECTED_BASE64 = EncodedNegativeLookupExpected,
			NEGATIVE_COMPENSATION_TABLE_ACTUAL_BASE64 = EncodedNegativeLookupActual,

		}

		/// <summary>
		/// Three distinct values: Completed and PROGRAM_COMPLETED equal JobCompleted, and Cancel
		/// and PrintCanceled equal JobStopped. GenerateDataItemId tests only whether its item has
		/// this type, never which member it is.
		/// </summary>
		public enum MTConnectAdditionalStatuses
		{
			JobCompleted,
			JobStopped,
			JobResumed,
			Completed = JobCompleted,
			PROGRAM_COMPLETED = JobCompleted,
			Cancel = JobStopped,
			PrintCanceled = JobStopped
		}

		/// <summary>
		/// Ten distinct values, and every alias points at one of them. Looking up an alias in
		/// gatewayMonitorStatusesDictionary therefore finds its target's text, so
		/// NoLastConnectionTimestamp yields "Not Configured".
		/// </summary>
		public enum GatewayMonitorStatuses
		{
			Online,
			GatewayUnavailable,
			DisconnectedFromGateway,
			GatewayNotConnectedToCloud,
			UnhealthyGateway,
			NotConfigured,
			Healthy,
			Unhealthy,
			ConnectedSince,
			DisconnectedSince,
			ConnectedStatus = Online,
			UnableToReach = GatewayUnavailable,
			DisconnectedStatus = DisconnectedFromGateway,
			NotConnectedToCloudStatus = GatewayNotConnectedToCloud,
			RunningStatus = Healthy,
			ConnectedSinceStatus = ConnectedSince,
			DisconnectedSinceStatus = DisconnectedSince,
			NoLastConnectionTimestamp = NotConfigured
		}

		#endregion Enums

		#region Strings

		/// <summary>
		/// Absolute Windows path to the agent executable. It is a public static field that is not
		/// readonly, so any code in the process can reassign it.
		/// </summary>
		public static string MTConnectAgentPath = @"C:\Program Files\Brisavia\MTConnectAgent\agent.exe";

		/// <summary>
		/// Same text as a key of wizardsDataItemsDictionary, so passing it as the Wizard item
		/// resolves to that wizard's data item id.
		/// </summary>
		public static string shutDownWizardSequence = "TELNEDEX Shutdown Wizard";
		/// <summary>
		/// Matches a reset case label in GenerateWizardTypeValueAndDataItem, which turns the value
		/// into "None" on the patternTestType data item.
		/// </summary>
		public static string patternTestTypeSelectionReset = "PatternTestTypeSelectionReset";
        /// <summary>
        /// Matches the shutdown reset label in GenerateWizardTypeValueAndDataItem, which sets
        /// shutDownType back to "None".
        /// </summary>
        public static string shutDownTypeSelectionReset = "ShutDownTypeSelectionReset";
		/// <summary>
		/// Matches a shutdown case label in GenerateWizardTypeValueAndDataItem, which rewrites it
		/// to "with cleansers" on shutDownType.
		/// </summary>
		public static string shutDownLongCleansersUserSelection = "Shutdown long - cleansers";
		
		#endregion Strings

		#region Dictionaries

		/// <summary>
		/// Maps a wizard name to its data item id for the Wizard case of GenerateDataItemId.
		/// Lookups use the default case-sensitive ordinal comparer, so a name must match exactly,
		/// and an unlisted name yields an empty id. A duplicate key here would throw when the class
		/// is first initialized.
		/// </summary>
		private static Dictionary<string, string> wizardsDataItemsDictionary = new Dictionary<string, string>()
		{
			{"TELNEDEX Cleaning Wizard", "cleaningWizard"},
			{"TELNEDEX Wizard - Thermistor Calibration", "thermistorCalibrationWizard"},
			{"TELNEDEX Vacuum and Air Pressure Calibration Wizard", "vacuumAndAirPressureCalibrationWizard"},
			{"TELNEDEX Pattern Test Wizard", "patternTestWizard"},
			{"TELNEDEX Purge Wizard", "purgeWizard"},
			{"TELNEDEX Wiper Replacement Wizard", "wiperReplacementWizard"},
			{"TELNEDEX Geometrical Calibration Wizard", "geometricalCalibrationWizard"},
			{"TELNEDEX Wiper Calibration", "wiperCalibrationWizard"},
			{"TELNEDEX HOW", "hOWWizard"},
			{"TELNEDEX Geometrical Validation Wizard", "geometricalValidationWizard"},
			{"TELNEDEX PH replacement", "pHreplacement"},
			{"TELNEDEX HRW", "hRWWizard"},
			{"TELNEDEX Shutdown Wizard", "shutdownWizard"},
            {"TELNEDEX Power Button Shutdown", "powerButtonShutdown"},
			{"TELNEDEX Field Calibration Wizard", "fieldCalibrationWizard"},
			{"TELNEDEX Load Cell Calibration Wizard", "loadCellCalibrationWizard"},
			{"TELNEDEX Environment Settings Wizard", "environmentSettingsWizard"},
            {"TELNEDEX MRW", "mRWWizard"},
			{"TELNEDEX Preventive Maintenance", "preventiveMaintenanceWizard"},
			{"TELNEDEX Preventive Maintenance Major", "preventiveMaintenanceMajorWizard"},
			{"TELNEDEX Preventive Maintenance Minor", "preventiveMaintenanceMinorWizard"},
			{"TELNEDEX PM Roller Waste Collector", "pMRollerWasteCollectorWizard"},
			{"TELNEDEX PM ProAero Pre-filter", "pMProAeroPreFilterWizard"},
			{"TELNEDEX PM ProAero Main filter", "pMProAeroMainFilterWizard"},
			{"TELNEDEX Preventive Maintenance ProAero", "preventiveMaintenanceProAeroWizard"},
			{"TELNEDEX Preventive Maintenance UV LED Module", "preventiveMaintenanceUVLEDModuleWizard"},
			{"TELNEDEX Initial Printer Setup Wizard", "initialPrinterSetupWizard"},
			{"TELNEDEX Wet HOW", "wetHOWWizard"},
			{"TELNEDEX Package Wizard", "packageWizard"},
			{"TELNEDEX Hasp Update Version Wizard", "haspUpdateVersionWizard"},
			{"TELNEDEX Tray Height Adjustment Wizard", "trayHeightAdjustmentWizard"},
			{"TELNEDEX Check Tray Height Before Print", "checkTrayHeightBeforePrint"}
		};

		/// <summary>
		/// Holds six counter ids. The list is public and mutable, so other code can read or change
		/// its contents.
		/// </summary>
		public static List<CounterIDs> shortPeriodUpdatesCounterIdsLst = new List<CounterIDs>()
		{
			CounterIDs.BasicHoursVM,
			CounterIDs.StandbyHoursVM,
			CounterIDs.UVHoursVM,
			CounterIDs.ConsumablesHoursVM,
			CounterIDs.FanHoursVM,
			CounterIDs.BlockHeaterHoursVM
		};

		/// <summary>
		/// Maps a wizard name to the parameter ids tied to it and the value type of those
		/// parameters. Its four keys also appear in wizardsDataItemsDictionary, and the geometrical
		/// calibration entry uses the encoded type while the others use float.
		/// </summary>
		public static Dictionary<string, Tuple<List<ParameterIDs>, ValueType>> wizardUpdateParametersDict = new Dictionary<string, Tuple<List<ParameterIDs>, ValueType>>
		{
			{
				"TELNEDEX Wizard - Thermistor Calibration",
				new Tuple<List<ParameterIDs>, ValueType>(new List<ParameterIDs>{
					ParameterIDs.PH1ELiquidLevelCalibrationFactor,
					ParameterIDs.PH2ELiquidLevelCalibrationFactor,
					ParameterIDs.PH3ELiquidLevelCalibrationFactor,
					ParameterIDs.PH4ELiquidLevelCalibrationFactor,
					ParameterIDs.PH5ELiquidLevelCalibrationFactor,
					ParameterIDs.PH6ELiquidLevelCalibrationFactor
				}, ValueType.VALUE_TYPE_FLOAT)
			},
			{
				"TELNEDEX Vacuum and Air Pressure Calibration Wizard",
				new Tuple<List<ParameterIDs>, ValueType>(new List<ParameterIDs>{
					ParameterIDs.PrinterVacuumCalibrationOffset,
					ParameterIDs.PrinterPressureCalibrationOffset,
					ParameterIDs.BofaVacuumCalibrationOffset,
					ParameterIDs.BofaPressureCalibrationOffset
				}, ValueType.VALUE_TYPE_FLOAT)
			},
			{
				"TELNEDEX Geometrical Calibration Wizard",
				new Tuple<List<ParameterIDs>, ValueType>(new List<ParameterIDs>{
					ParameterIDs.PositiveLookupExpected,
					ParameterIDs.PositiveLookupActual,
					ParameterIDs.NegativeLookupExpected,
					ParameterIDs.NegativeLookupActual,
					ParameterIDs.PositiveLookupCompensationExpected1,
					ParameterIDs.PositiveLookupCompensationExpected2,
					ParameterIDs.PositiveLookupCompensationExpected3,
					ParameterIDs.PositiveLookupCompensationExpected4,
					ParameterIDs.PositiveLookupCompensationExpected5,
					ParameterIDs.PositiveLookupCompensationExpected6,
					ParameterIDs.PositiveLookupCompensationActual1,
					ParameterIDs.PositiveLookupCompensationActual2,
					ParameterIDs.PositiveLookupCompensationActual3,
					ParameterIDs.PositiveLookupCompensationActual4,
					ParameterIDs.PositiveLookupCompensationActual5,
					ParameterIDs.PositiveLookupCompensationActual6,
					ParameterIDs.PositiveLookupCompensationActual7,
					ParameterIDs.PositiveLookupCompensationActual8,
					ParameterIDs.NegativeLookupCompensationExpected,
					ParameterIDs.NegativeLookupCompensationActual
				}, ValueType.VALUE_TYPE_ENCODED)
			},
			{
				"TELNEDEX Wiper Calibration",
				new Tuple<List<ParameterIDs>, ValueType>(new List<ParameterIDs>{
					ParameterIDs.WiperContactAngle
				}, ValueType.VALUE_TYPE_FLOAT)
			}
		};

		/// <summary>
		/// Maps a printer state string to an execution value for the PathExecution case, so
		/// "Paused" becomes "FEED_HOLD". The indexer throws KeyNotFoundException for an unlisted
		/// state, so a new state must be added here before it is sent.
		/// </summary>
		private static Dictionary<string, string> pathExecutionDictionary = new Dictionary<string, string>()
		{
			{ "PowerUp", "WAIT" },
			{ "Idle", "READY" },
			{ "Maintenance", "WAIT" },
			{ "PrePrint", "ACTIVE" },
			{ "Printing", "ACTIVE" },
			{ "InJobMaintenance", "ACTIVE" },
			{ "Pausing", "FEED_HOLD" },
			{ "Paused", "FEED_HOLD" },
			{ "Resuming", "ACTIVE" },
			{ "PostPrint", "ACTIVE" },
			{ "FirmwareUpdate", "WAIT" },
			{ "Shutdown", "TEARDOWN" },
			{ "Alert", "INTERRUPTED" },
			{ "Error", "INTERRUPTED" },
			{ "ErrorHandler", "INTERRUPTED" },
			{ "Transitioning", "WAIT" },
			{ "PrepareForReady", "WAIT" },
			{ "ReadyToPrint", "READY" },
			{ "Service", "WAIT" }
		};

		/// <summary>
		/// Maps the same state strings to a functional mode, so "PrePrint" becomes "SETUP". Both
		/// tables are indexed with the same state strings, so a state added to only one of them
		/// throws when it reaches the other case.
		/// </summary>
		private static Dictionary<string, string> functionalModeDictionary = new Dictionary<string, string>()
		{
			{ "PowerUp", "POWERING_UP" },
			{ "Idle", "PRODUCTION" },
			{ "Maintenance", "MAINTENANCE" },
			{ "PrePrint", "SETUP" },
			{ "Printing", "PRODUCTION" },
			{ "InJobMaintenance", "SETUP" },
			{ "Pausing", "PRODUCTION" },
			{ "Paused", "PRODUCTION" },
			{ "Resuming", "SETUP" },
			{ "PostPrint", "SETUP" },
			{ "FirmwareUpdate", "MAINTENANCE" },
			{ "Shutdown", "WAIT" },
			{ "Alert", "PRODUCTION" },
			{ "Error", "PRODUCTION" },
			{ "ErrorHandler", "PRODUCTION" },
			{ "Transitioning", "PRODUCTION" },
			{ "PrepareForReady", "SETUP" },
			{ "ReadyToPrint", "PRODUCTION" },
			{ "Service", "MAINTENANCE" }
		};

		/// <summary>
		/// Has one entry per distinct status value, so every member, alias or not, finds text. The
		/// two "since" entries end with a dash and a space.
		/// </summary>
		public static Dictionary<GatewayMonitorStatuses, string> gatewayMonitorStatusesDictionary = new Dictionary<GatewayMonitorStatuses, string>()
		{
			{ GatewayMonitorStatuses.Online, "Online" },
			{ GatewayMonitorStatuses.GatewayUnavailable, "Gateway Unavailable" },
			{ GatewayMonitorStatuses.DisconnectedFromGateway, "Disconnected from Gateway" },
			{ GatewayMonitorStatuses.GatewayNotConnectedToCloud, "Gateway Not Connected to Cloud" },
			{ GatewayMonitorStatuses.UnhealthyGateway, "Unhealthy Gateway" },
			{ GatewayMonitorStatuses.NotConfigured, "Not Configured" },
			{ GatewayMonitorStatuses.Healthy, "HEALTHY" },
			{ GatewayMonitorStatuses.Unhealthy, "UNHEALTHY" },
			{ GatewayMonitorStatuses.ConnectedSince, "Connected since - " },
			{ GatewayMonitorStatuses.DisconnectedSince, "Disconnected since - " }
		};

		#endregion Dictionaries

		/// <summary>
		/// Returns the data item id for a DataItemIds member and may rewrite value in place. Item
		/// means a bool for FunctionalMode, a number for the print head channel cases, and a string
		/// for counters, parameters, wizards and position compensation; other cases splice its text
		/// in. Members with no case, such as MACHINE_SERIAL_NUMBER, return an empty string and
		/// leave value alone. The method only ever sets isForceUpdate to true, so the caller's
		/// starting value stands for every other member.
		/// </summary>
		public static string GenerateDataItemId(DataItemIds dataItemIdEnum, ref object value, object item, ref bool isForceUpdate)
		{
			// Stays empty for unhandled members and unknown wizard names, so callers get an empty
			// string, never null.
			string dataItemId = string.Empty;
			switch (dataItemIdEnum)
			{
				case DataItemIds.FunctionalMode:
					// Unboxing cast: item must be a boxed bool, or InvalidCastException is thrown,
					// and a null item throws NullReferenceException.
					var maintenance = (bool)item;
					dataItemId = "functionalMode";
					// When maintenance is true the state string is not looked up, so value need
					// not be a key of functionalModeDictionary.
					if(maintenance)
						value = "MAINTENANCE";
					else
						value = functionalModeDictionary[(string) value];
					isForceUpdate = true;
					break;
				case DataItemIds.PathExecution:
					dataItemId = "pathExecution";
					// For any MTConnectAdditionalStatuses item the caller's value is kept as the
					// final text, and the cast only checks that it is a string or null. Otherwise
					// value must be a state key of pathExecutionDictionary.
					if (item is MTConnectAdditionalStatuses)
                    {
						value = (string)value;
                    }
					else
						value = pathExecutionDictionary[(string)value];
					// Both the looked-up and the passed-through execution values force an update.
					isForceUpdate = true;
					break;
				case DataItemIds.ApplicationState:
					dataItemId = "pjAppState";
					isForceUpdate = true;
					break;
				case DataItemIds.PrinterStatus:
					dataItemId = "pjPrinterStatus";
					isForceUpdate = true;
					break;
				case DataItemIds.MainBoardVersion:
					dataItemId = "mainBoardFirmwareVersion";
					break;
				case DataItemIds.HeadBoardVersion:
					dataItemId = "headBoardFirmwareVersion";
					break;
				case DataItemIds.HeadBoardRevision:
					dataItemId = "headBoardFirmwareRevision";
					break;
				case DataItemIds.MainBoardRevision:
					dataItemId = "mainBoardFirmwareRevision";
					break;
				case DataItemIds.SecondaryBoardVersion:
					dataItemId = "secondaryBoardFirmwareVersion";
					break;
				case DataItemIds.ExpansionBoardVersion:
					dataItemId = "expansionBoardFirmwareVersion";
					break;
				case DataItemIds.CycloneVersion:
					dataItemId = "swVersion";
					break;
                case DataItemIds.JobManagerVersion:
                    dataItemId = "swJobManagerVersion";
                    break;
                case DataItemIds.OsProductName:
                    dataItemId = "osProductName";
					break;
				case DataItemIds.OsVersion:
					dataItemId = "osVersion";
					break;
				case DataItemIds.HostName:
					dataItemId = "printerComputerName";
					break;
                case DataItemIds.BlockHeaterTemperature:
                    // item.ToString() throws on a null item; item 2 gives
                    // "blockHeater2CurrentTemperature".
                    dataItemId = "blockHeater" + item.ToString() + "CurrentTemperature";
                    break;
                case DataItemIds.PrintHeadTemperature:
					// Convert.ToInt32 accepts boxed numbers and numeric strings. Item 5 maps to
					// head 2, channel 5, giving "printingHead2Channel5Temp". The set point, PWM,
					// voltage and liquid level cases use the same prefix.
					dataItemId = GeneratePrintHeadDataItemPrefix(Convert.ToInt32(item)) + "Temp";
					break;
                case DataItemIds.PrintHeadSetPointTemperature:
                    dataItemId = GeneratePrintHeadDataItemPrefix(Convert.ToInt32(item)) + "TempComanded";
					break;
                case DataItemIds.PrintHeadPWM:
                    dataItemId = GeneratePrintHeadDataItemPrefix(Convert.ToInt32(item)) + "PWM";
					break;
                case DataItemIds.MissingNozzles:
                    // Item is used as text directly, with no channel-to-head mapping, so item 3
                    // gives "missingNozzlesChannel3".
                    dataItemId = "missingNozzlesChannel" + item.ToString();
					break;
                case DataItemIds.PrintHeadSerialNumber:
					// Unlike the channel cases, item is not divided into a head number, so item 1
					// gives "printingHead1SerialNumber".
					dataItemId = "printingHead" + item.ToString() + "SerialNumber";
					isForceUpdate = true;
					break;
                case DataItemIds.PrintHeadVoltageCalibration:
					dataItemId = GeneratePrintHeadDataItemPrefix(Convert.ToInt32(item)) + "Voltage";
					isForceUpdate = true;
					break;
				case DataItemIds.ThermistorLevel:
					dataItemId = GeneratePrintHeadDataItemPrefix(Convert.ToInt32(item)) + "LiquidLevel";
					break;
				case DataItemIds.ThermistorThreshold:
					dataItemId = GeneratePrintHeadDataItemPrefix(Convert.ToInt32(item)) + "LiquidLevelThreshold";
					break;
				case DataItemIds.EnvironmentTemperatureUpper:
					dataItemId = "environmentUpperTemperature";
					break;
				case DataItemIds.EnvironmentTemperatureBuild:
					dataItemId = "environmentBuildTemperature";
					break;
				case DataItemIds.VacuumLevel:
					dataItemId = "systemVacuum";
					break;
				case DataItemIds.Pressure:
					dataItemId = "systemPressure";
					break;
                case DataItemIds.BlockFloodSensorReading:
                    dataItemId = "systemBlockFloodSensor";
                    break;
                case DataItemIds.Counter:
                    // The cast requires item to be a string. "BasicHours" becomes "basicHours".
                    dataItemId = GenerateCountersParametersDataItemId((string)item);
					break;
                case DataItemIds.Parameter:
					// Runs before the id is built so that the caller receives the rewritten value;
					// only the wiper contact angle name changes it.
					UpdateSpecialCaseParameterValue((string)item, ref value);
                    dataItemId = GenerateCountersParametersDataItemId((string)item);
					isForceUpdate = true;
					break;
                case DataItemIds.CounterThreshold:
                    // Appends a suffix to the counter id, so "BasicHours" gives
                    // "basicHoursThreshold".
                    dataItemId = GenerateCountersParametersDataItemId((string)item) + "Threshold";
					break;
				case DataItemIds.HaspBackupParameters:
					dataItemId = "calibrationsBackupParameters";
					break;
				case DataItemIds.HaspBackupHeadsCalibrations:
					dataItemId = "calibrationsBackupPrintingHeads";
					break;
                case DataItemIds.PathProgramStatus:
                    dataItemId = "pathProgramStatus";
					// Upper-cases with the current culture, so "Complete" becomes "COMPLETE".
					// Value must be a string, and null throws NullReferenceException.
					value = ((string) value).ToUpper();
					Logger.Log(LogLevel.Debug, $"MT CONNECT: PathProgramStatus - {value}");
					isForceUpdate = true;
					break;
				case DataItemIds.PathProgram:
					dataItemId = "pathProgram";
					break;
				case DataItemIds.PathProgramID:
					dataItemId = "pathProgramId";
					break;
				case DataItemIds.CurrentLayer:
					dataItemId = "curLayer";
					isForceUpdate = true;
					break;
				case DataItemIds.Layers:
					dataItemId = "layers";
					break;
				case DataItemIds.Wizard:
					// The value is upper-cased before the name check, so an unlisted wizard still
					// changes the value and forces an update while returning an empty id.
					value = ((string) value).ToUpper();
                    // A null item makes ContainsKey throw ArgumentNullException.
                    if (!wizardsDataItemsDictionary.ContainsKey((string)item))
						dataItemId = string.Empty;
                    else 
						dataItemId = wizardsDataItemsDictionary[(string)item];
					isForceUpdate = true;
					break;
                
				case DataItemIds.PrinterSequences:
					dataItemId = "printerSequences";
					isForceUpdate = true;
					break;
				case DataItemIds.UpdateRunningWizardType:
					// The helper picks both id and new value from the value alone and ignores
					// item. An unrecognised value gives an empty id and leaves value unchanged.
					dataItemId = GenerateWizardTypeValueAndDataItem(ref value);
					Logger.Log(LogLevel.Debug, $"MT CONNECT: UpdateRunningWizardType dataItemToSend - {dataItemId} with value {value}");
					isForceUpdate = true;
					break;
                case DataItemIds.MaterialName:
					// Each material case joins "material", the text of item and a suffix, so item
					// 1 gives "material1MaterialName". All of them force an update.
					dataItemId = "material" + item.ToString() + "MaterialName";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialLicenseName:
					dataItemId = "material" + item.ToString() + "MaterialLicenseName";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialId:
					dataItemId = "material" + item.ToString() + "MaterialId";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialSerialNumber:
					dataItemId = "material" + item.ToString() + "SerialNumber";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialNetWeightLoadCell:
					dataItemId = "material" + item.ToString() + "CurrentWeight";
					isForceUpdate = true;
					break;
                case DataItemIds.MaterialIsActive:
					dataItemId = "material" + item.ToString() + "IsActive";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialCartridgeInfoJson:
					dataItemId = "material" + item.ToString() + "CartridgeInformation";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialLoadCellA2D:
					dataItemId = "material" + item.ToString() + "LoadCellA2D";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialCartridgeStatus:
					dataItemId = "material" + item.ToString() + "ContainerStatus";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialInitialWeight:
					dataItemId = "material" + item.ToString() + "InitialWeight";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialExpirationDate:
					dataItemId = "material" + item.ToString() + "ExpirationDate";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialBatchNumber:
					dataItemId = "material" + item.ToString() + "BatchNumber";
					isForceUpdate = true;
					break;
				case DataItemIds.MaterialIsSupport:
					dataItemId = "material" + item.ToString() + "IsSupport";
					isForceUpdate = true;
					break;
				case DataItemIds.ExpectedMaterial:
					// Item 0 gives "expectedMaterialCh0".
					dataItemId = "expectedMaterialCh" + item.ToString();
					isForceUpdate = true;
					break;
                case DataItemIds.LicensePackageNames:
					dataItemId = "printerLicense";
					break;
				case DataItemIds.PrintMode:
					dataItemId = "pjPrintMode";
					break;
				case DataItemIds.PrintModeThickness:
					dataItemId = "printModeThickness";
					break;
				case DataItemIds.BofaIsInstalled:
					dataItemId = "bofaIsInstalled";
					break;
				case DataItemIds.LastSwFwUpgradeDate:
					dataItemId = "lastUpgradeDate";
					break;
				case DataItemIds.RemainingDiskSpace:
					dataItemId = "remainingDiskSpace";
					break;
				case DataItemIds.HeartbeatTimestamp:
					dataItemId = "heartbeat";
					// Logs the value at debug level each time a heartbeat id is built.
					Logger.Log(LogLevel.Debug, $"MT CONNECT: HeartbeatTimestamp dataItemToSend - {dataItemId} with value {value}");
					isForceUpdate = true;
					break;
				//Job data
				case DataItemIds.JobMaterialInfoMaterialLicenseName:
					// Item 2 gives "jobMaterial2MaterialLicenseName".
					dataItemId = "jobMaterial" + item.ToString() + "MaterialLicenseName";
					isForceUpdate = true;
					break;
				case DataItemIds.JobMaterialInfoEstimatedtWeight:
					dataItemId = "jobMaterial" + item.ToString() + "EstimatedtWeight";
					isForceUpdate = true;
					break;
				case DataItemIds.EstimatedJobTime:
					dataItemId = "estTime";
					isForceUpdate = true;
					break;
				case DataItemIds.RemainingJobTime:
					dataItemId = "remainingTime";
					isForceUpdate = true;
					break;

				//wet waste loadcell
				case DataItemIds.WetWasteLoadCellDisconnected:
					dataItemId = "wetWasteLoadCellDisconnected";
					break;
				case DataItemIds.WetWasteInPlace:
					dataItemId = "wetWasteInPlace";
					break;
				case DataItemIds.WetWasteLoadCellA2D:
					dataItemId = "wetWasteLoadCellA2D";
					break;
				case DataItemIds.WetWasteWeightGramm:
					dataItemId = "wetWasteWeightGrams";
					break;
				case DataItemIds.WetWasteWeightPercent:
					dataItemId = "wetWasteWeightPercentage";
					break;
				case DataItemIds.CycloneVersionInHasp:
					dataItemId = "cycloneVersionInHasp";
					break;
				case DataItemIds.PrinterSerialNumberInHasp:
					dataItemId = "printerSerialNumberInHasp";
					break;
				case DataItemIds.HaspSerialNumber:
					dataItemId = "haspSerialNumber";
					break;
				case DataItemIds.PrinterConnectivityConfiguration:
					dataItemId = "printerConnectivityConfiguration";
					isForceUpdate = true;
					break;
				case DataItemIds.PowerState:
					dataItemId = "powerState";
					isForceUpdate = true;
					break;
				case DataItemIds.PositiveLookupExpected:
					// The eight position compensation cases share one pattern: item is cast to
					// string and placed between a fixed prefix and a suffix naming the table and
					// its decoded or encoded form. A non-string item throws InvalidCastException,
					// and a null string interpolates as empty. None of these cases sets
					// isForceUpdate.
					dataItemId = $"calibrationsBackupPositionCompensations{(string)item}PositiveLookupExpectedDecoded";
					Logger.Log(LogLevel.Debug, $"MT CONNECT: Position Compensations dataItemToSend - {dataItemId} with value {value}");
					break;
				case DataItemIds.PositiveLookupActual:
					dataItemId = $"calibrationsBackupPositionCompensations{(string)item}PositiveLookupActualDecoded";
					Logger.Log(LogLevel.Debug, $"MT CONNECT: Position Compensations dataItemToSend - {dataItemId} with value {value}");
					break;
				case DataItemIds.NegativeLookupExpected:
					dataItemId = $"calibrationsBackupPositionCompensations{(string)item}NegativeLookupExpectedDecoded";
					Logger.Log(LogLevel.Debug, $"MT CONNECT: Position Compensations dataItemToSend - {dataItemId} with value {value}");
					break;
				case DataItemIds.NegativeLookupActual:
					dataItemId = $"calibrationsBackupPositionCompensations{(string)item}NegativeLookupActualDecoded";
					Logger.Log(LogLevel.Debug, $"MT CONNECT: Position Compensations dataItemToSend - {dataItemId} with value {value}");
					break;
				case DataItemIds.EncodedPositiveLookupExpected:
					dataItemId = $"calibrationsBackupPositionCompensations{(string)item}PositiveLookupExpectedEncoded";
					Logger.Log(LogLevel.Debug, $"MT CONNECT: Position Compensations dataItemToSend - {dataItemId} with value {value}");
					break;
				case DataItemIds.EncodedPositiveLookupActual:
					dataItemId = $"calibrationsBackupPositionCompensations{(string)item}PositiveLookupActualEncoded";
					Logger.Log(LogLevel.Debug, $"MT CONNECT: Position Compensations dataItemToSend - {dataItemId} with value {value}");
					break;
				case DataItemIds.EncodedNegativeLookupExpected:
					dataItemId = $"calibrationsBackupPositionCompensations{(string)item}NegativeLookupExpectedEncoded";
					Logger.Log(LogLevel.Debug, $"MT CONNECT: Position Compensations dataItemToSend - {dataItemId} with value {value}");
					break;
				case DataItemIds.EncodedNegativeLookupActual:
					dataItemId = $"calibrationsBackupPositionCompensations{(string)item}NegativeLookupActualEncoded";
					Logger.Log(LogLevel.Debug, $"MT CONNECT: Position Compensations dataItemToSend - {dataItemId} with value {value}");
					break;
			}

            return dataItemId;
		}

		/// <summary>
		/// Turns a wizard type selection into display text, writes it back into value and returns
		/// the data item it belongs to. A string constant pattern matches only a string value with
		/// an exact ordinal match. Any other value, including null, falls through, leaves value
		/// unchanged and returns an empty id.
		/// </summary>
		private static string GenerateWizardTypeValueAndDataItem(ref object value)
		{
			var dataItemId = string.Empty;

			// Cases form two groups: four pattern test kinds plus a reset go to patternTestType,
			// and four shutdown kinds plus a reset go to shutDownType.
			switch (value)
			{
				case "WeightTest":
					value = "weight test";
					dataItemId = "patternTestType";
					break;
				case "DynamicNozzleTestWithRoller":
					value = "dynamic nozzle test with roller";
					dataItemId = "patternTestType";
					break;
				case "DynamicNozzleTestWithoutRoller":
					value = "dynamic nozzle test without roller";
					dataItemId = "patternTestType";
					break;
				case "PatternTest":
					value = "pattern test";
					dataItemId = "patternTestType";
					break;
				// The reset labels put their data item back to "None".
				case "PatternTestTypeSelectionReset":
					value = "None";
					dataItemId = "patternTestType";
					break;
				// Shutdown selections go to shutDownType; "Short Shutdown" becomes "up to 30".
				case "Immediate Shutdown":
					value = "short";
					dataItemId = "shutDownType";
					break;
				case "Short Shutdown":
					value = "up to 30";
					dataItemId = "shutDownType";
					break;
				case "Shutdown long - cleansers":
					value = "with cleansers";
					dataItemId = "shutDownType";
					break;
				case "Printer Power Cycle":
					value = "shutdown and immediately restart the printer";
					dataItemId = "shutDownType";
					break;
				case "ShutDownTypeSelectionReset":
					value = "None";
					dataItemId = "shutDownType";
					break;
			}

			return dataItemId;
		}

		/// <summary>
		/// Rewrites value only for named parameters that need scaling; every other name leaves it
		/// untouched.
		/// </summary>
		private static void UpdateSpecialCaseParameterValue(string item, ref object value)
		{
			switch(item)
			{
				case "WiperContactAngle":
					// Unboxing needs a boxed int exactly, so a long, double or string throws
					// InvalidCastException. Integer division truncates toward zero, so 45500
					// becomes 45 and -1500 becomes -1, and the result is stored back as a boxed
					// int.
					value = (int)value / 1000;
					break;
			}
		}

		/// <summary>
		/// Builds the channel prefix shared by the print head temperature, set point, PWM, voltage
		/// and liquid level ids, with two channels per head.
		/// </summary>
		private static string GeneratePrintHeadDataItemPrefix(int idx)
		{
			// Integer division pairs channels: 0 and 1 give head 0, 2 and 3 give head 1, and 7
			// gives head 3. C# truncates toward zero, so -1 also gives head 0.
			var phNum = idx / 2;
			return "printingHead" + phNum + "Channel" + idx;
		}

		/// <summary>
		/// Lower-cases the first character of each space-separated word, keeps the rest and rejoins
		/// the words with single spaces.
		/// </summary>
		private static string GenerateCountersParametersDataItemId(string item)
		{
			// "BasicHours" gives "basicHours" and "Basic Hours" gives "basic hours". An empty
			// item, or one with leading, trailing or doubled spaces, yields an empty word whose
			// str[0] throws IndexOutOfRangeException, and a null item throws
			// NullReferenceException. ToLower uses the current culture.
			return string.Join(" ", item.ToString().Split(' ').Select((str) => char.ToLower(str[0]) + str.Substring(1)));
		}
    }
}
