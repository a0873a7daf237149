/*
 * Declares the shared enumerations that tag simulated machine counts, wizard outcomes, parameter
 * groups, languages, units, upgrade stages, user interaction styles, prompt screens, value kinds,
 * waste layout, pump ids and print modes. There are no methods or state here; other code compares,
 * casts and prints these values. Many enums give one number several names, so equality and switch
 * see only the number, and ToString may return any name sharing it. A member without an explicit
 * value takes the previous value plus one, so inserting a member shifts every later number.
 * SimulatedMachineValues and WorkingMode fix each value by hand instead.
 */
using System;
using Common.Services.Interfaces;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.CodeDom;
using Common.Services;
using System.ComponentModel;

namespace Common.Services
{
    #region enum definitions
    /// <summary>
    /// Holds counts rather than identities, so reading one as a count takes an int cast:
    /// (int)SolvatoNumberOfCartridges gives 12. Because the values only match counts, unrelated
    /// names collide. ArbelNumberOfChannels and ArbelNumberOfCartridges are both 4 and compare
    /// equal, and SolvatoNumberOfChannels shares 6 with Solvato4KGNumberOfCartridges.
    /// </summary>
    public enum SimulatedMachineValues
    {
        ArbelNumberOfBays = 1,
        SolvatoNumberOfBays = 2,
        /// <summary>
        /// This shares its value with SolvatoNumberOfBays, so C# treats them as the same enum value
        /// and ToString may print either name; never switch on both.
        /// </summary>
        Solvato4KGNumberOfBays = 2,
        ArbelNumberOfChannels = 4,
        SolvatoNumberOfChannels = 6,
        /// <summary>
        /// This equals SolvatoNumberOfChannels, so the two names cannot be told apart at runtime.
        /// </summary>
        Solvato4KGNumberOfChannels = 6,
        ArbelNumberOfCartridges = 4,
        SolvatoNumberOfCartridges = 12,
        /// <summary>
        /// The Solvato4KG cartridge count is 6, half the Solvato count of 12, though both models have 2
        /// bays and 6 channels.
        /// </summary>
        Solvato4KGNumberOfCartridges = 6,
    }
    /// <summary>
    /// Numbered by position from None at 0 through ErrorStateStopWizard at 5, so
    /// default(StopWizard) is None.
    /// </summary>
    public enum StopWizard
    {
        None,
        Success,
        Error,
        Timeout,
        UserCancel,
        ErrorStateStopWizard,
        /// <summary>
        /// User equals UserCancel, 4, and adds no value of its own; a switch with case labels for
        /// both names fails to compile as a duplicate case.
        /// </summary>
        User = UserCancel
    }
     /// <summary>
     /// Unknown and None are fixed at -2 and -1 so that Status starts the implicit run at 0, and
     /// each later member counts up from there, ending with Misc at 39.
     /// </summary>
     public enum SubCategory
    {
        Unknown = -2,
        None = -1,
        Status = 0,
        PrintJob,
        Lamps,
        SingleDropMaterialWeight,
        SingleDropVpp,
        SingleDropVppMeasurment,
        SingleDropNumPulses,
        SingleDropFall1Time,
        SingleDropDwell1Time,
        SingleDropDelay1Time,
        SingleDropWidth,
        SingleDropMn2Time,
        SingleDropHin2Time,
        SingleDropStatesDelay,
        DoubleDropVpp,
        DoubleDropVppMeasurment,
        DoubleDropNumPulses,
        DoubleDropFall1Time,
        DoubleDropDwell1Time,
        DoubleDropDelay1Time,
        DoubleDropWidth,
        DoubleDropMn2Time,
        DoubleDropHin2Time,
        DoubleDropStatesDelay,
        MaterialToHeadMap,
        Thresholds,
        PrintheadCalOffsets,
        RAxisCalOffsets,
        PrintheadCalX,
        PrintheadCalY,
        PrintheadCalAngles,
        InterlaceVectors,
        Calibration,
        ExistingMaterial,
        /// <summary>
        /// ALL (34) and All (36) are separate values, not aliases, so they compare unequal; a
        /// case-sensitive Enum.Parse of "All" returns 36.
        /// </summary>
        ALL,
        ANALYZE,
        All,
        FILTER,
        Invalid,
        Misc
    }
    /// <summary>
    /// Numbered by position from English at 0 to ChineseTraditional at 10, so moving a language
    /// changes the number of every member after it.
    /// </summary>
    public enum SupportedLanguages
    {
        English,
        Spanish,
        French,
        German,
        Portugese,
        Italian,
        Russian,
        Japanese,
        Korean,
        ChineseSimplified,
        ChineseTraditional
    }
    /// <summary>
    /// Every member is numbered by position from None at 0 to psi at 98, with no aliases, so names
    /// that differ only in case or wording still get separate values.
    /// </summary>
    public enum Units
    {
        None,
        Amps,
        Degrees,
        DegreesC,
        DegreesCPerSec,
        DotsPerInch,
        Grams,
        Gravity,
        Hours,
        InchesH2O,
        Kilohertz,
        Kilopascals,
        Microns,
        MicronsPerSecond,
        /// <summary>
        /// Microseconds is 14 while Microsecond is 72 and Msec is 77, so a comparison against one
        /// of these names does not match the others.
        /// </summary>
        Microseconds,
        MicrostepsPerSecond,
        Milliamps,
        Millidegrees,
        MillidegreesPerSecond,
        MillidegreesC,
        Millilitres,
        MillilitresPerTurn,
        Millimeters,
        MillimetersPerHour,
        MillimetersPerSecond,
        MillimetersPerSecondSquared,
        Millipsi,
        Milliseconds,
        Nanograms,
        Nanometers,
        Percent,
        RevolutionsPerMinute,
        RevolutionsPerSecond,
        MicroRevolutionsPerSecond,
        Radians,
        RadiansPerSecondSquared,
        Seconds,
        StepsPerSecond,
        StepsPerSecondSquared,
        ThoudandthsInchesH2O,
        VoltsPeakToPeak,
        Volts,
        WattsPerCentimeterSquared,
        Hertz,
        Steps,
        Microsteps,
        Millivolts,
        TensOfNanoseconds,
        DegreesPerSec,
        AdcCounts,
        MilliGrams,
        /// <summary>
        /// Psi is 51 and psi is 98, and Millipsi and MilliPsi are 26 and 73, because C# member
        /// names are case-sensitive and each spelling gets its own slot.
        /// </summary>
        Psi,
        Microlitres,
        Litres,
        PicoFarad,
        MicronsPerSec,
        MicrostepsPerSecondSquared,
        A2D,
        Nozzles,
        Minutes,
        StepsPerPixel,
        KgPerMetreCube,
        Drops,
        NanoGramsPerVolt,
        Bits,
        BlockFloodSensorReading,
        Celsius,
        Counts,
        Mg,
        MicroGram,
        MicroRotationsPerSec,
        MicrodegreesPerSecond,
        Microsecond,
        MilliPsi,
        MilliSeconds,
        Millidegrees_C,
        Millisecond,
        Msec,
        Msec_x_1000,
        /// <summary>
        /// NONE is 79, not 0, so it is not the default of a Units field; only None is.
        /// </summary>
        NONE,
        NoUnit,
        NotAssigned,
        Percentage,
        PumpRps,
        PurePercent,
        Rpm,
        Rps,
        Sec,
        Second,
        TemperatureC,
        TenNanoseconds,
        Time,
        TimeSpan,
        Undefined,
        Unknown,
        Unspecified,
        cc,
        in_H20,
        psi
    }
    /// <summary>
    /// Stage1 and StageOne are separate values, 1 and 4, as are Stage2 and StageTwo, 2 and 5, and
    /// nothing here maps one name to the other.
    /// </summary>
    public enum UpgradeStage
    {
        None,
        Stage1,
        Stage2,
        ConversionUpgrade,
        StageOne,
        StageTwo,
        Upgrade
    }
    /// <summary>
    /// The primary actions run from None at 0 to Wait at 24. Each member after Wait is an explicit
    /// alias, so no value above 24 exists, and a cast of 25 gives a value that Enum.IsDefined
    /// rejects.
    /// </summary>
    public enum UserAction
    {
        None,
        BlockingOkOnly,
        BlockingCancelOnly,
        BlockingOkAndCancel,
        NonBlockingNoOkNoCancel,
        NonBlockingOkOnly,
        NonBlockingCancelOnly,
        YesNo,
        SelectFromList,
        EnterValueAndContinue,
        EnterParameterAndContinue,
        SelectChannels,
        SelectHeads,
        SelectSingleChannel,
        SelectSingleHead,
        LoopFromList,
        AdjustwithMeasurement,
        NonBlockingAdjustwithMeasurement,
        NonBlockingVisualInspection,
        NotifyMessage,
        OpenDoor,
        PrinterButton,
        ResetMemjetJetPower,
        SelectRetryCancel,
        Wait,
        /// <summary>
        /// Other files' names for the actions above: the action that a step raises under the name,
        /// or whose answer or data the reader keeps under it.
        /// </summary>
        OK = BlockingOkOnly,
        /// <summary>
        /// Ok, OK, Acknowledge and Continue all equal 1, so ToString on any of them may print any
        /// of these names or BlockingOkOnly; compare values, not strings.
        /// </summary>
        Ok = BlockingOkOnly,
        Acknowledge = BlockingOkOnly,
        Continue = BlockingOkOnly,
        Cancel = BlockingCancelOnly,
        OKAndCancel = BlockingOkAndCancel,
        OkCancel = BlockingOkAndCancel,
        ContinueOrCancel = BlockingOkAndCancel,
        SelectOkCancel = BlockingOkAndCancel,
        NonBlockingOK = NonBlockingOkOnly,
        ContinueOrSkip = NonBlockingOkOnly,
        NonBlockingCancel = NonBlockingCancelOnly,
        Prompt = YesNo,
        SelectYesNo = YesNo,
        List = SelectFromList,
        Select = SelectFromList,
        SelectItemFromList = SelectFromList,
        Update = EnterValueAndContinue,
        UpdateProperties = EnterValueAndContinue,
        EnterProperties = EnterValueAndContinue,
        /// <summary>
        /// CancelOk is an alias of EnterValueAndContinue (9), not of BlockingOkAndCancel (3), so it
        /// compares equal to Update and EnterProperties.
        /// </summary>
        CancelOk = EnterValueAndContinue,
        UpdateParameters = EnterParameterAndContinue,
        UpdatedParameters = EnterParameterAndContinue,
        EnterParameters = EnterParameterAndContinue,
        SetParameter = EnterParameterAndContinue,
        SelectPrintheads = SelectHeads,
        SelectASingleChannel = SelectSingleChannel,
        SelectSinglePrinhead = SelectSingleHead,
        SelectASingleHead = SelectSingleHead,
        /// <summary>
        /// CallParentWithDataProvider, SelectLoopItemsFromList and EnterManualParameter all equal
        /// LoopFromList, 15.
        /// </summary>
        CallParentWithDataProvider = LoopFromList,
        SelectLoopItemsFromList = LoopFromList,
        EnterManualParameter = LoopFromList
    }
    /// <summary>
    /// Every prompt is numbered by position from None at 0, with no explicit values or aliases, so
    /// adding a prompt anywhere but the end renumbers all later ones.
    /// </summary>
    public enum UserPrompts
    {
        None,
        MaintenanceVersionPrompt,
        FirmwareUpgradeFailed,
        HDBVppFailure,
        CloseDoor,
        FanFailure,
        PlatterControlInWrongMode,
        PrintEnded,
        ClearPlatter,
        ClearPlatterAndCloseDoor,
        OpenDoor,
        ClearPlatterInsertPinkPaperAndCloseDoor,
        InsertPinkPaperAndCloseDoor,
        RemovePaperAndCheckResults,
        EndOfTestPattern,
        RerunTestPatternPrompt,
        LowerServiceStationAndRemoveBath,
        ReplaceWiperWithNew,
        ReturnBathAndRetractSS,
        YesToLoadParametersNoToPrint,
        PathNotValid,
        WizardCompletedWithFailure,
        NotImplemented,
        DataNotSaved,
        WeightAndEnterValues,
        CalculationCompleted,
        DisplayZaxisTables,
        DisplayRaxisTables,
        OtherOptionsWithCompensationTable,
        RestartCyclone,
        Advise,
        RollerSpeedNotOK,
        InitializeHardware,
        UnfinishedWizardDetected,
        ReplaceAllCartridgesWithEmpty,
        IsAllCartridgesEmpty,
        EnterDontCareMode,
        RecoverWizard,
        CancelPrintJob,
        WizardStartScreen,
        WizardEndScreen,
        HeadsReplacementWelcome,
        HeadsReplacementInstruction,
        HeadsReplacementShutdownConfirm,
        HeadsReplacementCancelOrReplace,
        HeadsReplacementOkOrReplace,
        PowerDownMainBoard,
        PurgeCheckHeads,
        HowCleaningWizard,
        RemoveWetWaste,
        InsertEmptyWetWaste,
        InsertFullWetWaste,
        WetWasteCalibrationRestart,
        WaitForPffAnalysis,
        PrintValidation,
        ExportParameters,
        WaitForUSB,
        UvLedOverTemperature,
        UvIsNotConnected,
        WetWasteContainerInplace,
        WetWasteDoorOpen,
        WetWasteFull,
        MismatchSliceID,
        HowStatusScreen,
        AdvancedPatternTest,
        ClearPlatterAndCheckResults,
        PumpTimeOut,
        FinishWizard,
        JobAbortedDueCartridgeErrors,
        JobAbortedDueWetWasteErrors,
        JobAbortedDueErrors,
        MechanicalPreconditions,
        MaterialsPreconditions,
        PleaseWaitSystemNowRestarting,
        ServiceStationLed,
        WiperCalibrationFailed,
        ServiceStationBucketOpen,
        ServiceStationBucketClose,
        RemoveSelectedCartridges,
        InsertSelectedFullCartridges,
        LoadCellCalibrationRetry,
        LoadCellCalibrationStatus,
        LoadCellCalibrationNeeded,
        EnvironmentSettingsStatus,
        InsertRollerBath,
        TopCoverClose,
        RollerBathClose,
        PrintedModelsAreNotRemoved,
        CleaningWizardNeeded,
        HaspCycloneVersionInvalid,
        HowNeeded,
        BadMrwConfiguration,
        FailedPrintJobDetected,
        HaspSerialNotFound,
        HaspSerialMismatch,
        PrepareMaterialCartridgesAndWaste,
        RemoveAllCartridgesAndInsertMterialsToUpperBay,
        RemoveAllCartridgesAndInsertMterialsWhenSingleBay,
        RemoveLowerBayMaterialerUpperBayWasteEmpty,
        MoveMaterialFromUpperToLowerBay,
        WasteLevelSufficientForBootAfterShutDownLong,
        RemoveUpperBayMaterialLowerBayWasteEmpty,
        PrepareCleanserCartridgesAndWaste,
        RemoveLowerBayCleanserUpperBayWasteEmpty,
        MoveCleanserFromUpperToLowerBay,
        RemoveUpperBayCleanserLowerBayWasteEmpty,
        RemoveAllCartridges,
        RemoveCartridgesAndWasteEmpty,
        RemoveAllCartridgesAndInsertCleansersToUpperBay,
        RemoveAllCartridgesAndInsertCleansers,
        CheckCleansersLoadedAndWasteEmpty,
        RemoveAllCartridgesWhenSingleBayOnly,
        JobAbortedDueServiceStationErrors,
        HeadsReplacementNeedToComplete,
        PreventiveMaitenanceRoutine,
        YesToGcFileNoToUsbFile,
        YesToLoadNoToFinish,
        CheckBlockFloodSensorAndVacuumTube,
        PrintBlockWasFlooded,
        ThermistorCalibrationNeeded,
        BlockFloodSensorCalibrationNeeded,
        InitialPrinterSetupStatus,
        PrinterRestartAfterShutdown,
        OpenDoorCoolDown,
        ScaleError,
        ScaleLocateOnly,
        ScaleConnectUsb,
        ScaleUnableToConnect,
        ScalePlaceBath,
        ScaleAndBathConfirm,
        WetHowCalibrationResults,
        ScaleRemoveAndDisconnectUsb,
        BathRemove,
        DrainBath,
        ScaleCableConnectedPleaseDisconnect,
        ScaleBathMaxWeightExceeded,
        BathPlaceInsideFrame,
        ClearJobQueueBeforeSwUpdate,
        NoConnectionWithJobManager,
        AmbientTemperatureTooHigh,
        MTConnectAuthorizationNeeded,
        WasteLoadCellIsDisconnected,
        CartridgeLoadCellIsDisconnected,
        PreheaterFlushFailed,
        /// <summary>
        /// Under this numbering UserPromptsSize is 144, and the members after it continue from 145
        /// to WizardRecoveryFailed at 149.
        /// </summary>
        UserPromptsSize,
        CheckMaintenanceDoor,
        HaspResultCycloneVersionInvalid,
        HaspResultSerialNumberInValid,
        PrintJobRecoveryFailed,
        WizardRecoveryFailed
    }
    /// <summary>
    /// Four base kinds, Float 0, Integer 1, Boolean 2 and String 3, carry many aliases, so
    /// spellings such as "TYPE_INTEGER" or "Int" parse to the same value. Decimal, Double and
    /// Single all map to Float. Files in Common.Services.Interfaces import this enum through an
    /// alias directive so that the name ValueType means this type.
    /// </summary>
    public enum ValueType
    {
        Float,
        Integer,
        Boolean,
        String,
        BOOLEAN = Boolean,
        Bool = Boolean,
        Decimal = Float,
        Double = Float,
        FLOAT = Float,
        INTEGER = Integer,
        Int = Integer,
        STRING = String,
        Single = Float,
        TYPE_BOOLEAN = Boolean,
        TYPE_FLOAT = Float,
        TYPE_INTEGER = Integer,
        TYPE_STRING = String,
        Text = String,
        Type_Bool = Boolean,
        Type_Float = Float,
        Type_Int = Integer,
        Type_String = String,
        // 008's tags for the wizard parameters it reports: MTConnectAdapterManager casts only its
        // own FLOAT list to float, and WiperContactAngle under VALUE_TYPE_FLOAT must stay an int.
        VALUE_TYPE_ENCODED = 22,
        /// <summary>
        /// Following VALUE_TYPE_ENCODED at 22, this member takes 23, so it equals none of the base
        /// kinds, Float at 0 included.
        /// </summary>
        VALUE_TYPE_FLOAT
    }
    /// <summary>
    /// Action that will stop the Wizard while it's waiting.
    /// </summary>
    public enum WaitAction
    {
        /// <summary>
        /// None is 0 and therefore the default; All is 1.
        /// </summary>
        None,
        All
    }
    /// <summary>
    /// Location of the Waste Container and Pumps in relation to the Printer body.
    /// SeparateUnit – The Waste Container and Pumps are NOT located in the Material Cabinet.
    /// CenterOfMaterialCabinet – The Waste Container and Pumps are located in the middle of the Material Cabinet.
    /// </summary>
    public enum WasteLocation
    {
        SeparateUnit,
        CenterOfMaterialCabinet
    }
    /// <summary>
    /// Pump Id's
    /// </summary>
    public enum WastePumpIds
    {
        /// <summary>
        /// The three roller pumps are 0 to 2 and the service station pump is 3; the later names are
        /// aliases and add no values.
        /// </summary>
        InnerRollerPump,
        MiddleRollerPump,
        OuterRollerPump,
        ServiceStationPump,
        RollerInner = InnerRollerPump,
        RollerMiddle = MiddleRollerPump,
        RollerOuter = OuterRollerPump,
        ServiceStation = ServiceStationPump
    }
    /// <summary>
    /// Every value is explicit and runs from 0 to 45 with no gaps or repeats, so reordering lines
    /// keeps the numbers. A new member needs an unused number such as 46.
    /// </summary>
    public enum WorkingMode
    {
        DefaultMode = 0,
        HighQuality = 1,
        HighMix = 2,
        Draft = 3,
        LongPrint = 4,
        Standard = 5,
        HighMix_WaterSolubleSupport = 6,
        LongPrint_WaterSolubleSupport = 7,
        Standard_WaterSolubleSupport = 8,
        HighMix_Dental = 9,
        LongPrint_Dental = 10,
        Standard_Dental = 11,
        HighSpeed_Dental = 12,
        SuperHighSpeed_Dental = 13,
        Standard_HighSpeed = 14,
        Standard_SuperHighSpeed = 15,
        HighSpeed = 16,
        SuperHighSpeed = 17,
        HighSpeed_WaterSolubleSupport = 18,
        ABSM20 = 19,
        ABSM30 = 20,
        ABSM30Pro = 21,
        ABSM40 = 22,
        Cartridge_Calibration = 23,
        Debug = 24,
        DentaModel_0_DT = 25,
        DentaModel_0_Textura = 26,
        DentoGraphy_Mode = 27,
        DualjettingMode = 28,
        Dualjetting_HD_Mode = 29,
        Dualjetting_Ivory_Mode = 30,
        Dualjetting_QME_SL_Mode = 31,
        HighSpeedEvacuationMrwV2 = 32,
        J55_LegacyDJ = 33,
        M360 = 34,
        M450 = 35,
        MonoLiquidEvacuationMrwV2 = 36,
        NormalResolutionEvacuationMrwV2 = 37,
        PreheatFluxRemovalMrw = 38,
        QuadJettingMode = 39,
        RandomMaterialsMode = 40,
        TriJettingMode = 41,
        TriJetting_QME_SL_Mode = 42,
        Tri_QME_SL_Mode = 43,
        /// <summary>
        /// UNKNOWN is an ordinary member at 44, not the default; default(WorkingMode) is
        /// DefaultMode at 0.
        /// </summary>
        UNKNOWN = 44,
        fixedExposureMode = 45
    }
    #endregion enum definitions

};
