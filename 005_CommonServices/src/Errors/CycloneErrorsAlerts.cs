/*
 * Builds one fixed catalogue of Error objects and exposes each one through a static property.
 * Grouped arrays hold the per-block, per-channel, per-bay, per-pump, per-print-head and
 * per-cartridge variants, and the combined Errors list holds them all. Every numeric code is a sum
 * of separate bit fields: the position of a private enum member, the ErrorStart bit, an optional
 * Alert bit, a module index shifted left by ModuleIdShift, and one constant in the top four bits.
 * The static constructor is the only code that assigns these get-only members. It creates each
 * Error and appends it to Errors in the order its statements run. The runtime runs that
 * constructor once, before the first read of any static member, so callers see a fully built
 * catalogue or none at all.
 */
using System.Collections.Generic;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Services.Errors
{
    /// <summary>
    /// The class is static, so it has no instances and every member is shared by the whole process.
    /// The arrays and the Errors list are handed out as live references, not copies. A caller that
    /// writes into an array slot or calls Add or Remove on Errors changes what every other caller
    /// sees afterwards.
    /// </summary>
    public static class CycloneErrorsAlerts
    {
        /// <summary>
        /// Every code built here adds this constant, so bit 27 (0x08000000) is set in each one. For
        /// example, None is its enum value 1 plus 0x08000000 plus its top constant 0x90000000,
        /// which gives 0x98000001. The parts below bit 27 stay small: enum values stay under
        /// 0x8000, Alert is 0x8000, and module offsets reach at most 0xB0000. The top constants
        /// only use bits 28 to 31. So these additions never carry into or out of bit 27.
        /// </summary>
        private const uint ErrorStart = 0x08000000;
        /// <summary>
        /// This is the only public constant, with value 0x8000 (bit 15). The constructor adds it to
        /// some codes, such as Unscheduled, the Scheduled maintenance entries and the status-record
        /// entries, and leaves it out of all others. Enum values stay far below 0x8000 and module
        /// offsets start at bit 16, so no other part of the sum can set this bit. For example,
        /// Unscheduled is 3 + 0x08000000 + 0x8000 + 0x90000000 = 0x98008003.
        /// </summary>
        public const uint Alert = 0x00008000;
        /// <summary>
        /// The loops shift each block, channel, bay slot, pump or print-head index left by this
        /// amount, so the index sits at bit 16 and above, clear of the enum value and the Alert
        /// bit. Index 1 becomes 0x10000 and index 5 becomes 0x50000. The largest index used is 11,
        /// in the bay loop, which gives 0xB0000 and stays below ErrorStart. An index of 0x800
        /// (2048) or more would reach bit 27 and mix with ErrorStart.
        /// </summary>
        private const int ModuleIdShift = 16;
        private const int BayShift = 1;
        /// <summary>
        /// This is the length of the three block-temperature arrays. The block index i runs from 0
        /// to 1, and it appears both in the code, as i &lt;&lt; ModuleIdShift, and in the message
        /// text, as "Block 0" or "Block 1".
        /// </summary>
        private const int BlockCount = 2;
        /// <summary>
        /// Two things depend on this value. It multiplies ChannelsCount to size every per-bay
        /// cartridge array (6 * 2 = 12 slots), and it is the stride in the slot formula j *
        /// BaysCount + i. Changing it changes both the array lengths and every per-bay code. The
        /// bay loop's labels only know two bays: index 0 is "Upper" and any other index is "Lower".
        /// </summary>
        private const int BaysCount = 2;
        /// <summary>
        /// This sets the length of the per-channel arrays and of PrintingHeadPrintOnOverdueWarning,
        /// and it bounds the inner loop of the bay grid. In the cartridge messages the last index,
        /// ChannelsCount - 1 (5 here), is labelled "S", and the lower indices are labelled M1 to
        /// M5. Raising the count would therefore relabel the old last channel as an M channel.
        /// </summary>
        private const int ChannelsCount = 6;
        /// <summary>
        /// This is the length of every ...Bayless array and every ...ChannelLevelAlert array. Each
        /// index i gets the module offset i &lt;&lt; 16. Its label comes from comparing i with
        /// PrintHeadsCount, so this count and PrintHeadsCount together decide how many M and S
        /// labels appear.
        /// </summary>
        private const int CartridgeBaylessCount = 6;
        /// <summary>
        /// This value has two uses. It is the length of PrintheadDataCorrupted: three entries with
        /// offsets 0, 0x10000 and 0x20000. It is also the threshold at which the bayless labels
        /// switch from "M" to "S": only an index strictly greater than 3 becomes an S label.
        /// </summary>
        private const int PrintHeadsCount = 3;
        /// <summary>
        /// This is the expected number of pump-timeout entries. PumpsTimeOutError is always
        /// allocated with this length. The constructor fills the array only when the local
        /// pumpNames table has exactly this many names.
        /// </summary>
        private const int Pumps4KG = 10;

        /// <summary>
        /// Only Undefined and None have explicit values, so every other member's value is one more
        /// than the member before it. That value becomes the low part of each code. Inserting,
        /// removing or reordering a member shifts the value of every member after it and changes
        /// the codes of all Error objects built from them. Some members supply the code for two
        /// Error objects that differ only in the top constant, for example ChannelMissing, whose
        /// error and warning variants use 0x50000000 and 0x80000000.
        /// </summary>
        private enum ErrorsEnum
        {
            // Use 0 to indicate undefined values.
            Undefined = 0,

            /// <summary>
            /// Counting starts here at 1, so Unknown is 2, Unscheduled 3 and GeneralCycloneError 4.
            /// These are the values used in the worked codes in the static constructor.
            /// </summary>
            None = 1,
            Unknown,
            Unscheduled,

            /// <summary>
            /// The values keep counting up by one: GeneralCycloneError is 4, CycloneStartupError 5,
            /// CycloneFatalError 6, DeviceNotConnected 7 and CommunicationsWithMainboardError 11.
            /// </summary>
            GeneralCycloneError,
            CycloneStartupError,
            CycloneFatalError,
            DeviceNotConnected,
            PrintManagerStateError,
            PrintControllerFileReadError,
            PrintControllerNumTravelsInBufferError,
            CommunicationsWithMainboardError,
            EmbeddedSequenceNotFoundError,
            SequenceCancelledError,
            SequencePreempted,
            PrintNotRestartableError,
            SequenceLoopExitError,

            /// <summary>
            /// SequenceWaitTimeoutExpired has value 17 because of its position here. Its Error
            /// object is built near the end of the constructor, but construction order never
            /// changes a member's value, only its place in the Errors list.
            /// </summary>
            SequenceWaitTimeoutExpired,
            StartIjmDueToTimeoutError,
            IjmStartsDueToTimeoutThresholdExceeded,

            AmbientTemperatureTooHighError,

            /// <summary>
            /// This door group runs from 21 to 23: BuildChamberDoorOpen, LowerDoorOpen,
            /// ServiceStationOpen.
            /// </summary>
            BuildChamberDoorOpen,
            LowerDoorOpen,
            ServiceStationOpen,
            /// <summary>
            /// BlockTemperatureLowNote has value 24 (0x18). The block loop adds a module offset to
            /// it, so this one member yields BlockCount separate codes, 0x98000018 and 0x98010018.
            /// </summary>
            BlockTemperatureLowNote,
            BlockTemperatureHighNote,
            PreheaterTemperatureLowNote,
            PreheaterTemperatureHighNote,
            EnvironmentTemperatureLowWarning,
            EnvironmentTemperatureHighWarning,

            /// <summary>
            /// PrintheadTemperatureLowNote is 30 (0x1E) and PrintheadTemperatureHighNote is 31. The
            /// channel loop adds i &lt;&lt; 16 to each, so every channel gets its own code.
            /// </summary>
            PrintheadTemperatureLowNote,
            PrintheadTemperatureHighNote,
            /// <summary>
            /// MaterialLevelLow is 32 and MaterialLevelEmpty is 33 (0x21). Both are used once per
            /// channel, with different top constants: 0x80000000 for Low and 0x50000000 for Empty.
            /// </summary>
            MaterialLevelLow,
            MaterialLevelEmpty,
            PowerButtonPressed,

            /// <summary>
            /// ScheduledClean has value 35 (0x23), and its code also includes the Alert bit. The
            /// worked code appears where the constructor builds it.
            /// </summary>
            ScheduledClean,
            WiperCalibrationIsNeeded,
            ScheduledReplaceWiper,
            WiperReplacementOverdueError,
            ScheduledCalibratePrinthead,
            CalibratePrintheadOverdueError,
            CalibratePrintheadRecordUpdate,
            ScheduledReplaceRoller,
            RollerReplacementOverdueError,
            ScheduledReplaceResinFilterPumpTube,
            ResinFilterTubeRecordUpdate,
            ScheduledReplaceAirFilters,
            AirFiltersReplacementOverdueError,
            ScheduledReplacePressVacPumpTube,
            PressVacTubeReplacementOverdueError,
            ScheduledCalibratePressVac,
            ScheduledCalibrateUvLamp,
            ScheduledCalibratePrintheadGeometry,

            DatabaseError,
            PrintManagerTimeout,
            PrintheadExceedMaxUseTime,
            PrintheadExceedMaxVolume,
            FirmwareUpgradeError,
            FirmwareUpgradeRestart,
            UnscheduledPrintEndedPrompt,
            StateTransitionTimeout,
            TravelIdMismatchThresholdExceeded,
            RollerKnockThresholdExceeded,
            WriteEmptyRAxisTables,
            WriteEmptyZAxisTables,
            SequenceRetryLimitExceeded,
            HOWChannelStatusAlert,
            ChannelRefillUpdateAlert,
            /// <summary>
            /// MaterialRefillAlarm has value 68 (0x44). Each channel's entry adds 0x60000000, so
            /// channel 0 gets 0x68000044.
            /// </summary>
            MaterialRefillAlarm,

            CartridgeLoadCellAccuracy,

            /// <summary>
            /// BlockTemperatureOutOfRange has value 70 (0x46), and the block loop adds 0x60000000
            /// to it. Block 1 therefore gives 0x46 + 0x08000000 + 0x10000 + 0x60000000 =
            /// 0x68010046.
            /// </summary>
            BlockTemperatureOutOfRange,
            PhTemperatureOutOfRange,
            FillingTimeoutThresholdExceeded,
            ThetaStallThresholdExceeded,
            LicensePackagesFileOpenProblem,
            LicenseErrorLogin,
            LicenseErrorLogInit,
            LicenseNoPackage,
            LicenseProblem,
            MaterialsError,
            MaterialsInitError,
            HaspDisconnectError,
            HaspInvalidError,
            HaspExpiredError,
            EmptySlicesFromStudioError,
            WetWasteAlmostFull,
            HeadsReplaceCompleteWarning,
            ErrorsMismatchBetweenFwAndConfig,
            HeadsReplaceNeededWarning,
            HRWStatusAlert,
            PatternTestDataAlert,
            SliceToTravelInitNotPerformedError,
            /// <summary>
            /// This member and the other ReusableErrorId members sit between the SliceToTravel
            /// members. Deleting any one of them would lower the value of every member after it,
            /// and so change all of their codes.
            /// </summary>
            ReusableErrorId7,
            SliceToTravelInitJobNotPerformedError,
            ReusableErrorId8,
            SliceToTravelMemoryAllocationError,
            ReusableErrorId9,
            SliceToTravelBoundingRadiusInvalidError,
            ReusableErrorId10,
            SliceToTravelTravelPositionsInvalidError,
            ReusableErrorId11,
            SliceToTravelOptimalTravelNozzleFailError,
            ReusableErrorId12,
            SliceToTravelDataOutOfBoundsError,
            ReusableErrorId13,
            SliceToTravelInvalidDataError,
            ReusableErrorId14,
            SliceToTravelDataInDeadZoneError,
            ReusableErrorId15,
            SliceToTravelInvalidParametersError,
            ReusableErrorId16,
            SliceToTravelDefaultError,
            ErrorStatusWithNoError,
            SliceIDMismatchError,
            NewInstallerIsReady,
            BlockStatusAlert,
            DbMigrationFailed,
            SecurityLicenseError,
            MaxRunsErrorRecoveryExceeded,
            WasteLoadCellCalibrationIsNeeded,
            InJobMaintenanceStartSequenceTimeout,
            RejectResumeAfterClear,
            NoUserOperationAlert,
            ThetaEncoderPulseError,
            ThetaEncoderErrorThresholdExceeded,
            AxesInitWithDoorOpen,

            WiperReplacementOverdueWarning,
            CleaningWizardOverdueWarning,
            PatternTestOverdueWarning,
            AirFilterReplacementOverdueWarning,
            RollerWasteReplacementOverdueWarning,
            TermistorsReplacementPrintTimeOverdueWarning,
            UvLampOverdueWarning,
            RestartPrinterOverdueWarning,
            PreventiveMaintenanceOverdueWarning,
            IdleTimeOverdueWarning,
            HowOverdueWarning,

            SliceAndZOrderMismatch,
            PrintControllerInitializeError,

            /// <summary>
            /// ChannelMissing and ChannelLevelEmpty are each used twice per channel. One use adds
            /// 0x50000000 and fills ChannelMissing or ChannelLevelEmpty. The other adds 0x80000000
            /// and fills the matching ...Warning array. The two codes differ only in the top four
            /// bits.
            /// </summary>
            ChannelMissing,
            ChannelLevelEmpty,

            WasteLoadCellIsNotCalibratedError,
            MaterialLoadCellIsNotCalibratedError,
            SliceTimeoutError,
            ReceivedNotEmptySliceAfterAirPixelSliceWithoutStopError,
            ServiceStationWastePumpWorkTimeOverdueWarning,
            ReusableErrorId21,

            PrintingHeadPrintOnOverdueWarning,
            ResinFilterTubeReplacementOverdueError,
            ReusableErrorId22,
            /// <summary>
            /// The Cartridge... members from here to CartridgeAlmostEmpty feed the bay grid. Each
            /// member except CartridgeAlmostEmpty yields two codes per bay slot (a 0x50000000 and a
            /// 0x80000000 variant); CartridgeAlmostEmpty yields only the 0x80000000 one.
            /// </summary>
            CartridgeInvalid,
            CartridgeMaterialUnlicensed,
            CartridgeExpired,
            CartridgeMismatch,
            CartridgeLevelConflict,
            CartridgeLcNotCalibrated,
            CartridgeAlmostEmpty,

            /// <summary>
            /// CartridgeLoadCellDisconnected and its Bayless counterpart are per-slot members.
            /// WasteLoadCellDisconnected is a single member that supplies both
            /// WasteLoadCellDisconnectedError (0x40000000) and WasteLoadCellDisconnectedWarning
            /// (0x80000000).
            /// </summary>
            CartridgeLoadCellDisconnected,
            CartridgeLoadCellDisconnectedBayless,
            WasteLoadCellDisconnected,
            HaspCycloneVersionInvalidError,
            HaspDataFileError,
            MrwStatusAlert,
            UndefinedChannelsInSystem,
            UndefinedChannelsInSystemWarning,
            HaspSerialNotFound,
            HaspSerialMismatch,
            AllExpectedMaterialsCleanser,
            AllExpectedMaterialsCleanserWarning,
            PrintheadDataCorruptedError,
            /// <summary>
            /// The constructor builds the property LoadCellCalibrationIsNeededWarning from this
            /// member. Property names here do not always repeat the member name exactly, so when
            /// searching for where a member is used, search for the ErrorsEnum name.
            /// </summary>
            LoadCellCalibrationIsNeeded,
            IsGeoCalibFileExistError,
            ExternalAirFilterReplacementOverdueWarning,
            HeadOptimizationRequieredWarning,
            HeatersTemperatureOutOfRange,
            ReusableErrorId23,
            ScaleError,
            HowCompleteWarning,
            DongleIsGeneric,
            GenericDonglePrintAttempt,
            FailedUpgradeMainboard,
            FailedUpgradeMaterialBoard,
            FailedUpgradeHeadboard,
            MachineConfigurationMismatch,
            BothLutMappingsAreEmpty,
            /// <summary>
            /// DisabledBay, not a member named after filling timeouts, supplies the code for both
            /// CartridgeDisabledDueToFillingTimeout arrays in the bay grid.
            /// </summary>
            DisabledBay,
            InitialPrinterSetupWizardNeededWarning,
            CartridgeInvalidBayless,
            CartridgeMaterialUnlicensedBayless,
            CartridgeExpiredBayless,
            CartridgeMismatchBayless,
            CartridgeLevelConflictBayless,
            CartridgeLcNotCalibratedBayless,
            /// <summary>
            /// DisabledCartridge supplies the code for both bayless filling-timeout arrays, in the
            /// same way DisabledBay does for the bay grid.
            /// </summary>
            DisabledCartridge,
            CartridgeMissingChannelLevelAlert,
            CartridgeLevelEmptyChannelLevelAlert,
            CartridgeMissingWarningChannelLevelAlert,
            CartridgeLevelEmptyWarningChannelLevelAlert,
            NewUsbInstallerIsReady,
            CartridgeLoadCellAccuracyBayless,
            /// <summary>
            /// PumpTimeOut is one member that becomes up to Pumps4KG codes, one per pump index
            /// shifted by ModuleIdShift.
            /// </summary>
            PumpTimeOut,
            MaterialRefillAlarm4KG,
            UnableRecognizeHW,
            CartridgeAlmostExpired,
            CartridgeAlmostExpiredBayless,
            PreheaterFlushingIsRequiredWarning,
            MTConnectCommitioningIsRequiredAgain,
            MTConnectGatewayUnavailable,
            MTConnectGatewayNotConnectedToCloud,
            MTConnectDisconnectedFromGateway,
            MTConnectUnhealthyGateway,
            /// <summary>
            /// ChannelInTransition is used only for the per-channel ChannelInTransitionWarning
            /// array, with 0x80000000.
            /// </summary>
            ChannelInTransition,
            FrontWasteContainerIsGettingFull,
            SideWasteContainerIsGettingFull,
            PrintheadRightWasteContainerIsAlmostFull,
            PrintheadLeftWasteContainerIsAlmostFull,
            PrintheadSideWasteContainerIsAlmostFull,
            PrintheadBackWasteContainerIsAlmostFull,
        }

        /// <summary>
        /// Each property like this one is get-only, so only the static constructor assigns it. Its
        /// value is the same Error object that the constructor also appended to Errors.
        /// </summary>
        public static Error None { get; }

        public static Error Unknown { get; }

        public static Error Unscheduled { get; }

        /// <summary>
        /// GeneralCycloneError is built with top constant 0x60000000, which sets it apart from
        /// CycloneStartupError (0x10000000) and CycloneFatalError (no top constant).
        /// </summary>
        public static Error GeneralCycloneError { get; }

        public static Error CycloneStartupError { get; }

        public static Error CycloneFatalError { get; }

        public static Error DeviceNotConnected { get; }

        public static Error PrintManagerStateError { get; }

        public static Error PrintControllerFileReadError { get; }

        public static Error PrintControllerNumTravelsInBufferError { get; }

        public static Error CommunicationsWithMainboardError { get; }

        public static Error EmbeddedSequenceNotFoundError { get; }

        public static Error SequenceCancelledError { get; }

        public static Error SequencePreempted { get; }

        public static Error PrintNotRestartableError { get; }

        public static Error SequenceLoopExitError { get; }

        /// <summary>
        /// The three door properties all use top constant 0x90000000. Their codes are 0x98000015,
        /// 0x98000016 and 0x98000017.
        /// </summary>
        public static Error BuildChamberDoorOpen { get; }

        public static Error LowerDoorOpen { get; }

        public static Error ServiceStationOpen { get; }

        public static Error PreheaterTemperatureLowNote { get; }

        public static Error PreheaterTemperatureHighNote { get; }
        public static Error EnvironmentTemperatureLowWarning { get; }

        public static Error EnvironmentTemperatureHighWarning { get; }

        public static Error PowerButtonPressed { get; }

        /// <summary>
        /// ScheduledClean and most of the Scheduled... maintenance properties include the Alert
        /// bit. Their overdue counterparts, such as WiperReplacementOverdueError, do not.
        /// </summary>
        public static Error ScheduledClean { get; }

        public static Error WiperCalibrationIsNeeded { get; }

        public static Error ScheduledReplaceWiper { get; }
        public static Error WiperReplacementOverdueError { get; }

        public static Error ScheduledCalibratePrinthead { get; }

        public static Error CalibratePrintheadOverdueError { get; }

        public static Error CalibratePrintheadRecordUpdate { get; }

        public static Error ScheduledReplaceRoller { get; }

        public static Error RollerReplacementOverdueError { get; }

        public static Error ScheduledReplaceResinFilterPumpTube { get; }

        public static Error ResinFilterTubeRecordUpdate { get; }

        public static Error ScheduledReplaceAirFilters { get; }

        public static Error AirFiltersReplacementOverdueError { get; }

        public static Error ScheduledReplacePressVacPumpTube { get; }
        
        public static Error PressVacTubeReplacementOverdueError { get; }
        
        public static Error ScheduledCalibratePressVac { get; }

        public static Error ScheduledCalibratePrintheadGeometry { get; }

        public static Error DatabaseError { get; }

        public static Error PrintManagerTimeout { get; }

        public static Error ScheduledCalibrateUvLamp { get; }

        public static Error FirmwareUpgradeError { get; }
        public static Error FirmwareUpgradeRestart { get; }

        public static Error UnscheduledPrintEndedPrompt { get; }

        public static Error StateTransitionTimeout { get; }

        /// <summary>
        /// These five properties all use top constant 0x80000000, except
        /// TravelIdMismatchThresholdExceeded and RollerKnockThresholdExceeded, which use
        /// 0x10000000.
        /// </summary>
        public static Error TravelIdMismatchThresholdExceeded { get; }
        public static Error RollerKnockThresholdExceeded { get; }
        public static Error WriteEmptyRAxisTables { get; }
        public static Error WriteEmptyZAxisTables { get; }
        public static Error BothLutMappingsAreEmpty { get; }
        
        public static Error SequenceRetryLimitExceeded { get; }

        public static Error HOWChannelStatusAlert { get; }

        public static Error HRWStatusAlert { get; }

        public static Error PatternTestDataAlert { get; }

        public static Error ChannelRefillUpdateAlert { get; }

        public static Error FillingTimeoutThresholdExceeded { get; }

        public static Error ThetaStallThresholdExceeded { get; }

        public static Error LicensePackagesFileOpenProblem { get; }
        public static Error LicenseErrorLogin { get; }
        public static Error LicenseErrorLogInit { get; }
        public static Error LicenseNoPackage { get; }
        public static Error LicenseProblem { get; }
        public static Error HaspInvalidError { get; }

        public static Error MaterialsError { get; }

        public static Error MaterialsInitError { get; }
        public static Error WetWasteAlmostFull { get; }

        public static Error HaspDisconnectError { get; }
        public static Error HaspExpiredError { get; }

        public static Error EmptySlicesFromStudioError { get; }
        public static Error ReceivedNotEmptySliceAfterAirPixelSliceWithoutStopError { get; }
        public static Error ErrorsMismatchBetweenFwAndConfig { get; }

        public static Error IsGeoCalibFileExistError { get; }
        public static Error HeadsReplaceNeededWarning { get; }
        public static Error SliceToTravelInitNotPerformedError { get; }
        public static Error SliceToTravelInitJobNotPerformedError { get; }
        public static Error SliceToTravelMemoryAllocationError { get; }
        public static Error SliceToTravelBoundingRadiusInvalidError { get; }
        public static Error SliceToTravelTravelPositionsInvalidError { get; }
        public static Error SliceToTravelOptimalTravelNozzleFailError { get; }
        public static Error SliceToTravelDataOutOfBoundsError { get; }
        public static Error SliceToTravelInvalidDataError { get; }
        public static Error SliceToTravelDataInDeadZoneError { get; }
        public static Error SliceToTravelInvalidParametersError { get; }
        public static Error SliceToTravelDefaultError { get; }
        public static Error ErrorStatusWithNoError { get; }
        public static Error SliceIDMismatchError { get; }
        public static Error NewInstallerIsReady { get; }
        public static Error NewUsbInstallerIsReady { get; }
        public static Error BlockStatusAlert { get; }

        public static Error MrwStatusAlert { get; }

        public static Error DbMigrationFailed { get; }

        public static Error SecurityLicenseError { get; }

        public static Error MaxRunsErrorRecoveryExceeded { get; }

        /// <summary>
        /// LoadCellCalibrationIsNeededWarning is built from ErrorsEnum.LoadCellCalibrationIsNeeded,
        /// and WasteLoadCellCalibrationIsNeededWarning from WasteLoadCellCalibrationIsNeeded, both
        /// with 0x80000000.
        /// </summary>
        public static Error LoadCellCalibrationIsNeededWarning { get; }

        public static Error WasteLoadCellCalibrationIsNeededWarning { get; }

        public static Error WasteLoadCellIsNotCalibratedError { get; }
        /// <summary>
        /// WasteLoadCellDisconnectedWarning and WasteLoadCellDisconnectedError share one enum
        /// value. They differ only in top constant: 0x80000000 for the warning and 0x40000000 for
        /// the error.
        /// </summary>
        public static Error WasteLoadCellDisconnectedWarning { get; }
        public static Error WasteLoadCellDisconnectedError { get; }

        public static Error MaterialLoadCellIsNotCalibratedError { get; }

        public static Error InJobMaintenanceStartSequenceTimeout { get; }

        public static Error RejectResumeAfterClear { get; }

        public static Error NoUserOperationAlert { get; }

        public static Error ThetaEncoderPulseError { get; }

        public static Error ThetaEncoderErrorThresholdExceeded { get; }
        public static Error AxesInitWithDoorOpen { get; }

        public static Error SliceTimeoutError { get; }
        public static Error StartIjmDueToTimeoutError { get; }
        public static Error IjmStartsDueToTimeoutThresholdExceeded { get; }
        public static Error HaspCycloneVersionInvalidError { get; }
        public static Error HaspDataFileError { get; }
        public static Error HaspSerialNotFound { get; }

        public static Error HaspSerialMismatch { get; }

        public static Error PreheaterFlushingIsRequiredWarning { get; }
        public static Error MTConnectCommitioningIsRequiredAgain { get; }
        /// <summary>
        /// PrintheadDataCorrupted has PrintHeadsCount entries (three), indexed by print head 0 to
        /// 2, each with module offset index &lt;&lt; 16.
        /// </summary>
        public static Error[] PrintheadDataCorrupted { get; }

        /// <summary>
        /// MT-connect:
        /// </summary>
        public static Error MTConnectGatewayUnavailable { get; }
        public static Error MTConnectDisconnectedFromGateway { get; }
        public static Error MTConnectGatewayNotConnectedToCloud { get; }
        public static Error MTConnectUnhealthyGateway { get; }

        /// <summary>
        /// The three block arrays are indexed by block number 0 to BlockCount - 1. Each slot's code
        /// carries that index in bits 16 and up.
        /// </summary>
        public static Error[] BlockTemperatureLowNote { get; }

        public static Error[] BlockTemperatureHighNote { get; }

        public static Error[] BlockTemperatureOutOfRange { get; }

        /// <summary>
        /// The per-channel arrays up to ChannelInTransitionWarning have ChannelsCount entries,
        /// indexed by channel 0 to 5. The slot index and the module index in the code are the same
        /// number.
        /// </summary>
        public static Error[] PrintheadTemperatureLowNote { get; }

        public static Error[] PrintheadTemperatureHighNote { get; }

        public static Error[] MaterialLevelLow { get; }

        public static Error[] MaterialLevelEmpty { get; }

        public static Error[] PrintheadExceedMaxUseTime { get; }

        public static Error[] PrintheadExceedMaxVolume { get; }
        public static Error[] MaterialRefillAlarm { get; }

        public static Error[] MaterialRefillAlarm4KG { get; }

        public static Error[] PhTemperatureOutOfRange { get; }

        public static Error[] ChannelMissing { get; }

        public static Error[] ChannelLevelEmpty { get; }
        public static Error[] ChannelMissingWarning { get; }

        public static Error[] ChannelLevelEmptyWarning { get; }
        public static Error[] ChannelInTransitionWarning { get; }
        /// <summary>
        /// Each per-bay array has ChannelsCount * BaysCount = 12 entries at slot j * BaysCount + i,
        /// where j is the channel and i is the bay (0 Upper, 1 Lower). The upper bay of channel j
        /// is at 2j and the lower bay at 2j + 1. The module index in the code equals the slot.
        /// </summary>
        public static Error[] CartridgeInvalid { get; }
        public static Error[] CartridgeInvalidWarning { get; }
        public static Error[] CartridgeMaterialUnlicensed { get; }
        public static Error[] CartridgeMaterialUnlicensedWarning { get; }
        public static Error[] CartridgeExpired { get; }
        public static Error[] CartridgeExpiredWarning { get; }
        public static Error[] CartridgeAlmostExpiredWarning { get; }
        public static Error[] CartridgeMismatch { get; }
        public static Error[] CartridgeMismatchWarning { get; }
        public static Error[] CartridgeLevelConflict { get; }
        public static Error[] CartridgeLevelConflictWarning { get; }
        public static Error[] CartridgeLoadCellAccuracy { get; }
        public static Error[] CartridgeLoadCellAccuracyWarning { get; }
        public static Error[] CartridgeLoadCellDisconnected { get; }
        public static Error[] CartridgeLoadCellDisconnectedWarning { get; }
        public static Error[] CartridgeLcNotCalibrated { get; }
        public static Error[] CartridgeLcNotCalibratedWarning { get; }
        /// <summary>
        /// CartridgeAlmostEmptyWarning and CartridgeAlmostExpiredWarning are filled in the bay grid
        /// with no 0x50000000 companion array.
        /// </summary>
        public static Error[] CartridgeAlmostEmptyWarning { get; }
        public static Error[] CartridgeDisabledDueToFillingTimeoutWarning { get; }
        public static Error[] CartridgeDisabledDueToFillingTimeout { get; }
        /// <summary>
        /// Each bayless array has CartridgeBaylessCount entries (six), indexed by cartridge 0 to 5,
        /// with module offset index &lt;&lt; 16.
        /// </summary>
        public static Error[] CartridgeInvalidBayless { get; }
        public static Error[] CartridgeInvalidBaylessWarning { get; }
        public static Error[] CartridgeMaterialUnlicensedBayless { get; }
        public static Error[] CartridgeMaterialUnlicensedBaylessWarning { get; }
        public static Error[] CartridgeExpiredBayless { get; }
        public static Error[] CartridgeExpiredBaylessWarning { get; }
        public static Error[] CartridgeAlmostExpiredBaylessWarning { get; }
        public static Error[] CartridgeMismatchBayless { get; }
        public static Error[] CartridgeMismatchBaylessWarning { get; }
        public static Error[] CartridgeLevelConflictBayless { get; }
        public static Error[] CartridgeLevelConflictBaylessWarning { get; }
        public static Error[] CartridgeLoadCellAccuracyBayless { get; }
        public static Error[] CartridgeLoadCellAccuracyBaylessWarning { get; }
        public static Error[] CartridgeLoadCellDisconnectedBayless { get; }
        public static Error[] CartridgeLoadCellDisconnectedBaylessWarning { get; }
        public static Error[] CartridgeLcNotCalibratedBayless { get; }
        public static Error[] CartridgeLcNotCalibratedBaylessWarning { get; }
        public static Error[] CartridgeDisabledDueToFillingTimeoutBayless { get; }
        public static Error[] CartridgeDisabledDueToFillingTimeoutBaylessWarning { get; }
        /// <summary>
        /// The four ChannelLevelAlert arrays use four separate enum members. Unlike the
        /// Cartridge... pairs, an error array and its warning array here do not share an enum
        /// value.
        /// </summary>
        public static Error[] CartridgeMissingChannelLevelAlert { get; }
        public static Error[] CartridgeLevelEmptyChannelLevelAlert { get; }
        public static Error[] CartridgeMissingWarningChannelLevelAlert { get; }
        public static Error[] CartridgeLevelEmptyWarningChannelLevelAlert { get; }

        /// <summary>
        /// PumpsTimeOutError holds Pumps4KG slots indexed by pump 0 to 9. If the name table in the
        /// constructor has the wrong length, the array still exists but every slot stays null.
        /// </summary>
        public static Error[] PumpsTimeOutError { get; }

        /// <summary>
        /// ResinFilterTubeReplacementOverdueError uses the 12-slot bay layout (index j * BaysCount
        /// + i), not a per-channel one, and its top constant is 0x10000000.
        /// </summary>
        public static Error[] ResinFilterTubeReplacementOverdueError { get; }

        public static Error WiperReplacementOverdueWarning { get; }
        public static Error CleaningWizardOverdueWarning { get; }
        public static Error PatternTestOverdueWarning { get; }
        public static Error AirFilterReplacementOverdueWarning { get; }
        public static Error ExternalAirFilterReplacementOverdueWarning { get; }
        public static Error RollerWasteReplacementOverdueWarning { get; }
        public static Error TermistorsReplacementPrintTimeOverdueWarning { get; }
        public static Error ServiceStationWastePumpWorkTimeOverdueWarning { get;}
        public static Error UvLampOverdueWarning { get; }
        public static Error RestartPrinterOverdueWarning { get; }
        public static Error PreventiveMaintenanceOverdueWarning { get; }
        public static Error IdleTimeOverdueWarning { get; }
        public static Error HowOverdueWarning { get; }
        /// <summary>
        /// PrintingHeadPrintOnOverdueWarning has ChannelsCount entries, indexed by channel, each
        /// with top constant 0x90000000.
        /// </summary>
        public static Error[] PrintingHeadPrintOnOverdueWarning { get; }

        public static Error SliceAndZOrderMismatch { get; }
        public static Error PrintControllerInitializeError { get; }
        public static Error UndefinedChannelsInSystem { get; }
        public static Error UndefinedChannelsInSystemWarning { get; }
        public static Error AllExpectedMaterialsCleanser { get; }
        public static Error AllExpectedMaterialsCleanserWarning { get; }
        public static Error SequenceWaitTimeoutExpired { get; }
        public static Error HeadsReplaceCompleteWarning { get; }
        public static Error HeadOptimizationRequieredWarning { get; }
        public static Error HeatersTemperatureOutOfRange { get; }
        public static Error ScaleError { get; }
        public static Error HowCompleteWarning { get; }
        public static Error DongleIsGeneric { get; }
        public static Error GenericDonglePrintAttempt { get; }
        public static Error FailedUpgradeMainboard { get; }
        public static Error FailedUpgradeMaterialboard { get; }
        public static Error FailedUpgradeHeadboard { get; }
        public static Error MachineConfigurationMismatch { get; }
        public static Error AmbientTemperatureTooHighError { get; }
        public static Error InitialPrinterSetupWizardNeededWarning { get; }
        public static Error UnableRecognizeHW { get; }
        public static Error FrontWasteContainerIsGettingFull { get; }
        public static Error SideWasteContainerIsGettingFull { get; }
        public static Error PrintheadRightWasteContainerIsAlmostFull { get; }
        public static Error PrintheadLeftWasteContainerIsAlmostFull { get; }
        public static Error PrintheadSideWasteContainerIsAlmostFull { get; }
        public static Error PrintheadBackWasteContainerIsAlmostFull { get; }

        /// <summary>
        /// Only the static constructor fills Errors, in statement order. The single entries come
        /// first, then the block, channel, bay, pump and bayless loops, then the remaining single
        /// entries. This order is not enum order: SequenceWaitTimeoutExpired (value 17) is appended
        /// near the end. readonly fixes the reference, but the list still accepts changes from any
        /// caller. If the pump table check fails, Errors holds no pump entries.
        /// </summary>
        public static readonly IList<Error> Errors;

        #region Constructors

        /// <summary>
        /// The runtime runs this constructor once, before the first access to any static member of
        /// the class. Every step follows one pattern: add up the code, create an Error from that
        /// code, a message text and a name string, store it in its property or array slot, and
        /// append it to Errors. If an Error constructor threw here, the runtime would throw
        /// TypeInitializationException on this access and on every later one.
        /// </summary>
        static CycloneErrorsAlerts()
        {
            // The list must exist before anything else runs, because every later step appends to
            // it.
            Errors = new List<Error>();

            // This code is 1 + 0x08000000 + 0x90000000 = 0x98000001.
            None = new Error(
                (uint)ErrorsEnum.None + ErrorStart + 0x90000000u, "SW: No Error", "None");
            Errors.Add(None);

            // This code is 2 + 0x08000000 + 0x80000000 = 0x88000002.
            Unknown = new Error((uint)ErrorsEnum.Unknown + ErrorStart + 0x80000000u, "Unknown error or alert", "Unknown");
            Errors.Add(Unknown);

            // Unlike None and Unknown, this entry includes Alert, so bit 15 is set: 3 + 0x08000000
            // + 0x8000 + 0x90000000 = 0x98008003.
            Unscheduled =
                new Error((uint)ErrorsEnum.Unscheduled + ErrorStart + Alert + 0x90000000u, "Unscheduled sequence", "Unscheduled");
            Errors.Add(Unscheduled);

            // 4 + 0x08000000 + 0x60000000 gives 0x68000004.
            GeneralCycloneError = new Error(
                (uint)ErrorsEnum.GeneralCycloneError + ErrorStart + 0x60000000u, "SW: General Cyclone Error", "GeneralCycloneError");
            Errors.Add(GeneralCycloneError);

            // 5 + 0x08000000 + 0x10000000 gives 0x18000005. Several recoverable-sounding and
            // software entries below use this same 0x10000000 top constant.
            CycloneStartupError = new Error(
                (uint)ErrorsEnum.CycloneStartupError + ErrorStart + 0x10000000u, "SW: Cyclone Startup Error", "CycloneStartupError");
            Errors.Add(CycloneStartupError);

            // This entry adds no top constant, so its top nibble is just the ErrorStart bit: 6 +
            // 0x08000000 = 0x08000006. DeviceNotConnected, built next, follows the same pattern
            // and gives 0x08000007.
            CycloneFatalError = new Error(
                (uint)ErrorsEnum.CycloneFatalError + ErrorStart, "SW: Cyclone Startup Error", "CycloneFatalError");
            Errors.Add(CycloneFatalError);

            DeviceNotConnected = new Error(
                (uint)ErrorsEnum.DeviceNotConnected + ErrorStart, "SW: Device Not Connected", "DeviceNotConnected");
            Errors.Add(DeviceNotConnected);

            PrintManagerStateError = new Error(
                (uint)ErrorsEnum.PrintManagerStateError + ErrorStart + 0x10000000u, "SW: PrintManager in Error State", "PrintManagerStateError");
            Errors.Add(PrintManagerStateError);

            PrintControllerFileReadError = new Error(
                (uint)ErrorsEnum.PrintControllerFileReadError + ErrorStart + 0x10000000u, "SW: Fail Reading Print File", "PrintControllerFileReadError");
            Errors.Add(PrintControllerFileReadError);

            // 10 + 0x08000000 + 0x40000000 gives 0x4800000A.
            PrintControllerNumTravelsInBufferError = new Error(
                (uint)ErrorsEnum.PrintControllerNumTravelsInBufferError + ErrorStart + 0x40000000u, "SW: PrintController travels < zero", "PrintControllerNumTravelsInBufferError");
            Errors.Add(PrintControllerNumTravelsInBufferError);

            CommunicationsWithMainboardError = new Error(
                (uint)ErrorsEnum.CommunicationsWithMainboardError + ErrorStart, "Cannot communicate with mainboard", "CommunicationsWithMainboardError");
            // This is the only place in this class that sets ErrorPopupable. It is set on this one
            // object after the Error is constructed and before the object goes into Errors, so
            // every reader of the list or the property sees the flag already set. Its code, 11 +
            // 0x08000000, is 0x0800000B.
            CommunicationsWithMainboardError.ErrorPopupable = true;
            Errors.Add(CommunicationsWithMainboardError);

            EmbeddedSequenceNotFoundError = new Error(
                (uint)ErrorsEnum.EmbeddedSequenceNotFoundError + ErrorStart + 0x40000000u, "SW: Embedded sequence not found", "EmbeddedSequenceNotFoundError");
            Errors.Add(EmbeddedSequenceNotFoundError);

            // 13 + 0x08000000 + 0x90000000 gives 0x9800000D. SequencePreempted, next, uses
            // 0x80000000 instead and gives 0x8800000E.
            SequenceCancelledError = new Error(
                (uint)ErrorsEnum.SequenceCancelledError + ErrorStart + 0x90000000u, "SW: Sequence cancelled by user", "SequenceCancelledError");
            Errors.Add(SequenceCancelledError);

            SequencePreempted = new Error(
                (uint)ErrorsEnum.SequencePreempted + ErrorStart + 0x80000000u, "Sequence cancelled by being preempted", "SequencePreempted");
            Errors.Add(SequencePreempted);

            PrintNotRestartableError = new Error(
                (uint)ErrorsEnum.PrintNotRestartableError + ErrorStart + 0x10000000u, "SW: General recoverable error - no printing allowed", "PrintNotRestartableError");
            Errors.Add(PrintNotRestartableError);

            SequenceLoopExitError = new Error(
                (uint)ErrorsEnum.SequenceLoopExitError + ErrorStart + 0x80000000u, "SW: Sequence cancelled by early exit from a loop", "SequenceLoopExitError");
            Errors.Add(SequenceLoopExitError);

            // The three door entries use enum values 21 to 23 with 0x90000000, which gives
            // 0x98000015, 0x98000016 and 0x98000017.
            BuildChamberDoorOpen = new Error(
                (uint)ErrorsEnum.BuildChamberDoorOpen + ErrorStart + 0x90000000u, "Front door open", "BuildChamberDoorOpen");
            Errors.Add(BuildChamberDoorOpen);

            LowerDoorOpen = new Error(
                (uint)ErrorsEnum.LowerDoorOpen + ErrorStart + 0x90000000u, "Materials door open", "LowerDoorOpen");
            Errors.Add(LowerDoorOpen);

            ServiceStationOpen = new Error(
                (uint)ErrorsEnum.ServiceStationOpen + ErrorStart + 0x90000000u, "Service station door open", "ServiceStationOpen");
            Errors.Add(ServiceStationOpen);

            // The preheater notes (values 26 and 27) use 0x90000000. The environment temperature
            // entries that follow (28 and 29) use 0x80000000, so their codes are 0x8800001C and
            // 0x8800001D.
            PreheaterTemperatureLowNote = new Error(
                (uint)ErrorsEnum.PreheaterTemperatureLowNote + ErrorStart + 0x90000000u, "Preheater temperature is low", "PreheaterTemperatureLowNote");
            Errors.Add(PreheaterTemperatureLowNote);

            PreheaterTemperatureHighNote = new Error(
                (uint)ErrorsEnum.PreheaterTemperatureHighNote + ErrorStart + 0x90000000u, "Preheater temperature is high", "PreheaterTemperatureHighNote");
            Errors.Add(PreheaterTemperatureHighNote);

            EnvironmentTemperatureLowWarning = new Error(
                (uint)ErrorsEnum.EnvironmentTemperatureLowWarning + ErrorStart + 0x80000000u, "Environment temperature is low", "EnvironmentTemperatureLowWarning");
            Errors.Add(EnvironmentTemperatureLowWarning);

            EnvironmentTemperatureHighWarning = new Error(
                (uint)ErrorsEnum.EnvironmentTemperatureHighWarning + ErrorStart + 0x80000000u, "Environment temperature is high", "EnvironmentTemperatureHighWarning");
            Errors.Add(EnvironmentTemperatureHighWarning);

            PowerButtonPressed = new Error(
                (uint)ErrorsEnum.PowerButtonPressed + ErrorStart + 0x90000000u, "Power button pressed", "PowerButtonPressed");
            Errors.Add(PowerButtonPressed);

            // ScheduledClean combines Alert with 0x80000000: 35 + 0x08000000 + 0x8000 + 0x80000000
            // = 0x88008023.
            ScheduledClean = new Error(
                (uint)ErrorsEnum.ScheduledClean + ErrorStart + Alert + 0x80000000u, "Clean maintenance required", "ScheduledClean");
            Errors.Add(ScheduledClean);

            WiperCalibrationIsNeeded = new Error(
                (uint)ErrorsEnum.WiperCalibrationIsNeeded + ErrorStart + 0x80000000u, "Wiper calibration required", "WiperCalibrationIsNeeded");
            Errors.Add(WiperCalibrationIsNeeded);

            ScheduledReplaceWiper = new Error(
                (uint)ErrorsEnum.ScheduledReplaceWiper + ErrorStart + Alert + 0x80000000u, "Replace wiper maintenance required", "ScheduledReplaceWiper");
            Errors.Add(ScheduledReplaceWiper);

            // From here the Scheduled... maintenance entries mostly pair Alert with 0x90000000.
            // ScheduledClean, ScheduledReplaceWiper and ScheduledReplaceRoller use 0x80000000
            // instead.
            ScheduledCalibratePrinthead = new Error(
                (uint)ErrorsEnum.ScheduledCalibratePrinthead + ErrorStart + Alert + 0x90000000u,
                "Replace printhead maintenance required", "ScheduledCalibratePrinthead");
            Errors.Add(ScheduledCalibratePrinthead);

            ScheduledReplaceRoller = new Error(
                (uint)ErrorsEnum.ScheduledReplaceRoller + ErrorStart + Alert + 0x80000000u, "Replace roller maintenance required", "ScheduledReplaceRoller");
            Errors.Add(ScheduledReplaceRoller);

            ScheduledReplaceResinFilterPumpTube = new Error(
                (uint)ErrorsEnum.ScheduledReplaceResinFilterPumpTube + ErrorStart + Alert + 0x90000000u,
                "Replace resin filter/tube assembly maintenance required", "ScheduledReplaceResinFilterPumpTube");
            Errors.Add(ScheduledReplaceResinFilterPumpTube);

            ScheduledReplaceAirFilters = new Error(
                (uint)ErrorsEnum.ScheduledReplaceAirFilters + ErrorStart + Alert + 0x90000000u, "Replace air filters maintenance required", "ScheduledReplaceAirFilters");
            Errors.Add(ScheduledReplaceAirFilters);

            ScheduledReplacePressVacPumpTube = new Error(
                (uint)ErrorsEnum.ScheduledReplacePressVacPumpTube + ErrorStart + Alert + 0x90000000u, "Replace Press/Vac tube maintenance required", "ScheduledReplacePressVacPumpTube");
            Errors.Add(ScheduledReplacePressVacPumpTube);

            ScheduledCalibratePressVac = new Error(
                (uint)ErrorsEnum.ScheduledCalibratePressVac + ErrorStart + Alert + 0x90000000u, "Press/Vac recalibration maintenance required", "ScheduledCalibratePressVac");
            Errors.Add(ScheduledCalibratePressVac);

            ScheduledCalibrateUvLamp = new Error(
                (uint)ErrorsEnum.ScheduledCalibrateUvLamp + ErrorStart + Alert + 0x90000000u, "UV Lamp recalibration maintenance required", "ScheduledCalibrateUvLamp");
            Errors.Add(ScheduledCalibrateUvLamp);

            ScheduledCalibratePrintheadGeometry = new Error(
                (uint)ErrorsEnum.ScheduledCalibratePrintheadGeometry + ErrorStart + Alert + 0x90000000u,
                "Printhead geometry recalibration maintenance required", "ScheduledCalibratePrintheadGeometry");
            Errors.Add(ScheduledCalibratePrintheadGeometry);

            DatabaseError = new Error(
                (uint)ErrorsEnum.DatabaseError + ErrorStart + 0x10000000u, "SW: Database Parameter Error", "DatabaseError");
            Errors.Add(DatabaseError);

            PrintManagerTimeout = new Error(
                (uint)ErrorsEnum.PrintManagerTimeout + ErrorStart + 0x10000000u, "SW: A PrintManager wait timed out", "PrintManagerTimeout");
            Errors.Add(PrintManagerTimeout);

            // The overdue entries use 0x10000000 and no Alert bit. WiperReplacementOverdueError,
            // for example, is 38 + 0x08000000 + 0x10000000 = 0x18000026.
            WiperReplacementOverdueError = new Error(
                (uint)ErrorsEnum.WiperReplacementOverdueError + ErrorStart + 0x10000000u, "Wiper replacement overdue. Cannot print", "WiperReplacementOverdueError");
            Errors.Add(WiperReplacementOverdueError);

            CalibratePrintheadOverdueError = new Error(
                (uint)ErrorsEnum.CalibratePrintheadOverdueError + ErrorStart + 0x10000000u, "Printhead calibration overdue. Cannot print", "CalibratePrintheadOverdueError");
            Errors.Add(CalibratePrintheadOverdueError);

            // The record-update entries, CalibratePrintheadRecordUpdate and
            // ResinFilterTubeRecordUpdate, use 0x90000000 without Alert.
            CalibratePrintheadRecordUpdate = new Error(
                (uint)ErrorsEnum.CalibratePrintheadRecordUpdate + ErrorStart + 0x90000000u, "Printhead calibration record updated", "CalibratePrintheadRecordUpdate");
            Errors.Add(CalibratePrintheadRecordUpdate);
            
            RollerReplacementOverdueError = new Error(
                (uint)ErrorsEnum.RollerReplacementOverdueError + ErrorStart + 0x10000000u, "Roller replacement overdue. Cannot print", "RollerReplacementOverdueError");
            Errors.Add(RollerReplacementOverdueError);

            ResinFilterTubeRecordUpdate = new Error(
                (uint)ErrorsEnum.ResinFilterTubeRecordUpdate + ErrorStart + 0x90000000u, "Resin record updated", "ResinFilterTubeRecordUpdate");
            Errors.Add(ResinFilterTubeRecordUpdate);
            
            AirFiltersReplacementOverdueError = new Error(
                (uint)ErrorsEnum.AirFiltersReplacementOverdueError + ErrorStart + 0x10000000u, "Air filters replacement overdue. Cannot print", "AirFiltersReplacementOverdueError");
            Errors.Add(AirFiltersReplacementOverdueError);

            PressVacTubeReplacementOverdueError = new Error(
                (uint)ErrorsEnum.PressVacTubeReplacementOverdueError + ErrorStart + 0x10000000u, "PressVac tube replacement overdue. Cannot print", "PressVacTubeReplacementOverdueError");
            Errors.Add(PressVacTubeReplacementOverdueError);

            FirmwareUpgradeError = new Error(
                (uint)ErrorsEnum.FirmwareUpgradeError + ErrorStart + 0x10000000u, "Firmware upgrade failed", "FirmwareUpgradeError");
            Errors.Add(FirmwareUpgradeError);

            // FirmwareUpgradeRestart uses 0x40000000 and FirmwareUpgradeError uses 0x10000000, so
            // the two firmware entries differ in their top nibble as well as their enum value.
            FirmwareUpgradeRestart = new Error(
                (uint)ErrorsEnum.FirmwareUpgradeRestart + ErrorStart + 0x40000000u, "Firmware upgrade must be restarted", "FirmwareUpgradeRestart");
            Errors.Add(FirmwareUpgradeRestart);

            UnscheduledPrintEndedPrompt = new Error(
                (uint)ErrorsEnum.UnscheduledPrintEndedPrompt + ErrorStart + Alert + 0x90000000u, "Print Ended", "UnscheduledPrintEndedPrompt");
            Errors.Add(UnscheduledPrintEndedPrompt);

            StateTransitionTimeout = new Error(
                (uint)ErrorsEnum.StateTransitionTimeout + ErrorStart + 0x10000000u,
                "Timeout transitioning to new state or no permission", "StateTransitionTimeout");
            Errors.Add(StateTransitionTimeout);

            TravelIdMismatchThresholdExceeded = new Error(
                (uint)ErrorsEnum.TravelIdMismatchThresholdExceeded + ErrorStart + 0x10000000u, "Maximum number of travel ID mismatches exceeded", "TravelIdMismatchThresholdExceeded");
            Errors.Add(TravelIdMismatchThresholdExceeded);

            RollerKnockThresholdExceeded = new Error(
                (uint)ErrorsEnum.RollerKnockThresholdExceeded + ErrorStart + 0x10000000u, "Maximum number of roller knocks exceeded", "RollerKnockThresholdExceeded");
            Errors.Add(RollerKnockThresholdExceeded);
            
            // 63 + 0x08000000 + 0x80000000 gives 0x8800003F. WriteEmptyZAxisTables, next, gives
            // 0x88000040.
            WriteEmptyRAxisTables = new Error(
                (uint) ErrorsEnum.WriteEmptyRAxisTables + ErrorStart + 0x80000000u,
                "An attempt was made to write empty R-axis compensation tables to the mainboard",
                "WriteEmptyRAxisTables");
            Errors.Add(WriteEmptyRAxisTables);

            WriteEmptyZAxisTables = new Error(
                (uint) ErrorsEnum.WriteEmptyZAxisTables + ErrorStart + 0x80000000u,
                "An attempt was made to write empty Z-axis compensation tables to the mainboard",
                "WriteEmptyZAxisTables");
            Errors.Add(WriteEmptyZAxisTables);

            BothLutMappingsAreEmpty = new Error(
                (uint) ErrorsEnum.BothLutMappingsAreEmpty + ErrorStart + 0x80000000u,
                "MB and DB Position Compensation Tables are empty",
                "BothLutMappingsAreEmpty");
            Errors.Add(BothLutMappingsAreEmpty);
            
            // This entry has no top constant: 65 + 0x08000000 = 0x08000041.
            SequenceRetryLimitExceeded = new Error(
                (uint)ErrorsEnum.SequenceRetryLimitExceeded + ErrorStart, "A sequence was re-entered more times than the Retries limit", "SequenceRetryLimitExceeded");
            Errors.Add(SequenceRetryLimitExceeded);

            // This entry and ChannelRefillUpdateAlert carry Alert with 0x90000000.
            // HOWChannelStatusAlert is 66 + 0x08000000 + 0x8000 + 0x90000000 = 0x98008042.
            HOWChannelStatusAlert = new Error(
                (uint)ErrorsEnum.HOWChannelStatusAlert + ErrorStart + Alert + 0x90000000u, "Signifies a HOW calibration record", "HOWChannelStatusAlert");
            Errors.Add(HOWChannelStatusAlert);

            ChannelRefillUpdateAlert = new Error(
                (uint)ErrorsEnum.ChannelRefillUpdateAlert + ErrorStart + Alert + 0x90000000u, "A printhead channel has been refilled", "ChannelRefillUpdateAlert");
            Errors.Add(ChannelRefillUpdateAlert);

            FillingTimeoutThresholdExceeded = new Error(
                (uint)ErrorsEnum.FillingTimeoutThresholdExceeded + ErrorStart + 0x10000000u, "Maximum number of filling timeouts exceeded", "FillingTimeoutThresholdExceeded");
            Errors.Add(FillingTimeoutThresholdExceeded);

            ThetaStallThresholdExceeded = new Error(
                (uint)ErrorsEnum.ThetaStallThresholdExceeded + ErrorStart + 0x10000000u, "Maximum number of theta stalls exceeded", "ThetaStallThresholdExceeded");
            Errors.Add(ThetaStallThresholdExceeded);

            LicensePackagesFileOpenProblem = new Error(
                (uint)ErrorsEnum.LicensePackagesFileOpenProblem + ErrorStart + 0x10000000u, "Cannot find or open packages file", "LicensePackagesFileOpenProblem");
            Errors.Add(LicensePackagesFileOpenProblem);

            LicenseErrorLogin = new Error(
                (uint)ErrorsEnum.LicenseErrorLogin + ErrorStart + 0x10000000u, "Cannot decrypt packages file. Dongle is missing.", "LicenseErrorLogin");
            Errors.Add(LicenseErrorLogin);

            LicenseErrorLogInit = new Error(
                (uint)ErrorsEnum.LicenseErrorLogInit + ErrorStart + 0x10000000u, "Log file not initialized.", "LicenseErrorLogInit");
            Errors.Add(LicenseErrorLogInit);

            LicenseNoPackage = new Error(
                (uint)ErrorsEnum.LicenseNoPackage + ErrorStart + 0x10000000u, "License information is missing from dongle, or is incompatible with your current package file.", "LicenseNoPackage");
            Errors.Add(LicenseNoPackage);

            LicenseProblem = new Error(
                (uint)ErrorsEnum.LicenseProblem + ErrorStart + 0x10000000u, "License problem.", "LicenseProblem");
            Errors.Add(LicenseProblem);

            MaterialsError = new Error(
                (uint)ErrorsEnum.MaterialsError + ErrorStart + 0x10000000u, "Materials Error.", "MaterialsError");
            Errors.Add(MaterialsError);

            MaterialsInitError = new Error(
                (uint)ErrorsEnum.MaterialsInitError + ErrorStart + 0x10000000u, "Failed to initialize Materials module.", "MaterialsInitError");
            Errors.Add(MaterialsInitError);

            // The Hasp entries built here use 0x40000000, and the license entries above use
            // 0x10000000.
            HaspDisconnectError = new Error(
                (uint)ErrorsEnum.HaspDisconnectError + ErrorStart + 0x40000000u, "Hasp is disconnected.", "HaspDisconnectError");
            Errors.Add(HaspDisconnectError);

            HaspInvalidError = new Error(
                (uint)ErrorsEnum.HaspInvalidError + ErrorStart + 0x40000000u, "Hasp is invalid.", "HaspInvalidError");
            Errors.Add(HaspInvalidError);

            HaspExpiredError = new Error(
                (uint)ErrorsEnum.HaspExpiredError + ErrorStart + 0x40000000u, "Hasp is expired.", "HaspExpiredError");
            Errors.Add(HaspExpiredError);

            EmptySlicesFromStudioError = new Error(
                (uint)ErrorsEnum.EmptySlicesFromStudioError + ErrorStart + 0x10000000u, "Print job contains an empty slice.", "EmptySlicesFromStudioError");
            Errors.Add(EmptySlicesFromStudioError);

            ReceivedNotEmptySliceAfterAirPixelSliceWithoutStopError = new Error(
                (uint)ErrorsEnum.ReceivedNotEmptySliceAfterAirPixelSliceWithoutStopError + ErrorStart + 0x10000000u, "Received not empty slice after Air Pixels slice without Stop.", "ReceivedNotEmptySliceAfterAirPixelSliceWithoutStopError");
            Errors.Add(ReceivedNotEmptySliceAfterAirPixelSliceWithoutStopError);

            WetWasteAlmostFull =
                new Error((uint)ErrorsEnum.WetWasteAlmostFull + ErrorStart + 0x80000000u, "Waste cartridge is almost full", "WetWasteAlmostFull");
            Errors.Add(WetWasteAlmostFull);

            ErrorsMismatchBetweenFwAndConfig = new Error(
                (uint)ErrorsEnum.ErrorsMismatchBetweenFwAndConfig + ErrorStart + 0x80000000u,
                "Errors Mismatch Between Fw and Config", "ErrorsMismatchBetweenFwAndConfig");
            Errors.Add(ErrorsMismatchBetweenFwAndConfig);
            // IsGeoCalibFileExistError uses 0x80000000 and HeadsReplaceNeededWarning uses
            // 0x90000000. These two are appended directly after ErrorsMismatchBetweenFwAndConfig.
            IsGeoCalibFileExistError = new Error(
                (uint)ErrorsEnum.IsGeoCalibFileExistError + ErrorStart + 0x80000000u,
                "New geometrical calibration parameters, please run geometrical calibration wizard", "IsGeoCalibFileExistError");
            Errors.Add(IsGeoCalibFileExistError);
            HeadsReplaceNeededWarning = new Error(
                        (uint)ErrorsEnum.HeadsReplaceNeededWarning + ErrorStart + 0x90000000u,
                        "Heads replacement is needed", "HeadsReplaceNeededWarning");
            Errors.Add(HeadsReplaceNeededWarning);

            HRWStatusAlert = new Error(
                (uint)ErrorsEnum.HRWStatusAlert + ErrorStart + Alert + 0x90000000u, "Signifies a HeadsReplacement record", "HRWStatusAlert");
            Errors.Add(HRWStatusAlert);

            PatternTestDataAlert = new Error(
                (uint)ErrorsEnum.PatternTestDataAlert + ErrorStart + Alert + 0x90000000u, "Signifies a PatternTestData record", "PatternTestDataAlert");
            Errors.Add(PatternTestDataAlert);

            // All the SliceToTravel entries use 0x10000000. Their enum values alternate with the
            // ReusableErrorId members, so consecutive entries here are two apart in value.
            SliceToTravelInitNotPerformedError = new Error(
                (uint)ErrorsEnum.SliceToTravelInitNotPerformedError + ErrorStart + 0x10000000u, "S2T init - error", "SliceToTravelInitNotPerformedError");
            Errors.Add(SliceToTravelInitNotPerformedError);

            SliceToTravelInitJobNotPerformedError = new Error(
                (uint)ErrorsEnum.SliceToTravelInitJobNotPerformedError + ErrorStart + 0x10000000u, "S2T init job - error", "SliceToTravelInitJobNotPerformedError");
            Errors.Add(SliceToTravelInitJobNotPerformedError);

            SliceToTravelMemoryAllocationError = new Error(
                (uint)ErrorsEnum.SliceToTravelMemoryAllocationError + ErrorStart + 0x10000000u, "S2T memory allocation - error", "SliceToTravelMemoryAllocationError");
            Errors.Add(SliceToTravelMemoryAllocationError);

            SliceToTravelBoundingRadiusInvalidError = new Error(
                (uint)ErrorsEnum.SliceToTravelBoundingRadiusInvalidError + ErrorStart + 0x10000000u, "S2T bounding radius invalid - error", "SliceToTravelBoundingRadiusInvalidError");
            Errors.Add(SliceToTravelBoundingRadiusInvalidError);

            SliceToTravelTravelPositionsInvalidError = new Error(
                (uint)ErrorsEnum.SliceToTravelTravelPositionsInvalidError + ErrorStart + 0x10000000u, "S2T travel positions - error", "SliceToTravelTravelPositionsInvalidError");
            Errors.Add(SliceToTravelTravelPositionsInvalidError);

            SliceToTravelOptimalTravelNozzleFailError = new Error(
                (uint)ErrorsEnum.SliceToTravelOptimalTravelNozzleFailError + ErrorStart + 0x10000000u, "S2T optimal nozzle fail - error", "SliceToTravelOptimalTravelNozzleFailError");
            Errors.Add(SliceToTravelOptimalTravelNozzleFailError);

            SliceToTravelDataOutOfBoundsError = new Error(
                (uint)ErrorsEnum.SliceToTravelDataOutOfBoundsError + ErrorStart + 0x10000000u, "S2T data out of bounds - error", "SliceToTravelDataOutOfBoundsError");
            Errors.Add(SliceToTravelDataOutOfBoundsError);

            SliceToTravelInvalidDataError = new Error(
                (uint)ErrorsEnum.SliceToTravelInvalidDataError + ErrorStart + 0x10000000u, "S2T invalid data - error", "SliceToTravelInvalidDataError");
            Errors.Add(SliceToTravelInvalidDataError);

            SliceToTravelDataInDeadZoneError = new Error(
                (uint)ErrorsEnum.SliceToTravelDataInDeadZoneError + ErrorStart + 0x10000000u, "S2T data in dead zone - error", "SliceToTravelDataInDeadZoneError");
            Errors.Add(SliceToTravelDataInDeadZoneError);

            SliceToTravelInvalidParametersError = new Error(
                (uint)ErrorsEnum.SliceToTravelInvalidParametersError + ErrorStart + 0x10000000u, "S2T invalid parameters - error", "SliceToTravelInvalidParametersError");
            Errors.Add(SliceToTravelInvalidParametersError);

            SliceToTravelDefaultError = new Error(
                (uint)ErrorsEnum.SliceToTravelDefaultError + ErrorStart + 0x10000000u, "S2T default error", "SliceToTravelDefaultError");
            Errors.Add(SliceToTravelDefaultError);

            ErrorStatusWithNoError = new Error(
                (uint)ErrorsEnum.ErrorStatusWithNoError + ErrorStart + 0x10000000u, "Received Error status with no error to process", "ErrorStatusWithNoError");
            Errors.Add(ErrorStatusWithNoError);

            SliceIDMismatchError = new Error(
                (uint)ErrorsEnum.SliceIDMismatchError + ErrorStart + 0x40000000u, "Mismatch slice id Error", "SliceIDMismatchError");
            Errors.Add(SliceIDMismatchError);

            // This entry and NewUsbInstallerIsReady are the only two that add 0xA0000000, so their
            // codes start with 0xA8.
            NewInstallerIsReady = new Error(
                (uint)ErrorsEnum.NewInstallerIsReady + ErrorStart + 0xA0000000u, "New version is ready", "NewInstallerIsReady");
            Errors.Add(NewInstallerIsReady);

            NewUsbInstallerIsReady = new Error(
                (uint)ErrorsEnum.NewUsbInstallerIsReady + ErrorStart + 0xA0000000u, "New USB version is ready", "NewUsbInstallerIsReady");
            Errors.Add(NewUsbInstallerIsReady);

            // BlockStatusAlert and MrwStatusAlert carry Alert with 0x90000000, as the other
            // status-record entries do.
            BlockStatusAlert = new Error(
                (uint)ErrorsEnum.BlockStatusAlert + ErrorStart + Alert + 0x90000000u, "Signifies a BlockStatus record", "BlockStatusAlert");
            Errors.Add(BlockStatusAlert);

            MrwStatusAlert = new Error(
                (uint)ErrorsEnum.MrwStatusAlert + ErrorStart + Alert + 0x90000000u, "Signifies a MRW record", "MrwStatusAlert");
            Errors.Add(MrwStatusAlert);

            DbMigrationFailed = new Error(
                (uint)ErrorsEnum.DbMigrationFailed + ErrorStart + 0x10000000u, "Database migration failed", "DbMigrationFailed");
            Errors.Add(DbMigrationFailed);

            SecurityLicenseError = new Error(
                (uint)ErrorsEnum.SecurityLicenseError + ErrorStart + 0x10000000u, "Security License Error", "SecurityLicenseError");
            Errors.Add(SecurityLicenseError);

            MaxRunsErrorRecoveryExceeded = new Error(
                (uint)ErrorsEnum.MaxRunsErrorRecoveryExceeded + ErrorStart, "Maximum runs of an ErrorRecovery exceeded", "MaxRunsErrorRecoveryExceeded");
            Errors.Add(MaxRunsErrorRecoveryExceeded);

            // The property name ends in Warning, but the enum member it uses,
            // LoadCellCalibrationIsNeeded, does not.
            LoadCellCalibrationIsNeededWarning = new Error(
                (uint)ErrorsEnum.LoadCellCalibrationIsNeeded + ErrorStart + 0x80000000u,
                "Load Cell Calibration is needed", "LoadCellCalibrationIsNeededWarning");
            Errors.Add(LoadCellCalibrationIsNeededWarning);

            WasteLoadCellCalibrationIsNeededWarning = new Error(
                (uint)ErrorsEnum.WasteLoadCellCalibrationIsNeeded + ErrorStart + 0x80000000u,
                "Waste Load Cell Calibration is needed", "WasteLoadCellCalibrationIsNeededWarning");
            Errors.Add(WasteLoadCellCalibrationIsNeededWarning);

            // The two not-calibrated errors use 0x40000000. The waste one has no warning twin,
            // even though the enum value exists.
            WasteLoadCellIsNotCalibratedError = new Error(
                (uint)ErrorsEnum.WasteLoadCellIsNotCalibratedError + ErrorStart + 0x40000000u,
                "Waste Load Cell Calibration is needed (Error)", "WasteLoadCellIsNotCalibratedError");
            Errors.Add(WasteLoadCellIsNotCalibratedError);

            MaterialLoadCellIsNotCalibratedError = new Error(
                (uint)ErrorsEnum.MaterialLoadCellIsNotCalibratedError + ErrorStart + 0x40000000u,
                "Material Load Cell Calibration is needed (Error)", "MaterialLoadCellIsNotCalibratedError");
            Errors.Add(MaterialLoadCellIsNotCalibratedError);
            
            // The Error (0x40000000) and Warning (0x80000000) objects both use
            // ErrorsEnum.WasteLoadCellDisconnected. They differ in the top nibble, the message and
            // the name string, but not in the low bits.
            WasteLoadCellDisconnectedError = new Error(
                (uint) ErrorsEnum.WasteLoadCellDisconnected + ErrorStart + 0x40000000u,
                "Waste load cell is disconnected (Error)",
                "WasteLoadCellDisconnectedError");
            Errors.Add(WasteLoadCellDisconnectedError);

            WasteLoadCellDisconnectedWarning = new Error(
                (uint) ErrorsEnum.WasteLoadCellDisconnected + ErrorStart + 0x80000000u,
                "Waste load cell is disconnected (Warning)",
                "WasteLoadCellDisconnectedWarning");
            Errors.Add(WasteLoadCellDisconnectedWarning);

            InJobMaintenanceStartSequenceTimeout = new Error(
                (uint)ErrorsEnum.InJobMaintenanceStartSequenceTimeout + ErrorStart + 0x10000000u, "Timeout starting in job maintenance sequence", "InJobMaintenanceStartSequenceTimeout");
            Errors.Add(InJobMaintenanceStartSequenceTimeout);

            RejectResumeAfterClear = new Error(
                (uint)ErrorsEnum.RejectResumeAfterClear + ErrorStart + 0x10000000u, "Cannot resume print job after clearing", "RejectResumeAfterClear");
            Errors.Add(RejectResumeAfterClear);

            // This is the only entry that adds 0x70000000, and it also carries Alert, so bits 28
            // to 30 and bit 15 are all set.
            NoUserOperationAlert = new Error(
                (uint)ErrorsEnum.NoUserOperationAlert + ErrorStart + Alert + 0x70000000u, "User operation required", "NoUserOperationAlert");
            Errors.Add(NoUserOperationAlert);

            // The 0x60000000 top constant is shared with GeneralCycloneError, the out-of-range
            // entries, the refill alarms and the pump timeouts.
            ThetaEncoderPulseError = new Error(
                (uint)ErrorsEnum.ThetaEncoderPulseError + ErrorStart + 0x60000000u, "Print: Theta encoder alarm", "ThetaEncoderPulseError");
            Errors.Add(ThetaEncoderPulseError);

            ThetaEncoderErrorThresholdExceeded = new Error(
                (uint)ErrorsEnum.ThetaEncoderErrorThresholdExceeded + ErrorStart + 0x10000000u, "Maximum number of theta encoder errors exceeded", "ThetaEncoderErrorThresholdExceeded");
            Errors.Add(ThetaEncoderErrorThresholdExceeded);
            
            AxesInitWithDoorOpen = new Error(
                (uint)ErrorsEnum.AxesInitWithDoorOpen + ErrorStart + 0x40000000u, "Axes init with door open", "AxesInitWithDoorOpen");
            Errors.Add(AxesInitWithDoorOpen);

            // SliceTimeoutError uses 0x50000000, the same constant as the per-slot error variants
            // in the loops below.
            SliceTimeoutError = new Error(
                (uint)ErrorsEnum.SliceTimeoutError + ErrorStart + 0x50000000u, "Slice timeout", "SliceTimeoutError");
            Errors.Add(SliceTimeoutError);

            DongleIsGeneric = new Error(
                (uint)ErrorsEnum.DongleIsGeneric + ErrorStart + 0x80000000u, "Dongle has no license applied", "DongleIsGeneric");
            Errors.Add(DongleIsGeneric);

            GenericDonglePrintAttempt = new Error(
                (uint)ErrorsEnum.GenericDonglePrintAttempt + ErrorStart + 0x80000000u, "Can't print jobs with no license applied", "GenericDonglePrintAttempt");
            Errors.Add(GenericDonglePrintAttempt);

            // MachineConfigurationMismatch adds no top constant, like CycloneFatalError, so its
            // code is its enum value plus 0x08000000.
            MachineConfigurationMismatch = new Error(
                (uint)ErrorsEnum.MachineConfigurationMismatch + ErrorStart, "Machine configuration mismatch fatal error.", "MachineConfigurationMismatch");
            Errors.Add(MachineConfigurationMismatch);

            StartIjmDueToTimeoutError = new Error(
                (uint)ErrorsEnum.StartIjmDueToTimeoutError + ErrorStart + 0x40000000u, "In-job maintenance started", "StartIjmDueToTimeoutError");
            Errors.Add(StartIjmDueToTimeoutError);

            IjmStartsDueToTimeoutThresholdExceeded = new Error(
                (uint)ErrorsEnum.IjmStartsDueToTimeoutThresholdExceeded + ErrorStart + 0x10000000u, "Maximum starts of in-job maintenance due to a timeout exceeded", "IjmStartsDueToTimeoutThresholdExceeded");
            Errors.Add(IjmStartsDueToTimeoutThresholdExceeded);

            // The preheater flushing entry and the MTConnect entries all use 0x80000000. They
            // differ only in their enum values.
            PreheaterFlushingIsRequiredWarning = new Error(
                (uint)ErrorsEnum.PreheaterFlushingIsRequiredWarning + ErrorStart + 0x80000000u,
                "Preheater flushing is required", "PreheaterFlushingIsRequiredWarning");
            Errors.Add(PreheaterFlushingIsRequiredWarning);
            MTConnectCommitioningIsRequiredAgain = new Error(
                (uint)ErrorsEnum.MTConnectCommitioningIsRequiredAgain + ErrorStart + 0x80000000u,
                "MT Connect Commitioning is required again", "MTConnectCommitioningIsRequiredAgain");
            Errors.Add(MTConnectCommitioningIsRequiredAgain);
            MTConnectGatewayUnavailable = new Error(
                (uint)ErrorsEnum.MTConnectGatewayUnavailable + ErrorStart + 0x80000000u,
                "Gateway Unavailable", "MTConnectGatewayUnavailable");
            Errors.Add(MTConnectGatewayUnavailable);

            MTConnectDisconnectedFromGateway = new Error(
                (uint)ErrorsEnum.MTConnectDisconnectedFromGateway + ErrorStart + 0x80000000u,
                "Disconnected from Gateway", "MTConnectDisconnectedFromGateway");
            Errors.Add(MTConnectDisconnectedFromGateway);
            MTConnectGatewayNotConnectedToCloud = new Error(
                (uint)ErrorsEnum.MTConnectGatewayNotConnectedToCloud + ErrorStart + 0x80000000u,
                "Gateway Not Connected to Cloud", "MTConnectGatewayNotConnectedToCloud");
            Errors.Add(MTConnectGatewayNotConnectedToCloud);
            MTConnectUnhealthyGateway = new Error(
                (uint)ErrorsEnum.MTConnectUnhealthyGateway + ErrorStart + 0x80000000u,
                "Unhealthy Gateway ", "MTConnectUnhealthyGateway");
            Errors.Add(MTConnectUnhealthyGateway);

            // The block arrays are allocated before the loop because the loop writes into them by
            // index.
            BlockTemperatureLowNote = new Error[BlockCount];
            BlockTemperatureHighNote = new Error[BlockCount];
            BlockTemperatureOutOfRange = new Error[BlockCount];
            for (int i = 0; i < BlockCount; i++)
            {
                // The block index goes into bits 16 and up: block 0 adds 0 and block 1 adds
                // 0x10000.
                uint channelStart = (uint)(i << ModuleIdShift);
                // For block 1 this is 24 + 0x08000000 + 0x10000 + 0x90000000 = 0x98010018.
                // BlockTemperatureHighNote, the next line, follows the same pattern with value 25.
                BlockTemperatureLowNote[i] = new Error((uint)ErrorsEnum.BlockTemperatureLowNote + ErrorStart + channelStart + 0x90000000u, $"Block {i} temperature is low", "BlockTemperatureLowNote");
                Errors.Add(BlockTemperatureLowNote[i]);
                BlockTemperatureHighNote[i] = new Error((uint)ErrorsEnum.BlockTemperatureHighNote + ErrorStart + channelStart + 0x90000000u, $"Block {i} temperature is high", "BlockTemperatureHighNote");
                Errors.Add(BlockTemperatureHighNote[i]);
                // This entry uses 0x60000000 where the notes use 0x90000000. For block 1 the code
                // is 0x68010046.
                BlockTemperatureOutOfRange[i] = new Error((uint)ErrorsEnum.BlockTemperatureOutOfRange + ErrorStart + channelStart + 0x60000000u, $"Block {i} Temperature Out-Of-Range", "BlockTemperatureOutOfRange");
                Errors.Add(BlockTemperatureOutOfRange[i]);
            }

            // All fourteen per-channel arrays are created here with ChannelsCount slots before the
            // loop fills them.
            PrintheadTemperatureLowNote = new Error[ChannelsCount];
            PrintheadTemperatureHighNote = new Error[ChannelsCount];
            MaterialLevelLow = new Error[ChannelsCount];
            MaterialLevelEmpty = new Error[ChannelsCount];
            PrintheadExceedMaxUseTime = new Error[ChannelsCount];
            PrintheadExceedMaxVolume = new Error[ChannelsCount];
            MaterialRefillAlarm = new Error[ChannelsCount];
            MaterialRefillAlarm4KG = new Error[ChannelsCount];
            PhTemperatureOutOfRange = new Error[ChannelsCount];
            ChannelMissing = new Error[ChannelsCount];
            ChannelLevelEmpty = new Error[ChannelsCount];
            ChannelMissingWarning = new Error[ChannelsCount];
            ChannelLevelEmptyWarning = new Error[ChannelsCount];
            ChannelInTransitionWarning = new Error[ChannelsCount];
            for (int i = 0; i < ChannelsCount; i++)
            {
                // The channel index goes into bits 16 and up: channel 5 adds 0x50000.
                uint channelStart = (uint)(i << ModuleIdShift);
                // The last channel (i = 5) gets "S", and channels 0 to 4 get "M1" to "M5". Only
                // the ChannelMissing, ChannelLevelEmpty and ChannelInTransition messages use this
                // label. The other messages in this loop print the raw index i.
                string channelName = i == ChannelsCount - 1 ? "S" : $"M{i + 1}";
                // The assignment inside Add stores the new Error in the array slot and passes the
                // same object to the list. For channel 5 the code is 30 + 0x08000000 + 0x50000 +
                // 0x90000000 = 0x9805001E.
                Errors.Add(PrintheadTemperatureLowNote[i] = new Error(
                    (uint)ErrorsEnum.PrintheadTemperatureLowNote + ErrorStart + channelStart + 0x90000000u,
                    $"Printhead channel {i} temperature is low", "PrintheadTemperatureLowNote"));
                Errors.Add(PrintheadTemperatureHighNote[i] = new Error(
                    (uint)ErrorsEnum.PrintheadTemperatureHighNote + ErrorStart + channelStart + 0x90000000u,
                    $"Printhead channel {i} temperature is high", "PrintheadTemperatureHighNote"));
                Errors.Add(MaterialLevelLow[i] = new Error(
                    (uint)ErrorsEnum.MaterialLevelLow + ErrorStart + channelStart + 0x80000000u,
                    $"Channel {i} block material is low", "MaterialLevelLow"));
                // For channel 2 the code is 33 + 0x08000000 + 0x20000 + 0x50000000 = 0x58020021.
                Errors.Add(MaterialLevelEmpty[i] = new Error(
                    (uint)ErrorsEnum.MaterialLevelEmpty + ErrorStart + channelStart + 0x50000000u,
                    $"Channel {i} block material is empty", "MaterialLevelEmpty"));
                Errors.Add(PrintheadExceedMaxUseTime[i] = new Error(
                    (uint)ErrorsEnum.PrintheadExceedMaxUseTime + ErrorStart + channelStart + 0x90000000u,
                    $"Printhead Channel {i} exceeded its max print time threshold",
                    "PrintheadExceedMaxUseTime"));
                Errors.Add(PrintheadExceedMaxVolume[i] = new Error(
                    (uint)ErrorsEnum.PrintheadExceedMaxVolume + ErrorStart + channelStart + 0x90000000u,
                    $"Printhead Channel {i} has exceeded its volume threshold", "PrintheadExceedMaxVolume"));
                // The refill alarm, its 4KG variant and the temperature out-of-range entry all use
                // 0x60000000. For channel 0 the refill alarm code is 0x68000044.
                Errors.Add(MaterialRefillAlarm[i] = new Error(
                    (uint)ErrorsEnum.MaterialRefillAlarm + ErrorStart + channelStart + 0x60000000u,
                    $"PH channel {i} not filling", "MaterialRefillAlarm"));
                Errors.Add(MaterialRefillAlarm4KG[i] = new Error(
                    (uint)ErrorsEnum.MaterialRefillAlarm4KG + ErrorStart + channelStart + 0x60000000u,
                    $"PH channel {i} not filling 4KG", "MaterialRefillAlarm4KG"));
                Errors.Add(PhTemperatureOutOfRange[i] = new Error(
                    (uint)ErrorsEnum.PhTemperatureOutOfRange + ErrorStart + channelStart + 0x60000000u,
                    $"PH channel {i} Temperature Out-Of-Range", "PhTemperatureOutOfRange"));
                // The error variant uses 0x50000000. For channel 5 the message reads "Cartridge
                // channel S missing (Error)".
                Errors.Add(ChannelMissing[i] =
                    new Error((uint)ErrorsEnum.ChannelMissing + ErrorStart + channelStart + 0x50000000u,
                        $"Cartridge channel {channelName} missing (Error)",
                        "ChannelMissing"));
                Errors.Add(ChannelLevelEmpty[i] =
                    new Error((uint)ErrorsEnum.ChannelLevelEmpty + ErrorStart + channelStart + 0x50000000u,
                        $"Cartridge at channel {channelName} is empty (Error)",
                        "ChannelLevelEmpty"));
                // This reuses ChannelMissing with 0x80000000, so the warning differs from the
                // error at the same channel only in the top nibble.
                Errors.Add(ChannelMissingWarning[i] =
                    new Error((uint)ErrorsEnum.ChannelMissing + ErrorStart + channelStart + 0x80000000u,
                        $"Cartridge channel {channelName} missing (Warning)",
                        "ChannelMissingWarning"));
                Errors.Add(ChannelLevelEmptyWarning[i] =
                    new Error((uint)ErrorsEnum.ChannelLevelEmpty + ErrorStart + channelStart + 0x80000000u,
                        $"Cartridge at channel {channelName} is empty (Warning)",
                        "ChannelLevelEmptyWarning"));
                // Channel 0's message reads "Channel M1 is in transition".
                Errors.Add(ChannelInTransitionWarning[i] =
                    new Error((uint)ErrorsEnum.ChannelInTransition + ErrorStart + channelStart + 0x80000000u,
                        $"Channel {channelName} is in transition",
                        "ChannelInTransitionWarning"));
            }
            // Each per-bay array gets ChannelsCount * BaysCount = 12 slots. PumpsTimeOutError is
            // also allocated in this block, with Pumps4KG slots, before the pump table is checked.
            CartridgeInvalid = new Error[ChannelsCount*BaysCount];
            CartridgeInvalidWarning = new Error[ChannelsCount*BaysCount];
            CartridgeMaterialUnlicensed = new Error[ChannelsCount*BaysCount];
            CartridgeMaterialUnlicensedWarning = new Error[ChannelsCount*BaysCount];
            CartridgeExpired = new Error[ChannelsCount*BaysCount];
            CartridgeExpiredWarning = new Error[ChannelsCount*BaysCount];
            CartridgeAlmostExpiredWarning = new Error[ChannelsCount*BaysCount];
            CartridgeMismatch = new Error[ChannelsCount*BaysCount];
            CartridgeMismatchWarning = new Error[ChannelsCount*BaysCount];
            CartridgeLevelConflict = new Error[ChannelsCount*BaysCount];
            CartridgeLevelConflictWarning = new Error[ChannelsCount*BaysCount];
            CartridgeLoadCellAccuracy = new Error[ChannelsCount*BaysCount];
            CartridgeLoadCellAccuracyWarning = new Error[ChannelsCount*BaysCount];
            CartridgeLoadCellDisconnected = new Error[ChannelsCount*BaysCount];
            CartridgeLoadCellDisconnectedWarning = new Error[ChannelsCount*BaysCount];
            CartridgeLcNotCalibrated = new Error[ChannelsCount*BaysCount];
            CartridgeLcNotCalibratedWarning = new Error[ChannelsCount*BaysCount];
            CartridgeAlmostEmptyWarning = new Error[ChannelsCount*BaysCount];
            CartridgeDisabledDueToFillingTimeoutWarning = new Error[ChannelsCount*BaysCount];
            CartridgeDisabledDueToFillingTimeout = new Error[ChannelsCount*BaysCount];
            PumpsTimeOutError = new Error[Pumps4KG];
            ResinFilterTubeReplacementOverdueError = new Error[ChannelsCount*BaysCount];
            // The outer loop walks bays and the inner loop walks channels. Errors therefore gets
            // every upper-bay entry (i = 0) before any lower-bay entry, even though the array
            // slots interleave the two bays.
            for (int i = 0; i < BaysCount; i++)
            {
                for (int j = 0; j < ChannelsCount; j++)
                {
                    // The cast is applied before the shift, and the slot number becomes the module
                    // index. For channel j = 2 in bay i = 1, the slot is 2 * 2 + 1 = 5, so the
                    // offset is 0x50000.
                    uint channelStart = (uint) (j * BaysCount + i) << ModuleIdShift;
                    // For j = 2 and i = 1 the label is "M3 Lower". For j = 5 and i = 0 it is "S
                    // Upper".
                    string channelName = (j == ChannelsCount - 1 ? "S" : $"M{j + 1}") + " " +
                                         (i == 0 ? "Upper" : "Lower");
                    // The index uses the same formula as the shift above, so an array slot and the
                    // module index in its code always agree.
                    int index = j * BaysCount + i;
                    // The error variant uses 0x50000000 and the warning on the next line uses
                    // 0x80000000. For enum value v at slot 5 the two codes are v + 0x58050000 and
                    // v + 0x88050000.
                    Errors.Add(CartridgeInvalid[index] = new Error((uint) ErrorsEnum.CartridgeInvalid + ErrorStart + channelStart + 0x50000000u,
                        "Cartridge bay " + channelName + " not authenticated", "CartridgeInvalid"));
                    Errors.Add(CartridgeInvalidWarning[index] = new Error((uint) ErrorsEnum.CartridgeInvalid + ErrorStart + channelStart + 0x80000000u,
                        "Cartridge bay " + channelName + " not authenticated (Warning)", "CartridgeInvalidWarning"));
                    Errors.Add(CartridgeMaterialUnlicensed[index] = new Error((uint) ErrorsEnum.CartridgeMaterialUnlicensed + ErrorStart + channelStart + 0x50000000u,
                        "Material in bay " + channelName + " is unlicensed", "CartridgeMaterialUnlicensed"));
                    Errors.Add(CartridgeMaterialUnlicensedWarning[index] = new Error(
                        (uint) ErrorsEnum.CartridgeMaterialUnlicensed + ErrorStart + channelStart + 0x80000000u,
                        "Material in bay " + channelName + " is unlicensed (Warning)", "CartridgeMaterialUnlicensedWarning"));
                    Errors.Add(CartridgeExpired[index] = new Error((uint) ErrorsEnum.CartridgeExpired + ErrorStart + channelStart + 0x50000000u,
                        "Cartridge expired at bay " + channelName, "CartridgeExpired"));
                    Errors.Add(CartridgeExpiredWarning[index] = new Error((uint) ErrorsEnum.CartridgeExpired + ErrorStart + channelStart + 0x80000000u,
                        "Cartridge expired at bay " + channelName + " (Warning)", "CartridgeExpiredWarning"));
                    // This entry only has a warning form, built from CartridgeAlmostExpired with
                    // 0x80000000.
                    Errors.Add(CartridgeAlmostExpiredWarning[index] = new Error((uint) ErrorsEnum.CartridgeAlmostExpired + ErrorStart + channelStart + 0x80000000u,
                        "Almost Expired in bay " + channelName + " (Warning)", "CartridgeAlmostExpiredWarning"));
                    Errors.Add(CartridgeMismatch[index] = new Error((uint) ErrorsEnum.CartridgeMismatch + ErrorStart + channelStart + 0x50000000u,
                        "Cartridge mismatch at bay " + channelName, "CartridgeMismatch"));
                    Errors.Add(CartridgeMismatchWarning[index] = new Error((uint) ErrorsEnum.CartridgeMismatch + ErrorStart + channelStart + 0x80000000u,
                        "Cartridge mismatch at bay " + channelName + " (Warning)", "CartridgeMismatchWarning"));
                    Errors.Add(CartridgeLevelConflict[index] = new Error((uint) ErrorsEnum.CartridgeLevelConflict + ErrorStart + channelStart + 0x50000000u,
                        "Cartridge weight level conflict at bay " + channelName, "CartridgeLevelConflict"));
                    Errors.Add(CartridgeLevelConflictWarning[index] = new Error((uint) ErrorsEnum.CartridgeLevelConflict + ErrorStart + channelStart +
                                                                                0x80000000u, "Cartridge weight level conflict at bay " + channelName + " (Warning)",
                        "CartridgeLevelConflictWarning"));
                    Errors.Add(CartridgeLoadCellAccuracy[index] = new Error((uint) ErrorsEnum.CartridgeLoadCellAccuracy + ErrorStart + channelStart + 0x50000000u,
                        "Cartridge load cell accuracy problem at bay " + channelName, "CartridgeLoadCellAccuracy"));
                    Errors.Add(CartridgeLoadCellAccuracyWarning[index] = new Error(
                        (uint) ErrorsEnum.CartridgeLoadCellAccuracy + ErrorStart + channelStart + 0x80000000u,
                        "Cartridge load cell accuracy problem at bay " + channelName + " (Warning)", "CartridgeLoadCellAccuracyWarning"));
                    Errors.Add(CartridgeLoadCellDisconnected[index] = new Error((uint) ErrorsEnum.CartridgeLoadCellDisconnected + ErrorStart + channelStart + 0x50000000u,
                        "Loadcell at bay " + channelName + " is disconnected", "CartridgeLoadCellDisconnected"));
                    Errors.Add(CartridgeLoadCellDisconnectedWarning[index] = new Error((uint) ErrorsEnum.CartridgeLoadCellDisconnected + ErrorStart + channelStart +
                                                                                        0x80000000u, "Loadcell at bay " + channelName + " is disconnected (Warning)",
                        "CartridgeLoadCellDisconnectedWarning"));
                    Errors.Add(CartridgeLcNotCalibrated[index] = new Error((uint) ErrorsEnum.CartridgeLcNotCalibrated + ErrorStart + channelStart + 0x50000000u,
                        "Loadcell at bay " + channelName + " is not calibrated", "CartridgeLcNotCalibrated"));
                    Errors.Add(CartridgeLcNotCalibratedWarning[index] = new Error((uint) ErrorsEnum.CartridgeLcNotCalibrated + ErrorStart + channelStart +
                                                                                  0x80000000u, "Loadcell at bay " + channelName + " is not calibrated (Warning)",
                        "CartridgeLcNotCalibratedWarning"));
                    // CartridgeAlmostEmptyWarning is also built only in warning form, from
                    // CartridgeAlmostEmpty.
                    Errors.Add(CartridgeAlmostEmptyWarning[index] = new Error((uint) ErrorsEnum.CartridgeAlmostEmpty + ErrorStart + channelStart +
                                                                              0x80000000u, "Almost Empty in bay " + channelName + " (Warning)",
                        "CartridgeAlmostEmptyWarning"));
                    // This message uses the raw loop variables rather than the label, so bay 1,
                    // channel 2 reads "Resin filter bay 1 Ch 2 replacement overdue. Cannot print".
                    // The code uses 0x10000000.
                    Errors.Add(ResinFilterTubeReplacementOverdueError[index] = new Error((uint)ErrorsEnum.ResinFilterTubeReplacementOverdueError + ErrorStart + channelStart + 0x10000000u, $"Resin filter bay {i} Ch {j} replacement overdue. Cannot print", "ResinFilterTubeReplacementOverdueError"));
                    // Both filling-timeout arrays take their code from ErrorsEnum.DisabledBay: the
                    // warning adds 0x80000000 and the error, next, adds 0x50000000.
                    Errors.Add(CartridgeDisabledDueToFillingTimeoutWarning[index] = new Error((uint) ErrorsEnum.DisabledBay + ErrorStart + channelStart +
                                                                                          0x80000000u, "Cartridge disabled at bay " + channelName + " due to filling timeout (Warning)",
                        "CartridgeDisabledDueToFillingTimeoutWarning"));
                    Errors.Add(CartridgeDisabledDueToFillingTimeout[index] = new Error((uint) ErrorsEnum.DisabledBay + ErrorStart + channelStart + 0x50000000u,
                        "Cartridge disabled at bay " + channelName + " due to filling timeout",
                        "CartridgeDisabledDueToFillingTimeout"));
                }
            }
            // The names are matched to pumps by position: pump index i gets pumpNames[i] in its
            // message.
            string[] pumpNames = { "0A", "0B", "1A", "1B", "2A", "2B", "3B", "3C", "4C", "5C" };
            // This length check runs at run time, and the constructor continues whichever way it
            // goes.
            if (pumpNames.Length != Pumps4KG)
            {
                // On a mismatch the constructor only logs. PumpsTimeOutError keeps its Pumps4KG
                // null slots, Errors gains no pump entries, and the bayless and later entries are
                // still built.
                Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Error, $"pumpNames.Length = {pumpNames.Length}," +
                                          $" but pumps4KG = {Pumps4KG}");
            }
            else
            {
                for (int i = 0; i < Pumps4KG; i++)
                {
                    // Pump indices 0 to 9 give module offsets 0 to 0x90000.
                    uint channelStart = (uint)(i << ModuleIdShift);
                    // Each pump entry adds 0x60000000, and its message is the name plus " pump
                    // timeout", for example "2A pump timeout" at index 4.
                    Errors.Add(PumpsTimeOutError[i] = new Error((uint)ErrorsEnum.PumpTimeOut + ErrorStart + channelStart + 0x60000000u,
                        $"{pumpNames[i]} pump timeout",
                        "PumpsTimeOutError"));
                }
            }

            // All 23 bayless and channel-level arrays get CartridgeBaylessCount slots before the
            // loop fills them.
            CartridgeInvalidBayless = new Error[CartridgeBaylessCount];
            CartridgeInvalidBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeMaterialUnlicensedBayless = new Error[CartridgeBaylessCount];
            CartridgeMaterialUnlicensedBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeExpiredBayless = new Error[CartridgeBaylessCount];
            CartridgeExpiredBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeAlmostExpiredBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeMismatchBayless = new Error[CartridgeBaylessCount];
            CartridgeMismatchBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeLevelConflictBayless = new Error[CartridgeBaylessCount];
            CartridgeLevelConflictBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeLoadCellAccuracyBayless = new Error[CartridgeBaylessCount];
            CartridgeLoadCellAccuracyBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeLoadCellDisconnectedBayless = new Error[CartridgeBaylessCount];
            CartridgeLoadCellDisconnectedBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeLcNotCalibratedBayless = new Error[CartridgeBaylessCount];
            CartridgeLcNotCalibratedBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeDisabledDueToFillingTimeoutBayless = new Error[CartridgeBaylessCount];
            CartridgeDisabledDueToFillingTimeoutBaylessWarning = new Error[CartridgeBaylessCount];
            CartridgeMissingChannelLevelAlert = new Error[CartridgeBaylessCount];
            CartridgeLevelEmptyChannelLevelAlert = new Error[CartridgeBaylessCount];
            CartridgeMissingWarningChannelLevelAlert = new Error[CartridgeBaylessCount];
            CartridgeLevelEmptyWarningChannelLevelAlert = new Error[CartridgeBaylessCount];
            for (int i = 0; i < CartridgeBaylessCount; i++)
            {
                // Each cartridge index i goes into bits 16 and up, so the same enum value yields
                // six codes.
                uint channelStart = (uint)(i << ModuleIdShift);
                // With PrintHeadsCount = 3, indices 0 to 3 become M1 to M4. Index 4 becomes S1 and
                // index 5 becomes S2, because only an index strictly greater than 3 takes the S
                // branch.
                string channelName = i > PrintHeadsCount ? $"S{i - PrintHeadsCount}" : $"M{i + 1}";
                // The bayless error and warning forms share one enum value per condition, with
                // 0x50000000 and 0x80000000, as in the bay grid.
                Errors.Add(CartridgeInvalidBayless[i] = new Error((uint)ErrorsEnum.CartridgeInvalidBayless + ErrorStart + channelStart + 0x50000000u,
                    "Cartridge " + channelName + " not authenticated", "CartridgeInvalidBayless"));
                Errors.Add(CartridgeInvalidBaylessWarning[i] = new Error((uint)ErrorsEnum.CartridgeInvalidBayless + ErrorStart + channelStart + 0x80000000u,
                    "Cartridge " + channelName + " not authenticated (Warning)", "CartridgeInvalidBaylessWarning"));
                Errors.Add(CartridgeMaterialUnlicensedBayless[i] = new Error((uint)ErrorsEnum.CartridgeMaterialUnlicensedBayless + ErrorStart + channelStart + 0x50000000u,
                    "Material in " + channelName + " is unlicensed", "CartridgeMaterialUnlicensedBayless"));
                Errors.Add(CartridgeMaterialUnlicensedBaylessWarning[i] = new Error(
                    (uint)ErrorsEnum.CartridgeMaterialUnlicensedBayless + ErrorStart + channelStart + 0x80000000u,
                    "Material in " + channelName + " is unlicensed (Warning)", "CartridgeMaterialUnlicensedBaylessWarning"));
                Errors.Add(CartridgeExpiredBayless[i] = new Error((uint)ErrorsEnum.CartridgeExpiredBayless + ErrorStart + channelStart + 0x50000000u,
                    "Cartridge expired at " + channelName, "CartridgeExpiredBayless"));
                Errors.Add(CartridgeExpiredBaylessWarning[i] = new Error((uint)ErrorsEnum.CartridgeExpiredBayless + ErrorStart + channelStart + 0x80000000u,
                    "Cartridge expired at " + channelName + " (Warning)", "CartridgeExpiredBaylessWarning"));
                // Like the bay grid, the almost-expired condition has only a warning form here.
                Errors.Add(CartridgeAlmostExpiredBaylessWarning[i] = new Error((uint)ErrorsEnum.CartridgeAlmostExpiredBayless + ErrorStart + channelStart + 0x80000000u,
                    "Cartridge almost expired at " + channelName + " (Warning)", "CartridgeAlmostExpiredBaylessWarning"));
                Errors.Add(CartridgeMismatchBayless[i] = new Error((uint)ErrorsEnum.CartridgeMismatchBayless + ErrorStart + channelStart + 0x50000000u,
                    "Cartridge mismatch at " + channelName, "CartridgeMismatchBayless"));
                Errors.Add(CartridgeMismatchBaylessWarning[i] = new Error((uint)ErrorsEnum.CartridgeMismatchBayless + ErrorStart + channelStart + 0x80000000u,
                    "Cartridge mismatch at " + channelName + " (Warning)", "CartridgeMismatchBaylessWarning"));
                Errors.Add(CartridgeLevelConflictBayless[i] = new Error((uint)ErrorsEnum.CartridgeLevelConflictBayless + ErrorStart + channelStart + 0x50000000u,
                    "Cartridge weight level conflict at " + channelName, "CartridgeLevelConflictBayless"));
                Errors.Add(CartridgeLevelConflictBaylessWarning[i] = new Error(
                    (uint)ErrorsEnum.CartridgeLevelConflictBayless + ErrorStart + channelStart + 0x80000000u,
                    "Cartridge weight level conflict at " + channelName + " (Warning)", "CartridgeLevelConflictBaylessWarning"));
                Errors.Add(CartridgeLoadCellAccuracyBayless[i] = new Error((uint)ErrorsEnum.CartridgeLoadCellAccuracyBayless + ErrorStart + channelStart + 0x50000000u,
                    "Cartridge load cell accuracy problem at " + channelName, "CartridgeLoadCellAccuracyBayless"));
                Errors.Add(CartridgeLoadCellAccuracyBaylessWarning[i] = new Error(
                    (uint)ErrorsEnum.CartridgeLoadCellAccuracyBayless + ErrorStart + channelStart + 0x80000000u,
                    "Cartridge load cell accuracy problem at " + channelName + " (Warning)", "CartridgeLoadCellAccuracyBaylessWarning"));
                Errors.Add(CartridgeLoadCellDisconnectedBayless[i] = new Error((uint)ErrorsEnum.CartridgeLoadCellDisconnectedBayless + ErrorStart + channelStart + 0x50000000u,
                    "Loadcell at " + channelName + " is disconnected", "CartridgeLoadCellDisconnectedBayless"));
                Errors.Add(CartridgeLoadCellDisconnectedBaylessWarning[i] = new Error((uint)ErrorsEnum.CartridgeLoadCellDisconnectedBayless + ErrorStart + channelStart +
                                                                                      0x80000000u, "Loadcell at " + channelName + " is disconnected (Warning)",
                    "CartridgeLoadCellDisconnectedBaylessWarning"));
                Errors.Add(CartridgeLcNotCalibratedBayless[i] = new Error((uint)ErrorsEnum.CartridgeLcNotCalibratedBayless + ErrorStart + channelStart + 0x50000000u,
                    "Loadcell at " + channelName + " is not calibrated", "CartridgeLcNotCalibratedBayless"));
                Errors.Add(CartridgeLcNotCalibratedBaylessWarning[i] = new Error((uint)ErrorsEnum.CartridgeLcNotCalibratedBayless + ErrorStart + channelStart +
                                                                                0x80000000u, "Loadcell at " + channelName + " is not calibrated (Warning)",
                    "CartridgeLcNotCalibratedBaylessWarning"));
                // Both bayless filling-timeout arrays take their code from
                // ErrorsEnum.DisabledCartridge, with 0x80000000 for the warning and 0x50000000 for
                // the error.
                Errors.Add(CartridgeDisabledDueToFillingTimeoutBaylessWarning[i] = new Error((uint)ErrorsEnum.DisabledCartridge + ErrorStart + channelStart +
                                                                                          0x80000000u, "Cartridge disabled at " + channelName + " due to filling timeout (Warning)",
                    "CartridgeDisabledDueToFillingTimeoutBaylessWarning"));
                Errors.Add(CartridgeDisabledDueToFillingTimeoutBayless[i] = new Error((uint)ErrorsEnum.DisabledCartridge + ErrorStart + channelStart + 0x50000000u,
                    "Cartridge disabled at " + channelName + " due to filling timeout", "CartridgeDisabledDueToFillingTimeoutBayless"));
                // Here the error and warning forms use separate enum members, so their low bits
                // differ as well as their top nibble. The error uses 0x50000000.
                Errors.Add(CartridgeMissingChannelLevelAlert[i] =
                    new Error((uint)ErrorsEnum.CartridgeMissingChannelLevelAlert + ErrorStart + channelStart + 0x50000000u,
                        "Cartridge " + channelName + " missing (Error)",
                        "CartridgeMissingChannelLevelAlert"));
                Errors.Add(CartridgeLevelEmptyChannelLevelAlert[i] =
                    new Error((uint)ErrorsEnum.CartridgeLevelEmptyChannelLevelAlert + ErrorStart + channelStart + 0x50000000u,
                        "Cartridge " + channelName + " is empty (Error)",
                        "CartridgeLevelEmptyChannelLevelAlert"));
                // The warning forms use their own ...Warning... enum members with 0x80000000.
                Errors.Add(CartridgeMissingWarningChannelLevelAlert[i] =
                    new Error((uint)ErrorsEnum.CartridgeMissingWarningChannelLevelAlert + ErrorStart + channelStart + 0x80000000u,
                        "Cartridge " + channelName + " missing (Warning)",
                        "CartridgeMissingWarningChannelLevelAlert"));
                Errors.Add(CartridgeLevelEmptyWarningChannelLevelAlert[i] =
                    new Error((uint)ErrorsEnum.CartridgeLevelEmptyWarningChannelLevelAlert + ErrorStart + channelStart + 0x80000000u,
                        "Cartridge " + channelName + " is empty (Warning)",
                        "CartridgeLevelEmptyWarningChannelLevelAlert"));
            }
            // Most of the maintenance overdue warnings from here to HowOverdueWarning use
            // 0x80000000.
            WiperReplacementOverdueWarning = new Error(
                (uint)ErrorsEnum.WiperReplacementOverdueWarning + ErrorStart + 0x80000000u, "Wiper replacement overdue warning.", "WiperReplacementOverdueWarning");
            Errors.Add(WiperReplacementOverdueWarning);
            CleaningWizardOverdueWarning = new Error(
                (uint)ErrorsEnum.CleaningWizardOverdueWarning + ErrorStart + 0x80000000u, "Cleaning wizard overdue warning.", "CleaningWizardOverdueWarning");
            Errors.Add(CleaningWizardOverdueWarning);
            PatternTestOverdueWarning = new Error(
                (uint)ErrorsEnum.PatternTestOverdueWarning + ErrorStart + 0x80000000u, "Pattern test wizard overdue warning.", "PatternTestOverdueWarning");
            Errors.Add(PatternTestOverdueWarning);
            AirFilterReplacementOverdueWarning = new Error(
                (uint)ErrorsEnum.AirFilterReplacementOverdueWarning + ErrorStart + 0x80000000u,
                "Pre-filter replacement overdue warning.", "AirFilterReplacementOverdueWarning");
            Errors.Add(AirFilterReplacementOverdueWarning);

            ExternalAirFilterReplacementOverdueWarning = new Error(
                (uint)ErrorsEnum.ExternalAirFilterReplacementOverdueWarning + ErrorStart + 0x80000000u,
                "Combined filter replacement overdue warning.", "ExternalAirFilterReplacementOverdueWarning");
            Errors.Add(ExternalAirFilterReplacementOverdueWarning);

            RollerWasteReplacementOverdueWarning = new Error(
                (uint)ErrorsEnum.RollerWasteReplacementOverdueWarning + ErrorStart + 0x80000000u,
                "Roller waste replacement overdue warning.", "RollerWasteReplacementOverdueWarning");
            Errors.Add(RollerWasteReplacementOverdueWarning);
            TermistorsReplacementPrintTimeOverdueWarning = new Error(
                (uint)ErrorsEnum.TermistorsReplacementPrintTimeOverdueWarning + ErrorStart + 0x80000000u,
                "Thermistor replacement overdue warning.", "TermistorsReplacementPrintTimeOverdueWarning");
            Errors.Add(TermistorsReplacementPrintTimeOverdueWarning);
            // This warning uses 0x90000000, unlike the 0x80000000 of the neighbouring overdue
            // warnings.
            ServiceStationWastePumpWorkTimeOverdueWarning = new Error(
                (uint) ErrorsEnum.ServiceStationWastePumpWorkTimeOverdueWarning + ErrorStart + 0x90000000u,
                "Service station waste pump overdue warning.", "ServiceStationWastePumpWorkTimeOverdueWarning");
            Errors.Add(ServiceStationWastePumpWorkTimeOverdueWarning);

            UvLampOverdueWarning = new Error(
                (uint)ErrorsEnum.UvLampOverdueWarning + ErrorStart + 0x80000000u, "Uv Lamp replacement overdue warning.", "UvLampOverdueWarning");
            Errors.Add(UvLampOverdueWarning);
            RestartPrinterOverdueWarning = new Error(
                (uint)ErrorsEnum.RestartPrinterOverdueWarning + ErrorStart + 0x80000000u, "Printer restart overdue warning.", "RestartPrinterOverdueWarning");
            Errors.Add(RestartPrinterOverdueWarning);

            PreventiveMaintenanceOverdueWarning = new Error(
                (uint)ErrorsEnum.PreventiveMaintenanceOverdueWarning + ErrorStart + 0x80000000u, "Preventive Maintenance overdue warning.", "PreventiveMaintenanceOverdueWarning");
            Errors.Add(PreventiveMaintenanceOverdueWarning);

            // This warning uses 0x60000000.
            IdleTimeOverdueWarning = new Error(
                (uint)ErrorsEnum.IdleTimeOverdueWarning + ErrorStart + 0x60000000u, "Idle time overdue warning.", "IdleTimeOverdueWarning");
            Errors.Add(IdleTimeOverdueWarning);

            HowOverdueWarning = new Error(
                (uint)ErrorsEnum.HowOverdueWarning + ErrorStart + 0x80000000u, "HOW wizard overdue warning.", "HowOverdueWarning");
            Errors.Add(HowOverdueWarning);
            // This array has ChannelsCount slots, indexed by channel.
            PrintingHeadPrintOnOverdueWarning = new Error[ChannelsCount];
            for (int i = 0; i < ChannelsCount; i++)
            {
                uint channelStart = (uint)(i << ModuleIdShift);
                // The terms are added in a different order from the other loops, but the sum is
                // the same: value + i << 16 + 0x08000000 + 0x90000000.
                PrintingHeadPrintOnOverdueWarning[i] = new Error((uint)ErrorsEnum.PrintingHeadPrintOnOverdueWarning + channelStart + ErrorStart + 0x90000000u,
                    $"Printing head {i} print/on time warning.", "PrintingHeadPrintOnOverdueWarning");
                Errors.Add(PrintingHeadPrintOnOverdueWarning[i]);
            }
            // From here most entries use the Add(Property = new Error(...)) form. It has the same
            // effect as the earlier two-statement form: one object stored and appended.
            Errors.Add(SliceAndZOrderMismatch = new Error(
                (uint)ErrorsEnum.SliceAndZOrderMismatch + ErrorStart + 0x80000000u, "Mismatch between Slices position and Z position ", "SliceAndZOrderMismatch"));
            Errors.Add(PrintControllerInitializeError = new Error(
                (uint)ErrorsEnum.PrintControllerInitializeError + ErrorStart + 0x10000000u, "Printer Failed to initialize, please check head board connections", "PrintControllerInitializeError"));

            // The Hasp entries here and UndefinedChannelsInSystem use 0x40000000. The Warning twin
            // uses a separate enum member with 0x80000000.
            Errors.Add(HaspCycloneVersionInvalidError = new Error(
                (uint)ErrorsEnum.HaspCycloneVersionInvalidError + ErrorStart + 0x40000000u, "Hasp Cyclone Version Invalid Error", "HaspCycloneVersionInvalidError"));
            Errors.Add(HaspDataFileError = new Error(
                (uint)ErrorsEnum.HaspDataFileError + ErrorStart + 0x40000000u, "Hasp Data File Error", "HaspDataFileError"));
            Errors.Add(UndefinedChannelsInSystem = new Error(
                (uint)ErrorsEnum.UndefinedChannelsInSystem + ErrorStart + 0x40000000u, "Undefined channels in system, please run Material Replacement Wizard", "UndefinedChannelsInSystem"));
            Errors.Add(UndefinedChannelsInSystemWarning = new Error(
                (uint)ErrorsEnum.UndefinedChannelsInSystemWarning + ErrorStart + 0x80000000u, "Undefined channels in system, please run Material Replacement Wizard", "UndefinedChannelsInSystemWarning"));
            Errors.Add(HaspSerialNotFound = new Error(
                (uint)ErrorsEnum.HaspSerialNotFound + ErrorStart + 0x40000000u, "Hasp Serial Not Found", "HaspSerialNotFound"));
            Errors.Add(HaspSerialMismatch = new Error(
                (uint)ErrorsEnum.HaspSerialMismatch + ErrorStart + 0x40000000u, "Hasp Serial Mismatch", "HaspSerialMismatch"));
            // There are three entries, one per print head. Each uses 0x10000000, and print head i
            // adds i << 16.
            PrintheadDataCorrupted = new Error[PrintHeadsCount];
            for (int i = 0; i < PrintHeadsCount; i++)
            {
                uint channelStart = (uint)(i << ModuleIdShift);
                Errors.Add(PrintheadDataCorrupted[i] = new Error((uint)ErrorsEnum.PrintheadDataCorruptedError + ErrorStart + channelStart + 0x10000000u,
                    $"Print Head {i} failed to connect. Please check connections", "PrintheadDataCorrupted"));
            }
            Errors.Add(AllExpectedMaterialsCleanser = new Error(
                (uint)ErrorsEnum.AllExpectedMaterialsCleanser + ErrorStart + 0x40000000u, "All materials are Cleansers, please run Material Replacement Wizard", "AllExpectedMaterialsCleanser"));
            Errors.Add(AllExpectedMaterialsCleanserWarning = new Error(
                (uint)ErrorsEnum.AllExpectedMaterialsCleanserWarning + ErrorStart + 0x80000000u, "All materials are Cleansers, please run Material Replacement Wizard", "AllExpectedMaterialsCleanserWarning"));
            // This entry has no top constant, so its code is 17 + 0x08000000 = 0x08000011. It is
            // appended to Errors near the end, even though its enum value is small.
            Errors.Add(SequenceWaitTimeoutExpired = new Error(
                (uint)ErrorsEnum.SequenceWaitTimeoutExpired + ErrorStart, "SequenceWaitTimeoutExpired - ReadyToRunSequenceEvent not detected", "SequenceWaitTimeoutExpired"));
            Errors.Add(HeadsReplaceCompleteWarning = new Error(
                (uint)ErrorsEnum.HeadsReplaceCompleteWarning + ErrorStart + 0x80000000u, "Need to complete Heads Replacement Wizard", "HeadsReplaceCompleteWarning"));
            // This entry is built and appended in two statements, but the effect matches the
            // Add-with-assignment lines around it.
            HeadOptimizationRequieredWarning = new Error(
                (uint)ErrorsEnum.HeadOptimizationRequieredWarning + ErrorStart + 0x80000000u, "Head Optimization Required", "HeadOptimizationRequieredWarning");
            Errors.Add(HeadOptimizationRequieredWarning);
            // HeatersTemperatureOutOfRange and ScaleError use 0x60000000.
            Errors.Add(HeatersTemperatureOutOfRange = new Error(
                (uint)ErrorsEnum.HeatersTemperatureOutOfRange + ErrorStart + 0x60000000u, "Heaters Temperature Out-Of-Expected-Range", "HeatersTemperatureOutOfRange"));
            Errors.Add(ScaleError = new Error(
                (uint)ErrorsEnum.ScaleError + ErrorStart + 0x60000000u, "Scale Error", "ScaleError"));
            Errors.Add(HowCompleteWarning = new Error(
                (uint)ErrorsEnum.HowCompleteWarning + ErrorStart + 0x80000000u, "Need to complete Heads Optimization Wizard", "HowCompleteWarning"));
            // The three firmware-upgrade failures add no top constant, so each code is just its
            // enum value plus 0x08000000.
            Errors.Add(FailedUpgradeMainboard = new Error(
                (uint)ErrorsEnum.FailedUpgradeMainboard + ErrorStart, "Failed to upgrade Mainboard Error", "FailedUpgradeMainboard"));
            Errors.Add(FailedUpgradeMaterialboard = new Error(
                (uint)ErrorsEnum.FailedUpgradeMaterialBoard + ErrorStart, "Failed to upgrade Material Error", "FailedUpgradeMaterialboard"));
            Errors.Add(FailedUpgradeHeadboard = new Error(
                (uint)ErrorsEnum.FailedUpgradeHeadboard + ErrorStart, "Failed to upgrade Headboard Error", "FailedUpgradeHeadboard"));
            // 20 + 0x08000000 + 0x60000000 gives 0x68000014.
            Errors.Add(AmbientTemperatureTooHighError = new Error(
                (uint)ErrorsEnum.AmbientTemperatureTooHighError + ErrorStart + 0x60000000u,
                "Printer ambient temperature too high. Please check air evacuation and room temperature",
                "AmbientTemperatureTooHighError"));
            Errors.Add(
                InitialPrinterSetupWizardNeededWarning = new Error(
                    (uint)ErrorsEnum.InitialPrinterSetupWizardNeededWarning + ErrorStart + 0x80000000u,
                    "Initial Printer Setup Wizard should be performed", "InitialPrinterSetupWizardNeededWarning"));
            // This entry has no top constant.
            Errors.Add(UnableRecognizeHW = new Error((uint)ErrorsEnum.UnableRecognizeHW + ErrorStart, "Unable to recognize HW", "UnableRecognizeHW"));
            // The waste-container entries use 0x80000000 and are the last six items appended to
            // Errors.
            Errors.Add(FrontWasteContainerIsGettingFull = new Error((uint)ErrorsEnum.FrontWasteContainerIsGettingFull + ErrorStart + 0x80000000u, "Front waste container is getting full", "FrontWasteContainerIsGettingFull"));
            Errors.Add(SideWasteContainerIsGettingFull = new Error((uint)ErrorsEnum.SideWasteContainerIsGettingFull + ErrorStart + 0x80000000u, "Side waste container is getting full", "SideWasteContainerIsGettingFull"));
            Errors.Add(PrintheadRightWasteContainerIsAlmostFull = new Error((uint)ErrorsEnum.PrintheadRightWasteContainerIsAlmostFull + ErrorStart + 0x80000000u, "Printhead right waste container is almost full", "PrintheadRightWasteContainerIsAlmostFull"));
            Errors.Add(PrintheadLeftWasteContainerIsAlmostFull = new Error((uint)ErrorsEnum.PrintheadLeftWasteContainerIsAlmostFull + ErrorStart + 0x80000000u, "Printhead left waste container is almost full", "PrintheadLeftWasteContainerIsAlmostFull"));
            Errors.Add(PrintheadSideWasteContainerIsAlmostFull = new Error((uint)ErrorsEnum.PrintheadSideWasteContainerIsAlmostFull + ErrorStart + 0x80000000u, "Printhead side waste container is almost full", "PrintheadSideWasteContainerIsAlmostFull"));
            Errors.Add(PrintheadBackWasteContainerIsAlmostFull = new Error((uint)ErrorsEnum.PrintheadBackWasteContainerIsAlmostFull + ErrorStart + 0x80000000u, "Printhead back waste container is almost full", "PrintheadBackWasteContainerIsAlmostFull"));
        }

        #endregion
    }
}
