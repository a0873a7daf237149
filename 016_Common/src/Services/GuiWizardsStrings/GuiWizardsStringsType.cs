/*
 * Defines the fixed set of English texts used by the wizard screens. Each member of
 * GuiWizardsStringsType pairs a stable integer with its display text, which is held in a
 * DescriptionAttribute. Some members also carry a ScreenNames attribute listing screen
 * identifiers. Members whose names begin with Section have dash-led headings and only split the
 * list into groups, one per wizard or topic. The text is read from the member's attribute through
 * reflection, because ToString gives only the member name. Each value is written out explicitly, 0
 * to 643 in order, so a member's integer keeps its meaning if members are moved.
 */
using Common.Utilities;
using System.ComponentModel;

namespace Common.Services.GuiWizardsStrings
{
    /// <summary>
    /// The underlying type is int by default, and every member states its value. A new member needs
    /// the next unused number, 644. Reusing a number would make two names aliases of one value, and
    /// ToString could then return either name. Casting an int with no member, such as 700, still
    /// succeeds without error. Enum.IsDefined returns false for it, and no field exists to read a
    /// Description from.
    /// </summary>
    public enum GuiWizardsStringsType
    {
        /// <summary>
        /// Start has the value 0, which is the default of any enum. An uninitialised field or array
        /// slot of this type therefore reads as Start, and its attribute text is "Start", not
        /// empty.
        /// </summary>
        [Description("Start")]
        Start=0,
        [Description("Finish")]
        Finish=1,
        [Description("Next")]
        Next=2,
        /// <summary>
        /// Section headings are ordinary members with real values: this one is 3, between Next and
        /// CleaningWizard. Enum.GetValues returns them with all the others. Code that walks every
        /// member sees these dash-led headings unless it filters them out, by the Section name
        /// prefix or by the leading dashes.
        /// </summary>
        [Description("-------------------------CLEANING WIZARD")]
        SectionCleaningWizard=3,
        /// <summary>
        /// Member names repeat the words of their text in PascalCase, but the text comes only from
        /// the attribute. Renaming a member leaves its value and text unchanged. Editing the
        /// Description string changes what is read from the attribute, but not the member's name or
        /// number.
        /// </summary>
        [Description("Cleaning Wizard")]
        CleaningWizard=4,
        [Description("Cleaning Wizard Opening Screen")]
        CleaningWizardOpeningScreen=5,
        [Description("You can clean the surfaces.")]
        YouCanCleanTheSurfaces=6,
        [Description("The platter is clear and clean")]
        ThePlatterIsClearAndClean=7,
        /// <summary>
        /// ThePrintHeadSAreClean and PrintHeadsAreClean carry two near-identical sentences under
        /// separate values, 8 and 9. Because the integer, not the text, identifies a member, two
        /// members can hold similar or even equal text without any conflict.
        /// </summary>
        [Description("The print head(s) are clean.")]
        ThePrintHeadSAreClean=8,
        [Description("Print heads are clean.")]
        PrintHeadsAreClean=9,
        [Description("The roller is clean.")]
        TheRollerIsClean=10,
        [Description("The UV led is clean.")]
        TheUvLedIsClean=11,
        [Description("The wiper is clean.")]
        TheWiperIsClean=12,
        [Description("For cleaning the wipers you should tilt the service station.")]
        ForCleaningTheWipersYouShouldTiltTheServiceStation=13,
        [Description("Make sure service station door is closed and platter is empty. Then close front door.")]
        MakeSureServiceStationDoorIsClosedAndPlatterIsEmptyThenCloseFrontDoor=14,
        [Description("Service station door is closed")]
        ServiceStationDoorIsClosed=15,
        [Description("Front door is closed.")]
        FrontDoorIsClosed=16,
        /// <summary>
        /// The run of spaces before "Press" is part of the string stored in the attribute. Nothing
        /// in this type trims it, so the text read back starts with blank space.
        /// </summary>
        [Description("                Press Next button when ready.")]
        PressNextButtonWhenReady=17,
        [Description("Starting")]
        Starting=18,
        [Description("Below the platter is clear and clean")]
        BelowThePlatterIsClearAndClean=19,
        [Description("Do you wish to clean below the platter?")]
        DoYouWishToCleanBelowThePlatter=20,
        /// <summary>
        /// CleanBelowPlatterDot (21) and CleanBelowPlatter (22) differ only by the period at the
        /// end of the text. The Dot suffix keeps the two member names apart, since an enum cannot
        /// hold two members with the same name.
        /// </summary>
        [Description("Clean below platter.")]
        CleanBelowPlatterDot=21,
        [Description("Clean below platter")]
        CleanBelowPlatter=22,
        [Description("Complete wizard.")]
        CompleteWizard=23,
        /// <summary>
        /// HOW is used as it stands in names and headings. This group holds the texts for that
        /// wizard, from value 25 up to the next heading at 46.
        /// </summary>
        [Description("-------------------------HOW")]
        SectionHow=24,
        [Description("Head Voltage Optimization Wizard")]
        HeadVoltageOptimizationWizard=25,
        [Description("Head Voltage Optimization Wizard Opening Screen")]
        HeadVoltageOptimizationWizardOpeningScreen=26,
        [Description("It is recommended to run Cleaning Wizard before Head Optimization Wizard.")]
        ItIsRecommendedToRunCleaningWizardBeforeHeadOptimizationWizard=27,
        [Description("run HOW.")]
        RunHow=28,
        /// <summary>
        /// This is the first member with a second attribute. ScreenNames takes screen identifier
        /// strings, here just "HeadPreStatus". The Description still supplies the text. The
        /// ScreenNames strings are separate values stored on the same field and read by their own
        /// attribute lookup.
        /// </summary>
        [Description("Previous Calibration Results:")]
        [ScreenNames("HeadPreStatus")]
        PreviousCalibrationResults=29,
        [Description("Heads already calibrated. What would you like to do?")]
        HeadsAlreadyCalibratedWhatWouldYouLikeToDo=30,
        [Description("Start from scratch (all heads)")]
        StartFromScratchAllHeads=31,
        [Description("Start with previous data")]
        StartWithPreviousData=32,
        [Description("Exit wizard")]
        ExitWizard=33,
        [Description("Print Jobs Finalized.")]
        PrintJobsFinalized=34,
        [Description("Please weigh the examples and enter the required values.")]
        PleaseWeighTheExamplesAndEnterTheRequiredValues=35,
        /// <summary>
        /// The text "Samples " ends in a space that is kept as written. Comparing it with "Samples"
        /// by exact string equality would fail unless one side is trimmed first.
        /// </summary>
        [Description("Samples ")]
        [ScreenNames("HeadCalibration")]
        Samples=36,
        /// <summary>
        /// ScreenNames accepts several identifiers in one attribute, so Channel lists both
        /// "HeadStatus" and "HeadPreStatus". The numbered ChannelN0 to ChannelN5 members just below
        /// carry no ScreenNames attribute at all.
        /// </summary>
        [Description("Channel")]
        [ScreenNames("HeadStatus","HeadPreStatus")]
        Channel=37,
        /// <summary>
        /// The C# escape \n puts a line feed inside the string, so this text is "Channel", a
        /// newline, then "0". The channel digit equals the value minus 38: ChannelN0 is 38, and
        /// ChannelN3 is 38 + 3 = 41. The pattern holds through ChannelN5 at 43.
        /// </summary>
        [Description("Channel\n0")]
        ChannelN0=38,
        [Description("Channel\n1")]
        ChannelN1=39,
        [Description("Channel\n2")]
        ChannelN2=40,
        [Description("Channel\n3")]
        ChannelN3=41,
        [Description("Channel\n4")]
        ChannelN4=42,
        [Description("Channel\n5")]
        ChannelN5=43,
        [Description("Calibration Results:")]
        [ScreenNames("HeadStatus")]
        CalibrationResults=44,
        /// <summary>
        /// The text "Weight (g)" gives the unit in parentheses. This member is tagged for
        /// "HeadCalibration", the same screen as Samples at 36.
        /// </summary>
        [Description("Weight (g)")]
        [ScreenNames("HeadCalibration")]
        WeightG=45,
        /// <summary>
        /// The status texts run from 47 to 59, thirteen members, and none has a ScreenNames
        /// attribute. Their names match their texts with the spaces removed, for example
        /// ExceedLimits for "Exceed Limits".
        /// </summary>
        [Description("-------------------------HOW STATUSES")]
        SectionHowStatuses=46,
        [Description("Adjustment Required")]
        AdjustmentRequired=47,
        [Description("Calibrated")]
        Calibrated=48,
        [Description("Exceed Limits")]
        ExceedLimits=49,
        [Description("Invalid Weight")]
        InvalidWeight=50,
        [Description("Failed To Calibrate")]
        FailedToCalibrate=51,
        [Description("No Adjustment Required")]
        NoAdjustmentRequired=52,
        [Description("Only Minor Change")]
        OnlyMinorChange=53,
        [Description("Support Timeout")]
        SupportTimeout=54,
        [Description("Too Many Missing Nozzles")]
        TooManyMissingNozzles=55,
        [Description("Weight Inconsistent")]
        WeightInconsistent=56,
        [Description("Gain Inconsistent")]
        GainInconsistent=57,
        [Description("Invalid Layer Height")]
        InvalidLayerHeight=58,
        [Description("Weight Too Low")]
        WeightTooLow=59,
        /// <summary>
        /// The print head replacement group starts here at 60. Its HRWSelectHeads members form one
        /// unbroken run from 71 to 83.
        /// </summary>
        [Description("-------------------------PRINTHEAD REPLACEMENT WIZARD")]
        SectionPrintheadReplacementWizard=60,
        [Description("Head Replacement Wizard")]
        HeadReplacementWizard=61,
        [Description("Head Replacement Wizard Opening Screen")]
        HeadReplacementWizardOpeningScreen=62,
        [Description("Head Replacement Requirement")]
        HeadReplacementRequirement=63,
        [Description("Head replacement is NOT OK")]
        HeadReplacementIsNotOk=64,
        [Description("Head replacement is OK")]
        HeadReplacementIsOk=65,
        [Description("Select your choice and press Next to continue")]
        SelectYourChoiceAndPressNextToContinue=66,
        /// <summary>
        /// The word "(continue)" in parentheses appears only in the text. The member name
        /// HeadReplacementContinueWizardOpeningScreen drops the parentheses, because identifiers
        /// cannot contain them.
        /// </summary>
        [Description("Head Replacement (continue) Wizard Opening Screen")]
        HeadReplacementContinueWizardOpeningScreen=67,
        [Description("Head replacement detected wrongly")]
        HeadReplacementDetectedWrongly=68,
        [Description("Resume replacement")]
        ResumeReplacement=69,
        [Description("Cancel replacement")]
        CancelReplacement=70,
        [Description("For each PrintHead, select:")]
        [ScreenNames("HRWSelectHeads")]
        ForEachPrintheadSelect=71,
        [Description("Left PH")]
        [ScreenNames("HRWSelectHeads")]
        LeftPh=72,
        [Description("Right PH")]
        [ScreenNames("HRWSelectHeads")]
        RightPh=73,
        [Description("Middle PH")]
        [ScreenNames("HRWSelectHeads")]
        MiddlePh=74,
        [Description("Left")]
        [ScreenNames("HRWSelectHeads")]
        Left=75,
        [Description("Middle")]
        [ScreenNames("HRWSelectHeads")]
        Middle=76,
        [Description("Right")]
        [ScreenNames("HRWSelectHeads")]
        Right=77,
        [Description("S/N")]
        [ScreenNames("HRWSelectHeads")]
        SerialNumber=78,
        [Description("Keep PH")]
        [ScreenNames("HRWSelectHeads")]
        KeepPh=79,
        [Description("New PH")]
        [ScreenNames("HRWSelectHeads")]
        NewPh=80,
        [Description("Move Left PH Here")]
        [ScreenNames("HRWSelectHeads")]
        MoveLeftPhHere=81,
        [Description("Move Middle PH Here")]
        [ScreenNames("HRWSelectHeads")]
        MoveMiddlePhHere=82,
        [Description("Move Right PH Here")]
        [ScreenNames("HRWSelectHeads")]
        MoveRightPhHere=83,
        [Description("-------------------------PURGE WIZARD")]
        SectionPurgeWizard=84,
        [Description("Purge Wizard")]
        PurgeWizard=85,
        [Description("Purge Wizard Opening Screen")]
        PurgeWizardOpeningScreen=86,
        /// <summary>
        /// The thermistor group is brief: a title at 88, an opening screen at 89, and the
        /// complementary pair BlockIsEmpty (90) and BlockIsNotEmpty (91).
        /// </summary>
        [Description("-------------------------THERMISTOR CALIBRATION WIZARD")]
        SectionThermistorCalibrationWizard=87,
        [Description("Thermistor Calibration Wizard")]
        ThermistorCalibrationWizard=88,
        [Description("Thermistor Calibration Wizard Opening Screen")]
        ThermistorCalibrationWizardOpeningScreen=89,
        [Description("Block is empty")]
        BlockIsEmpty=90,
        [Description("Block is not empty")]
        BlockIsNotEmpty=91,
        [Description("-------------------------VACUUM AND AIR PRESSURE CALIBRATION WIZARD")]
        SectionVacuumAndAirPressureCalibrationWizard=92,
        [Description("Vacuum and Air Pressure Calibration Wizard")]
        VacuumAndAirPressureCalibrationWizard=93,
        [Description("Vacuum and Air Pressure Calibration Wizard Opening Screen")]
        VacuumAndAirPressureCalibrationWizardOpeningScreen=94,
        /// <summary>
        /// The pattern test group runs from 95 up to the wiper heading at 120. It mixes prompts,
        /// choices and sample labels.
        /// </summary>
        [Description("-------------------------PATTERN TEST WIZARD")]
        SectionPatternTestWizard=95,
        [Description("Pattern Test Printing Wizard")]
        PatternTestPrintingWizard=96,
        [Description("Pattern Test Printing Wizard Opening Screen")]
        PatternTestPrintingWizardOpeningScreen=97,
        [Description("Continue with Pattern Test wizard")]
        ContinueWithPatternTestWizard=98,
        [Description("Select choice and press Next to continue")]
        SelectChoiceAndPressNextToContinue=99,
        [Description("Remove paper and check results.")]
        RemovePaperAndCheckResults=100,
        [Description("Platter is clear.")]
        PlatterIsClear=101,
        [Description("Please enter missing nozzles")]
        [ScreenNames("PatternTestCheck")]
        PleaseEnterMissingNozzles=102,
        [Description("Check the checkbox if the printed sample's color matches the cartridge's color")]
        [ScreenNames("PatternTestCheck")]
        CheckTheCheckboxIfThePrintedSamplesColorMatchesTheCartridgessColor=103,
        [Description("Matching color")]
        [ScreenNames("PatternTestCheck")]
        MatchingColor=104,
        /// <summary>
        /// The figure 5 in this text is only words. Nothing in this type holds or checks a nozzle
        /// limit.
        /// </summary>
        [Description("All Print head have less than 5 missing nozzles")]
        AllPrintHeadHaveLessThan5MissingNozzles=105,
        [Description("Pattern test is not satisfactory.")]
        PatternTestIsNotSatisfactory=106,
        [Description("Do you want to run pattern test again?")]
        DoYouWantToRunPatternTestAgain=107,
        [Description("Print Pattern Test")]
        PrintPatternTest=108,
        [Description("Advanced Pattern Test Mode")]
        AdvancedPatternTestMode=109,
        [Description("Print Weight Test")]
        PrintWeightTest=110,
        [Description("Print Dynamic Nozzle Test (with roller)")]
        PrintDynamicNozzleTestWithRoller=111,
        [Description("Print Dynamic Nozzle Test (without roller)")]
        PrintDynamicNozzleTestWithoutRoller=112,
        [Description("Sample 1")]
        Sample1=113,
        [Description("Sample 2")]
        Sample2=114,
        [Description("Sample 3")]
        Sample3=115,
        [Description("Sample 4")]
        Sample4=116,
        [Description("Sample 5")]
        Sample5=117,
        [Description("Sample 6")]
        Sample6=118,
        [Description("Back to main menu")]
        BackToMainMenu=119,
        /// <summary>
        /// The wiper replacement group runs from 121 to 130. It pairs each instruction with a
        /// confirmation text, such as PleaseReplaceTheWiper (126) and WiperIsReplaced (127).
        /// </summary>
        [Description("-------------------------WIPER REPLACEMENT WIZARD")]
        SectionWiperReplacementWizard=120,
        [Description("Wiper Replacement Wizard")]
        WiperReplacementWizard=121,
        [Description("Wiper Replacement Wizard Opening Screen")]
        WiperReplacementWizardOpeningScreen=122,
        [Description("Please open Service Station bath, remove Fire All Trap")]
        PleaseOpenServiceStationBathRemoveFireAllTrap=123,
        [Description("Service Station bath is opened")]
        ServiceStationBathIsOpened=124,
        [Description("Door is closed")]
        DoorIsClosed=125,
        [Description("Please replace the wiper")]
        PleaseReplaceTheWiper=126,
        [Description("Wiper is replaced.")]
        WiperIsReplaced=127,
        [Description("Please insert Fire All Trap, close the Service Station bath, then close the printer door")]
        PleaseInsertFireAllTrapCloseTheServiceStationBathThenCloseThePrinterDoor=128,
        [Description("Fire All Trap is in place")]
        FireAllTrapIsInPlace=129,
        [Description("Service Station bath is closed")]
        ServiceStationBathIsClosed=130,
        /// <summary>
        /// The geometrical validation group starts at 131 and ends before the calibration heading
        /// at 140.
        /// </summary>
        [Description("-------------------------GEOMETRICAL VALIDATION WIZARD")]
        SectionGeometricalValidationWizard=131,
        [Description("Geometrical Validation Wizard")]
        GeometricalValidationWizard=132,
        [Description("Geometrical Validation Wizard Opening Screen")]
        GeometricalValidationWizardOpeningScreen=133,
        [Description("Printing Frame")]
        PrintingFrame=134,
        [Description("Place pink paper on frame and close printer door")]
        PlacePinkPaperOnFrameAndClosePrinterDoor=135,
        [Description("Done.")]
        Done=136,
        [Description("Printing Validation Pattern")]
        PrintingValidationPattern=137,
        [Description("Remove paper from printer")]
        RemovePaperFromPrinter=138,
        [Description("remove validation test papar and analyze it")]
        RemoveValidationTestPaparAndAnalyzeIt=139,
        [Description("-------------------------GEOMETRICAL CALIBRATION WIZARD")]
        SectionGeometricalCalibrationWizard=140,
        [Description("Geometrical Calibration Wizard")]
        GeometricalCalibrationWizard=141,
        [Description("Geometrical Calibration Wizard Opening Screen")]
        GeometricalCalibrationWizardOpeningScreen=142,
        [Description("Print Calibration Pattern")]
        PrintCalibrationPattern=143,
        [Description("Load Calibration params")]
        LoadCalibrationParams=144,
        [Description("Select operation and press Next to continue")]
        SelectOperationAndPressNextToContinue=145,
        [Description("Select file with geometrical calibration parameters")]
        SelectFileWithGeometricalCalibrationParameters=146,
        [Description("remove calibration test papar and analyze it")]
        RemoveCalibrationTestPaparAndAnalyzeIt=147,
        /// <summary>
        /// The file name "Calibration Parameters.csv" sits inside the text. The member name joins
        /// it as ...ParametersCsv..., because a dot cannot appear in an identifier.
        /// </summary>
        [Description("Load Calibration Parameters.csv from USB or Directory")]
        LoadCalibrationParametersCsvFromUsbOrDirectory=148,
        [Description("Load Calibration Parameters.csv pushed by GC")]
        LoadCalibrationParametersCsvPushedByGc=149,
        [Description("Big deviation from current data, are you sure that the data is from this printer?")]
        BigDeviationFromCurrentDataAreYouSureThatTheDataIsFromThisPrinter=150,
        [Description("No, finish Geometrical Calibration Wizard now")]
        NoFinishGeometricalCalibrationWizardNow=151,
        [Description("Yes, load Calibration Parameters.csv pushed by GC anyway")]
        YesLoadCalibrationParametersCsvPushedByGcAnyway=152,
        [Description("Select source")]
        [ScreenNames("FileBrowserInput","FileBrowserInputUSB","FileBrowserOutput","FileBrowserOutputUSB")]
        SelectSource=153,
        [Description("Select File to Load")]
        [ScreenNames("FileBrowserInput","FileBrowserInputUSB")]
        SelectFileToLoad=154,
        [Description("Select directory to save file")]
        [ScreenNames("FileBrowserOutput","FileBrowserOutputUSB")]
        SelectDirectoryToSaveFile=155,
        [Description("File selected:")]
        [ScreenNames("FileBrowserInput","FileBrowserInputUSB")]
        FileSelected=156,
        [Description("Save file:")]
        [ScreenNames("FileBrowserOutput","FileBrowserOutputUSB")]
        SaveFile=157,
        [Description("Load")]
        [ScreenNames("FileBrowserInput","FileBrowserInputUSB")]
        Load=158,
        [Description("Save")]
        [ScreenNames("FileBrowserOutput","FileBrowserOutputUSB")]
        Save=159,
        [Description("Path is not valid")]
        PathIsNotValid=160,
        /// <summary>
        /// The shutdown group runs from 162 to 181. Its texts name three shutdown kinds and list
        /// cartridge handling steps.
        /// </summary>
        [Description("-------------------------SHUTDOWN WIZARD")]
        SectionShutdownWizard=161,
        [Description("Shutdown Wizard")]
        ShutdownWizard=162,
        [Description("Shutdown Wizard Opening Screen")]
        ShutdownWizardOpeningScreen=163,
        [Description("Select Shutdown Type:")]
        SelectShutdownType=164,
        [Description("Immediate Shutdown")]
        ImmediateShutdown=165,
        [Description("Shutdown and immediately restart the printer")]
        ShutdownAndImmediatelyRestartThePrinter=166,
        [Description("Short Shutdown")]
        ShortShutdown=167,
        [Description("Press Next to continue")]
        PressNextToContinue=168,
        /// <summary>
        /// The day ranges in these three texts are "up to 10 days", "10 to 30 days" and "over 30
        /// days". They exist only as words, and no value in this type encodes the thresholds.
        /// </summary>
        [Description("Immediate Shutdown - up to 10 days")]
        ImmediateShutdownUpTo10Days=169,
        [Description("Short Shutdown - 10 to 30 days")]
        ShortShutdown10To30Days=170,
        [Description("Shutdown long with cleansers - over 30 days")]
        ShutdownLongWithCleansersOver30Days=171,
        /// <summary>
        /// The 250g figure and the count of six cartridges live only in the text. The name copies
        /// them as Prepare6...250G, since digits are allowed anywhere in an identifier except the
        /// first character.
        /// </summary>
        [Description("Prepare 6 cleanser cartridges with at least 250g")]
        Prepare6CleanserCartridgesWithAtLeast250G=172,
        [Description("Insert cleanser cartridges to upper bay only")]
        InsertCleanserCartridgesToUpperBayOnly=173,
        [Description("lower bay should be empty")]
        LowerBayShouldBeEmpty=174,
        [Description("Check that all cartridges in the upper bay are cleansers")]
        CheckThatAllCartridgesInTheUpperBayAreCleansers=175,
        [Description("Move cleansers cartridges from upper bay to lower bay")]
        MoveCleansersCartridgesFromUpperBayToLowerBay=176,
        [Description("Check that all cartridges in the lower bay are cleansers")]
        CheckThatAllCartridgesInTheLowerBayAreCleansers=177,
        [Description("Check that all the upper bay cartridges removed")]
        CheckThatAllTheUpperBayCartridgesRemoved=178,
        [Description("Remove all cartridges (upper and lower bay)")]
        RemoveAllCartridgesUpperAndLowerBay=179,
        [Description("Check that all cartridges removed")]
        CheckThatAllCartridgesRemoved=180,
        [Description("printer restart needed after shutdown")]
        PrinterRestartNeededAfterShutdown=181,
        /// <summary>
        /// Every LoadCalibration_ identifier appears only on members from the load cell group and
        /// on a few later members that reuse the same screens. These later members are Upper and
        /// Lower (345, 346), Waste (444), and 497, 498 and 510 to 513.
        /// </summary>
        [Description("-------------------------LOAD CELL CALIBRATION WIZARD")]
        SectionLoadCellCalibrationWizard=182,
        [Description("Load Cell Calibration Wizard")]
        LoadCellCalibrationWizard=183,
        [Description("Load Cell Calibration Wizard Opening Screen")]
        LoadCellCalibrationWizardOpeningScreen=184,
        [Description("Select load cells for calibration")]
        [ScreenNames("LoadCalibration_SelectCartridge")]
        SelectLoadCellsForCalibration=185,
        [Description("Select All")]
        [ScreenNames("LoadCalibration_SelectCartridge")]
        SelectAll=186,
        [Description("Empty the marked load cells, then close the cabinet door")]
        [ScreenNames("LoadCalibration_RemoveCartridge")]
        EmptyTheMarkedLoadCellsThenCloseTheCabinetDoor=187,
        [Description("Cabinet door is closed")]
        [ScreenNames("LoadCalibration_RemoveCartridge","LoadCalibration_RemoveCartridge2","LoadCalibration_InsertCartridge","LoadCalibration_InsertCartridge2","LoadCalibration_Waste")]
        CabinetDoorIsClosed=188,
        [Description("The loadcells marked in red were not emptied, please remove, then close the cabinet door")]
        [ScreenNames("LoadCalibration_RemoveCartridge2")]
        TheLoadcellsMarkedInRedWereNotEmptiedPleaseRemoveThenCloseTheCabinetDoor=189,
        [Description("Insert a new cartridge to the highlighted load cells, then close the cabinet door")]
        [ScreenNames("LoadCalibration_InsertCartridge")]
        InsertANewCartridgeToTheHighlightedLoadCellsThenCloseTheCabinetDoor=190,
        [Description("The cartridges marked in red do not quallify. Please insert a new full cartridge")]
        [ScreenNames("LoadCalibration_InsertCartridge2")]
        TheCartridgesMarkedInRedDoNotQuallifyPleaseInsertANewFullCartridge=191,
        [Description("Place 2 new full cartridges on the waste compartment and close the cabinet door")]
        [ScreenNames("LoadCalibration_Waste","LoadCalibration_InsertCartridge","LoadCalibration_InsertCartridge2")]
        Place2NewFullCartridgesOnTheWasteCompartmentAndCloseTheCabinetDoor=192,
        [Description("Insert FULL (not TissueMatrix) material cartridges in the slots indicated and confirm:")]
        [ScreenNames("LoadCalibration_InsertCartridge")]
        InsertFullNotTissueMaterialCartridges=193,
        [Description("Red indicates that the cartridge is not met all requirements.\nReplace with a FULL (not TissueMatrix) cartridge and confirm:")]
        [ScreenNames("LoadCalibration_InsertCartridge2")]
        RedCartridgeIsNotMetAllRequirementReplaceWithFullNotTissueCartridge=194,
        [Description("Place 2 FULL (not TissueMatrix) material cartridges on the waste platform and confirm:")]
        [ScreenNames("LoadCalibration_Waste","LoadCalibration_InsertCartridge","LoadCalibration_InsertCartridge2")]
        Place2FullNotTissueCartridgesOnTheWasteCompartment=195,
        [Description("Place 1 new full cartridge on the waste compartment and close the cabinet door")]
        [ScreenNames("LoadCalibration_Waste","LoadCalibration_InsertCartridge","LoadCalibration_InsertCartridge2")]
        Place1NewFullCartridgeOnTheWasteCompartmentAndCloseTheCabinetDoor=196,
        [Description("The cartridges are in place")]
        [ScreenNames("LoadCalibration_Waste")]
        TheCartridgesAreInPlace=197,
        [Description("Calibration failed for load cells marked in red")]
        [ScreenNames("LoadCalibration_ResultFail")]
        CalibrationFailedForLoadCellsMarkedInRed=198,
        [Description("Retry Load Cell Calibration?")]
        [ScreenNames("LoadCalibration_ResultFail")]
        RetryLoadCellCalibration=199,
        [Description("Calibration ended successfully")]
        [ScreenNames("LoadCalibration_ResultSuccess")]
        CalibrationEndedSuccessfully=200,
        [Description("Please make sure the waste container is in place.")]
        PleaseMakeSureTheWasteContainerIsInPlace=201,
        [Description("Waste container is in place")]
        WasteContainerIsInPlace=202,
        /// <summary>
        /// The environment settings group runs from 204 to 237. Its members are tagged for
        /// EnvSettingsLanguage, DateTime, HostAndSerial, Network and NetworkStatus screens.
        /// </summary>
        [Description("-------------------------ENVIRONMENT SETTINGS WIZARD")]
        SectionEnvironmentSettingsWizard=203,
        [Description("Environment Settings Wizard")]
        EnvironmentSettingsWizard=204,
        [Description("Environment Settings Wizard Opening Screen")]
        EnvironmentSettingsWizardOpeningScreen=205,
        [Description("Select Language:")]
        [ScreenNames("EnvSettingsLanguage")]
        SelectLanguage=206,
        [Description("Update Data & Time:")]
        [ScreenNames("EnvSettingsDateTime")]
        UpdateDataAndTime=207,
        [Description("Update Printer's Hostname and Serial number:")]
        [ScreenNames("EnvSettingsHostAndSerial")]
        UpdatePrintersHostnameAndSerialNumber=208,
        [Description("Host name")]
        [ScreenNames("EnvSettingsHostAndSerial")]
        HostName=209,
        [Description("Printer serial number")]
        [ScreenNames("EnvSettingsHostAndSerial")]
        PrinterSerialNumber=210,
        [Description("Update Network configuration:")]
        [ScreenNames("EnvSettingsNetwork")]
        UpdateNetworkConfiguration=211,
        [Description("Dynamic")]
        [ScreenNames("EnvSettingsNetwork","EnvSettingsNetworkStatus")]
        Dynamic=212,
        [Description("Static")]
        [ScreenNames("EnvSettingsNetwork","EnvSettingsNetworkStatus")]
        Static=213,
        [Description("Network configuration status:")]
        NetworkConfigurationStatus=214,
        [Description("Network Mode: ")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        NetworkMode=215,
        [Description("Network Status: ")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        NetworkStatus=216,
        [Description("Connected")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Connected=217,
        [Description("AdapterNotFound")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Adapternotfound=218,
        [Description("Disconnected")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Disconnected=219,
        [Description("Network Settings Error: ")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        NetworkSettingsError=220,
        [Description("SucceededNoRebootRequired")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Succeedednorebootrequired=221,
        [Description("SucceededRebootRequired")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Succeededrebootrequired=222,
        [Description("UnknownFailure")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Unknownfailure=223,
        [Description("InvalidSubnetMask")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Invalidsubnetmask=224,
        [Description("InvalidInputParameter")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Invalidinputparameter=225,
        [Description("InvalidIPAddress")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Invalidipaddress=226,
        [Description("InvalidGatewayIPAddress")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Invalidgatewayipaddress=227,
        [Description("UnableToConfigureDhcpService")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Unabletoconfiguredhcpservice=228,
        [Description("IpNotEnabledOnAdapter")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Ipnotenabledonadapter=229,
        [Description("AccessDenied")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Accessdenied=230,
        [Description("DHCPNotEnabledOnAdapter")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Dhcpnotenabledonadapter=231,
        [Description("OtherErrors")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        Othererrors=232,
        [Description("IP address")]
        [ScreenNames("EnvSettingsNetwork","EnvSettingsNetworkStatus")]
        IpAddress=233,
        [Description("Subnet mask")]
        [ScreenNames("EnvSettingsNetwork","EnvSettingsNetworkStatus")]
        SubnetMask=234,
        [Description("Gateway address")]
        [ScreenNames("EnvSettingsNetwork","EnvSettingsNetworkStatus")]
        GatewayAddress=235,
        [Description("Finish Wizard")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        FinishWizard=236,
        [Description("Change Network configuration")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        ChangeNetworkConfiguration=237,
        /// <summary>
        /// The preconditions group covers 239 to 243. Its tags split between
        /// "WizardMechanicalPreconditions" and "WizardMaterialsPreconditions".
        /// </summary>
        [Description("-------------------------WIZARD PRECONDITIONS")]
        SectionWizardPreconditions=238,
        [Description("Following Preconditions are not met")]
        [ScreenNames("WizardMechanicalPreconditions","WizardMaterialsPreconditions")]
        FollowingPreconditionsAreNotMet=239,
        [Description("Service Station PreCond")]
        [ScreenNames("WizardMechanicalPreconditions")]
        ServiceStationPrecond=240,
        [Description("Top Cover PreCond")]
        [ScreenNames("WizardMechanicalPreconditions")]
        TopCoverPrecond=241,
        [Description("Roller Bath PreCond")]
        [ScreenNames("WizardMechanicalPreconditions")]
        RollerBathPrecond=242,
        [Description("Cleanser found")]
        [ScreenNames("WizardMaterialsPreconditions")]
        CleanserFound=243,
        /// <summary>
        /// The generics group, from 245 to 306, holds progress words, door and cover prompts, and
        /// fault messages. None of its members carries a ScreenNames attribute.
        /// </summary>
        [Description("-------------------------GENERICS")]
        SectionGenerics=244,
        [Description("Waiting")]
        Waiting=245,
        [Description("Canceling, please wait")]
        CancelingPleaseWait=246,
        [Description("Purging")]
        Purging=247,
        [Description("Preparing Printer")]
        PreparingPrinter=248,
        [Description("Are you sure?")]
        AreYouSure=249,
        /// <summary>
        /// "5 minutes" is part of the text only. The member name spells it as UpTo5Minutes.
        /// </summary>
        [Description("The process might take up to 5 minutes")]
        TheProcessMightTakeUpTo5Minutes=250,
        [Description("Preparing calibration")]
        PreparingCalibration=251,
        [Description("Verifying wiper")]
        VerifyingWiper=252,
        [Description("Checking door")]
        CheckingDoor=253,
        [Description("Wait for cooling")]
        WaitForCooling=254,
        [Description("Cooling Heads")]
        CoolingHeads=255,
        [Description("Calibrating Cartridges")]
        CalibratingCartridges=256,
        [Description("Heating")]
        Heating=257,
        [Description("Cooling")]
        Cooling=258,
        [Description("Please close the machine Door")]
        PleaseCloseTheMachineDoor=259,
        [Description("Please open service station Bucket")]
        PleaseOpenServiceStationBucket=260,
        [Description("Please close service station Bucket")]
        PleaseCloseServiceStationBucket=261,
        [Description("Please close top cover")]
        PleaseCloseTopCover=262,
        [Description("Please close roller bath")]
        PleaseCloseRollerBath=263,
        [Description("Print has ended, please clear the platter")]
        PrintHasEndedPleaseClearThePlatter=264,
        /// <summary>
        /// PrinterWillShutdownIn1Minute (265) and PrinterIsShuttingDownIn1Minute (268) have
        /// separate values despite their close wording. The later warning DoNotCutOffPower sits
        /// between them at 267.
        /// </summary>
        [Description("Printer will shutdown in 1 minute.")]
        PrinterWillShutdownIn1Minute=265,
        [Description("Press Next to shutdown")]
        PressNextToShutdown=266,
        [Description("Do not cut off power")]
        DoNotCutOffPower=267,
        [Description("Printer is shutting down in 1 minute")]
        PrinterIsShuttingDownIn1Minute=268,
        /// <summary>
        /// This member is an ordinary text like the others. Its value, 269, and its text are all
        /// this type defines.
        /// </summary>
        [Description("The screen is not implemented")]
        TheScreenIsNotImplemented=269,
        [Description("Parameters names in the file are invalid.")]
        ParametersNamesInTheFileAreInvalid=270,
        [Description("Material change was detected:")]
        MaterialChangeWasDetected=271,
        [Description("Continue with new material")]
        ContinueWithNewMaterial=272,
        [Description("Don't continue")]
        DontContinue=273,
        [Description("Error was detected!")]
        ErrorWasDetected=274,
        [Description("UV fans are not in working condition.")]
        UvFansAreNotInWorkingCondition=275,
        [Description("Please check the UV fans or contact customer support for help.")]
        PleaseCheckTheUvFansOrContactCustomerSupportForHelp=276,
        [Description("Wizard will be canceled. Press Next to finish cancellation")]
        WizardWillBeCanceledPressNextToFinishCancellation=277,
        [Description("There is an electronic problem with the UV lamp.")]
        ThereIsAnElectronicProblemWithTheUvLamp=278,
        [Description("UV lamp is over heated, call customer support")]
        UvLampIsOverHeatedCallCustomerSupport=279,
        [Description("UV lamp is not connected, call customer support")]
        UvLampIsNotConnectedCallCustomerSupport=280,
        [Description("Mismatch Slice ID")]
        MismatchSliceId=281,
        [Description("Please contact customer support for help.")]
        PleaseContactCustomerSupportForHelp=282,
        [Description("The wet waste is not in place.")]
        TheWetWasteIsNotInPlace=283,
        [Description("Insert the wet waste container.")]
        InsertTheWetWasteContainer=284,
        [Description("The wet waste is full")]
        TheWetWasteIsFull=285,
        [Description("Empty the wet waste container.")]
        EmptyTheWetWasteContainer=286,
        [Description("The paper is positioned on build tray.")]
        ThePaperIsPositionedOnBuildTray=287,
        [Description("Lock platter when positioning pink paper")]
        LockPlatterWhenPositioningPinkPaper=288,
        [Description("Clear platter, place transparency paper and close the door")]
        ClearPlatterPlaceTransparencyPaperAndCloseTheDoor=289,
        [Description("Transparency paper is positioned on build tray.")]
        TransparencyPaperIsPositionedOnBuildTray=290,
        [Description("Do you see the backlight between PHs to wiper?")]
        DoYouSeeTheBacklightBetweenPhsToWiper=291,
        [Description("Wiper calibration failed")]
        WiperCalibrationFailed=292,
        [Description("Please open the printer door, and examine the print heads.")]
        PleaseOpenThePrinterDoorAndExamineThePrintHeads=293,
        [Description("Print heads are not clean (run Wiper Calibration Wizard)")]
        PrintHeadsAreNotCleanRunWiperCalibrationWizard=294,
        [Description("Empty platter and close door.")]
        EmptyPlatterAndCloseDoor=295,
        [Description("Clear platter and check results.")]
        ClearPlatterAndCheckResults=296,
        [Description("Heads Replacement Shutdown instruction")]
        HeadsReplacementShutdownInstruction=297,
        [Description("LoadCell Calibration Needed")]
        LoadcellCalibrationNeeded=298,
        /// <summary>
        /// Wasteweightsensorisdisconnected and Somecartridgeweightsensorisdisconnected lowercase
        /// every letter after the first, while their texts are normal sentences. Splitting these
        /// names at capital letters would not recover the words.
        /// </summary>
        [Description("Waste weight sensor is disconnected")]
        Wasteweightsensorisdisconnected=299,
        [Description("Some cartridge weight sensor is disconnected")]
        Somecartridgeweightsensorisdisconnected=300,
        [Description("HASP cyclone version invalid")]
        HaspCycloneVersionInvalid=301,
        [Description("HASP serial mismatch")]
        HaspSerialMismatch=302,
        [Description("HASP serial not found")]
        HaspSerialNotFound=303,
        [Description("Thermistors Calibration Needed")]
        ThermistorsCalibrationNeeded=304,
        [Description("Block Flood Sensor Calibration Needed")]
        BlockFloodSensorCalibrationNeeded=305,
        [Description("Print Block Flood detected")]
        PrintBlockFloodDetected=306,
        /// <summary>
        /// The material replacement group runs from 308 up to the preventive maintenance heading at
        /// 355. Most of its members are tagged for "MRWSelectMaterials" and
        /// "MRWSelectMaterialsAfterLongShutdown".
        /// </summary>
        [Description("-------------------------MATERIAL REPLACEMENT WIZARD")]
        SectionMaterialReplacementWizard=307,
        [Description("Materials Replacement Wizard")]
        MaterialsReplacementWizard=308,
        [Description("Material Replacement Wizard Opening Screen")]
        MaterialReplacementWizardOpeningScreen=309,
        [Description("Selected materials are invalid or there is not enough free volume in the waste container.")]
        SelectedMaterialsForReplacementAreInvalidOrWasteIsFull=310,
        [Description("Using this print mode requires installation of the air duct cover.")]
        UsingThisPrintModeRequiresInstallationOfTheAirDuctCover=311,
        [Description("Complete the Preferences and Settings wizard before replacing materials.")]
        PreferencesAndSettingsWizardNeeded=312,
        [Description("For each channel please select new material:")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        ForEachChannelPleaseSelectNewMaterial=313,
        [Description("Please load material cartridges in all the upper bays")]
        [ScreenNames("MRWSelectMaterialsAfterLongShutdown")]
        PleaseLoadMaterialCartridgesInAllTheUpperBays=314,
        [Description("OK")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Ok=315,
        [Description("InternalError")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Internalerror=316,
        [Description("MaterialHistory")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Materialhistory=317,
        [Description("HeadClash")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Headclash=318,
        [Description("MaterialDuplicated")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Materialduplicated=319,
        [Description("AllSkipped")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Allskipped=320,
        [Description("ModeNotSupported")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Modenotsupported=321,
        [Description("Unexpected")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Unexpected=322,
        [Description("LowerUnexpected")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Lowerunexpected=323,
        [Description("UpperUnexpected")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Upperunexpected=324,
        [Description("Insufficient")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Insufficient=325,
        [Description("LowerInsufficient")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Lowerinsufficient=326,
        [Description("UpperInsufficient")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Upperinsufficient=327,
        [Description("Faulty")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Faulty=328,
        [Description("LowerFaulty")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        LowerFaulty=329,
        [Description("UpperFaulty")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        UpperFaulty=330,
        [Description("IncompatibleWithMode")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        IncompatibleWithMode=331,
        /// <summary>
        /// NoChange has no ScreenNames attribute, although its neighbours at 331 and 333 list both
        /// MRW screens. Any lookup by screen identifier will therefore not return it.
        /// </summary>
        [Description("No Change")]
        NoChange=332,
        [Description("Perform HOW")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        PerformHow=333,
        [Description("Denture")]
        [ScreenNames("MRWSelectMaterials")]
        Denture=334,
        [Description("Configuration")]
        [ScreenNames("MRWSelectMaterials")]
        Configuration=335,
        [Description("Select the configuration:")]
        [ScreenNames("MRWSelectMaterials")]
        SelectTheConfiguration=336,
        [Description("No possibility to choose General configuration.")]
        [ScreenNames("MRWSelectMaterials")]
        NoPossibilityToChooseGeneralConfiguration=337,
        [Description("General Dental Materials")]
        [ScreenNames("MRWSelectMaterials")]
        GeneralDentalMaterials=338,
        [Description("TrueDent Denture Material")]
        [ScreenNames("MRWSelectMaterials")]
        TrueDentDentureMaterial=339,
        [Description("TrueDent+ Denture Material")]
        [ScreenNames("MRWSelectMaterials")]
        TrueDentPlusDentureMaterial=340,
        [Description("General")]
        [ScreenNames("MRWSelectMaterials")]
        General=341,
        [Description("TrueDent")]
        [ScreenNames("MRWSelectMaterials")]
        TrueDent=342,
        [Description("TrueDent+")]
        [ScreenNames("MRWSelectMaterials")]
        TrueDentPlus=343,
        [Description("Replacement Time Estimation: ")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        ReplacementTimeEstimation=344,
        [Description("Upper")]
        [ScreenNames("LoadCalibration_SelectCartridge","LoadCalibration_RemoveCartridge","LoadCalibration_RemoveCartridge2","LoadCalibration_InsertCartridge","LoadCalibration_InsertCartridge2","LoadCalibration_ResultFail","LoadCalibration_ResultSuccess","LoadCalibration_Waste","MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Upper=345,
        [Description("Lower")]
        [ScreenNames("LoadCalibration_SelectCartridge","LoadCalibration_RemoveCartridge","LoadCalibration_RemoveCartridge2","LoadCalibration_InsertCartridge","LoadCalibration_InsertCartridge2","LoadCalibration_ResultFail","LoadCalibration_ResultSuccess","LoadCalibration_Waste","MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        Lower=346,
        [Description("Plesae select a material for channel")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        PlesaeSelectAMaterialForChannel=347,
        /// <summary>
        /// The text "Error:::" ends in three colons and is read back exactly as written.
        /// </summary>
        [Description("Error:::")]
        Error=348,
        [Description("Rejection Casue:")]
        RejectionCasue=349,
        [Description("Check that 5 different materials and SUPPORT inserted")]
        CheckThat5DifferentMaterialsAndSupportInserted=350,
        [Description("Prepare 5 different materials and SUPPORT with at least 500g")]
        Prepare5DifferentMaterialsAndSupportWithAtLeast500G=351,
        [Description("Insert 5 different materials and SUPPORT to upper bay only")]
        Insert5DifferentMaterialsAndSupportToUpperBayOnly=352,
        [Description("Move materials cartridges from upper bay to lower bay")]
        MoveMaterialsCartridgesFromUpperBayToLowerBay=353,
        /// <summary>
        /// The text says "2.5 hrs", but the member name ends ...UpTo25Hrs. The decimal point cannot
        /// appear in an identifier, so the name alone does not show the figure.
        /// </summary>
        [Description("When you click Next, the printer will load the materials into the system. This can take up to 2.5 hrs.")]
        WhenYouClickNextThePrinterWillLoadTheMaterialsIntoTheSystemThisCanTakeUpTo25Hrs=354,
        /// <summary>
        /// The preventive maintenance group runs from 356 to 398. It includes the UV LED module
        /// members with the TestName suffix (392 to 398), which sit here rather than in the later
        /// BIT group.
        /// </summary>
        [Description("-------------------------PREVENTIVE MAINTENANCE TASKS")]
        SectionPreventiveMaintenanceTasks=355,
        [Description("Preventive Maintenance Tasks")]
        PreventiveMaintenanceTasks=356,
        [Description("PM wizard Opening Screen General text")]
        PmWizardOpeningScreenGeneralText=357,
        [Description("PM wizard Opening Screen user instructions")]
        PmWizardOpeningScreenUserInstructions=358,
        [Description("PM wizard Opening Screen CSE instructions")]
        PmWizardOpeningScreenCseInstructions=359,
        [Description("Major PM visit")]
        MajorPmVisit=360,
        [Description("Minor PM visit")]
        MinorPmVisit=361,
        [Description("Roller Waste Collector")]
        RollerWasteCollector=362,
        /// <summary>
        /// The trademark sign in this text is a non-ASCII character. The source file's encoding
        /// must keep it, or the text read back changes. The name writes it as Tm.
        /// </summary>
        [Description("ProAero™ Filters")]
        ProaeroTmFilters=363,
        [Description("Major Preventive Maintenance Visit")]
        MajorPreventiveMaintenanceVisit=364,
        [Description("Confirm when done:")]
        ConfirmWhenDone=365,
        [Description("Material pumps replaced *")]
        MaterialPumpsReplaced=366,
        [Description("Material filters replaced *")]
        MaterialFiltersReplaced=367,
        [Description("Roller waste pumps replaced *")]
        RollerWastePumpsReplaced=368,
        /// <summary>
        /// The text starts with leading spaces and an asterisk. The name begins StarThe..., because
        /// an identifier cannot start with '*'.
        /// </summary>
        [Description("         * The counter will be reset when you confirm.")]
        StarTheCounterWillBeResetWhenYouConfirm=369,
        [Description("Vacuum pump replaced")]
        VacuumPumpReplaced=370,
        [Description("         There is no counter for the vacuum pump replacement.")]
        ThereIsNoCounterForTheVacuumPumpReplacement=371,
        [Description("Minor Preventive Maintenance Visit")]
        MinorPreventiveMaintenanceVisit=372,
        [Description("Purge Unit waste pump replaced")]
        PurgeUnitWastePumpReplaced=373,
        [Description("         The counter will be reset when you confirm.")]
        TheCounterWillBeResetWhenYouConfirm=374,
        [Description("Additional Minor PM tasks were performed.")]
        AdditionalMinorPmTasksWerePerformed=375,
        [Description("         Minor PM tasks are listed in the service manual.")]
        MinorPmTasksAreListedInTheServiceManual=376,
        [Description("         They do not have counters.")]
        TheyDoNotHaveCounters=377,
        [Description("Replace the roller waste collector and confirm:")]
        ReplaceTheRollerWasteCollectorAndConfirm=378,
        [Description("Roller waste collector replaced")]
        RollerWasteCollectorReplaced=379,
        [Description("ProAero filters task selection")]
        ProaeroFiltersTaskSelection=380,
        [Description("select task for counter reset")]
        SelectTaskForCounterReset=381,
        [Description("Pre-filter replacement")]
        PreFilterReplacement=382,
        /// <summary>
        /// The \" escapes put literal double quotes around Combined in the text. The name
        /// MainCombinedFilterReplacement drops them.
        /// </summary>
        [Description("Main (\"Combined\") filter replacement")]
        MainCombinedFilterReplacement=383,
        [Description("ProAero™ Pre-filter")]
        ProaeroTmPreFilter=384,
        [Description("Replace ProAero pre-filter and confirm:")]
        ReplaceProaeroPreFilterAndConfirm=385,
        [Description("Pre-filter replaced")]
        PreFilterReplaced=386,
        /// <summary>
        /// The intervals "200 printing hours or 3 months" here and "350 printing hours or 6 months"
        /// at 391 exist only as text. No member value encodes them.
        /// </summary>
        [Description("         Replace every 200 printing hours or 3 months.")]
        ReplaceEvery200PrintingHoursOr3Months=387,
        [Description("ProAero™ Main filter")]
        ProaeroTmMainFilter=388,
        [Description("Replace ProAero main filter and confirm:")]
        ReplaceProaeroMainFilterAndConfirm=389,
        [Description("Main (\"Combined\") filter replaced")]
        MainCombinedFilterReplaced=390,
        [Description("         Replace every 350 printing hours or 6 months (or sooner).")]
        ReplaceEvery350PrintingHoursOr6MonthsOrSooner=391,
        [Description("UV LED Module")]
        UVLEDModuleTestName=392,
        [Description("UV LED Module Preventive Maintenance Opening Screen")]
        UVLEDModulePreventiveMaintenanceOpeningScreenTestName=393,
        [Description("UV LED module replaced")]
        UVLEDModuleReplacedTestName=394,
        [Description("UV LED Module Preventive Maintenance Visit")]
        UVLEDModulePreventiveMaintenanceVisitTestName=395,
        [Description("All related counters will be reset")]
        AllRelatedCountersWillBeResetTestName=396,
        [Description("All major PM tasks were performed")]
        AllMajorPMTasksWerePerformedTestName=397,
        [Description("         Major PM tasks are listed in the service manual")]
        MajorPMTasksAreListedInTheServiceManualTestName=398,
        /// <summary>
        /// The initial printer setup group runs from 400 to 408. The last three members, Succeeded,
        /// Failed and NotRun, are the result words, and all share the "InitialPrinterSetupResult"
        /// tag with the three result labels above them.
        /// </summary>
        [Description("-------------------------INITIAL PRINTER SETUP WIZARD")]
        SectionInitialPrinterSetupWizard=399,
        [Description("Initial Printer Setup")]
        InitialPrinterSetup=400,
        [Description("Initial Printer Setup Wizard Opening Screen")]
        InitialPrinterSetupWizardOpeningScreen=401,
        [Description("Initial Printer Setup results:")]
        [ScreenNames("InitialPrinterSetupResult")]
        InitialPrinterSetupResults=402,
        [Description("Vacuum Sensors Calibration Result: ")]
        [ScreenNames("InitialPrinterSetupResult")]
        VacuumSensorsCalibrationResult=403,
        [Description("Head Filling Calibration Result: ")]
        [ScreenNames("InitialPrinterSetupResult")]
        HeadFillingCalibrationResult=404,
        [Description("Print Head Serial Numbers Save Result: ")]
        [ScreenNames("InitialPrinterSetupResult")]
        PrintHeadSerialNumbersSaveResult=405,
        [Description("Succeeded")]
        [ScreenNames("InitialPrinterSetupResult")]
        Succeeded=406,
        [Description("Failed")]
        [ScreenNames("InitialPrinterSetupResult")]
        Failed=407,
        [Description("Not run")]
        [ScreenNames("InitialPrinterSetupResult")]
        NotRun=408,
        /// <summary>
        /// The wet HOW group runs from 410 to 442. Only EnterMissingNozzlesResults (434) carries a
        /// screen tag of its own, "WetHeadCalibration".
        /// </summary>
        [Description("-------------------------WET HOW")]
        SectionWetHow=409,
        [Description("Wet HOW")]
        WetHowName=410,
        [Description("Wet HOW Opening Screen")]
        WetHowOpeningScreen=411,
        [Description("Locate scale without the cable on the frame borders and close door")]
        LocateScaleWithoutTheCableOnTheFrameBordersAndCloseDoor=412,
        [Description("Scale is located")]
        ScaleIsLocated=413,
        [Description("Connect scale USB and close door")]
        ConnectScaleUsbAndCloseDoor=414,
        [Description("Scale USB is connected")]
        ScaleUsbIsConnected=415,
        [Description("Connection failed. Check scale connection and close door")]
        ConnectionFailedCheckScaleConnectionAndCloseDoor=416,
        [Description("Scale connection checked")]
        ScaleConnectionChecked=417,
        [Description("Place bath on scale and close door")]
        PlaceBathOnScaleAndCloseDoor=418,
        [Description("Bath on scale")]
        BathOnScale=419,
        [Description("Make sure scale is located inside the frame borders, bath on scale and close door")]
        MakeSureScaleIsLocatedInsideTheFrameBordersBathOnScaleAndCloseDoor=420,
        [Description("Scale is located inside the frame borders")]
        ScaleIsLocatedInsideTheFrameBorders=421,
        [Description("Calibration Results")]
        CalibrationResults2=422,
        [Description("Complete following actions:")]
        CompleteFollowingActionsColon=423,
        [Description("Remove the bath from scale and drain it to waste")]
        RemoveTheBathFromScaleAndDrainItToWaste=424,
        [Description("Disconnect scale USB")]
        DisconnectScaleUsb=425,
        [Description("Remove the scale from the tray")]
        RemoveTheScaleFromTheTray=426,
        [Description("Place the empty bath inside the frame borders")]
        PlaceTheEmptyBathInsideTheFrameBorders=427,
        [Description("Remove bath, clear tray and close door")]
        RemoveBathClearTrayAndCloseDoor=428,
        [Description("Bath is removed")]
        BathIsRemoved=429,
        [Description("Tray is cleared")]
        TrayIsCleared=430,
        [Description("Please disconnect scale cable")]
        PleaseDisconnectScaleCable=431,
        [Description("Cable is disconnected")]
        CableIsDisconnected=432,
        [Description("Please open the machine door to cool down")]
        PleaseOpenTheMachineDoorToCoolDown=433,
        [Description("Enter missing nozzles results")]
        [ScreenNames("WetHeadCalibration")]
        EnterMissingNozzlesResults=434,
        [Description("Open the material door and take out the waste container")]
        OpenTheMaterialDoorAndTakeOutTheWasteContainer=435,
        [Description("Open the waste container")]
        OpenTheWasteContainer=436,
        [Description("Close the waste container and put it on the place")]
        CloseTheWasteContainerAndPutItOnThePlace=437,
        [Description("Scale connectivity error")]
        ScaleConnectivityError=438,
        [Description("Bath exceeded the maximum weight. Replace bath.")]
        BathExceededTheMaximumWeightReplaceBath=439,
        [Description("Bath inside frame borders")]
        BathInsideFrameBorders=440,
        [Description("Disconnect the external suction")]
        DisconnectTheExternalSuction=441,
        [Description("Connect the external suction")]
        ConnectTheExternalSuction=442,
        /// <summary>
        /// This heading is followed by members up to 491, including the license wizard texts, with
        /// no new heading until 492.
        /// </summary>
        [Description("-------------------------RELEVANT TO SEVERAL WIZARDS")]
        SectionRelevantToSeveralWizards=443,
        [Description("Waste")]
        [ScreenNames("LoadCalibration_SelectCartridge","LoadCalibration_RemoveCartridge","LoadCalibration_RemoveCartridge2","LoadCalibration_InsertCartridge","LoadCalibration_InsertCartridge2","LoadCalibration_ResultFail","LoadCalibration_ResultSuccess","LoadCalibration_Waste")]
        Waste=444,
        [Description("Select result and press Next to continue")]
        SelectResultAndPressNextToContinue=445,
        [Description("Select and press Next to continue")]
        SelectAndPressNextToContinue=446,
        [Description("Do you wish to run Cleaning Wizard now?")]
        DoYouWishToRunCleaningWizardNow=447,
        [Description("Continue with Pattern Test wizard.")]
        ContinueWithPatternTestWizardDot=448,
        [Description("run cleaning wizard.")]
        RunCleaningWizard=449,
        [Description("Sample")]
        [ScreenNames("HeadCalibration","WetHeadCalibration","PatternTestCheck")]
        Sample=450,
        [Description("Missing nozzles")]
        [ScreenNames("HeadCalibration","WetHeadCalibration","PatternTestCheck")]
        MissingNozzles=451,
        [Description("Print job completed ")]
        PrintJobCompleted=452,
        [Description("Platter is empty.")]
        PlatterIsEmpty=453,
        [Description("File selector")]
        [ScreenNames("FileBrowserInput","FileBrowserInputUSB")]
        FileSelector=454,
        [Description("Check that all the lower bay cartridges removed")]
        CheckThatAllTheLowerBayCartridgesRemoved=455,
        /// <summary>
        /// The percentages 60, 75 and 50 (at 456, 459 and 507) appear in both texts and names. The
        /// names spell out % as Percent, because the sign is not legal in an identifier.
        /// </summary>
        [Description("Check that the waste contain less than 60%")]
        CheckThatTheWasteContainLessThan60Percent=456,
        [Description("Remove the all cartridges - upper and lower bay")]
        RemoveTheAllCartridgesUpperAndLowerBay=457,
        [Description("Remove the all cartridges - lower bay")]
        RemoveTheAllCartridgesLowerBay=458,
        [Description("Check that the waste contain less than 75%")]
        CheckThatTheWasteContainLessThan75Percent=459,
        [Description("Wizard cancelation:")]
        WizardCancelation=460,
        [Description("Continue the wizard.")]
        ContinueTheWizard=461,
        [Description("Cancel the wizard.")]
        CancelTheWizard=462,
        [Description("Check and confirm:")]
        CheckAndConfirm=463,
        [Description("Do and confirm:")]
        DoAndConfirm=464,
        [Description("To perform this procedure, confirm:")]
        ToPerformThisProcedureConfirm=465,
        [Description("Calibration Print has ended, please clear the platter")]
        CalibrationPrintHasEndedPleaseClearThePlatter=466,
        [Description("Check that all material cartridges inserted to lower bay")]
        CheckThatAllMaterialCartridgesInsertedToLowerbay=467,
        [Description("Check that all upper bay cartridges removed")]
        CheckThatAllUpperBayCartridgesRemoved=468,
        [Description("Major Preventive Maintenance Opening Screen")]
        MajorPreventiveMaintenanceOpeningScreen=469,
        [Description("Minor Preventive Maintenance Opening Screen")]
        MinorPreventiveMaintenanceOpeningScreen=470,
        [Description("PM ProAero Main filter Maintenance Opening Screen")]
        PMProAeroMainfilterMaintenanceOpeningScreen=471,
        [Description("PM ProAero Pre-filter Maintenance Opening Screen")]
        PMProAeroPreFilterMaintenanceOpeningScreen=472,
        [Description("ProAero Filters Maintenance Opening Screen")]
        ProAeroFiltersMaintenanceOpeningScreen=473,
        [Description("Remove All Cartridges")]
        RemoveAllCartridges=474,
        [Description("Replace the pre-filter and confirm:")]
        ReplaceThePreFilterAndConfirm=475,
        [Description("Roller Waste Collector Opening Screen")]
        RollerWasteCollectorOpeningScreen=476,
        [Description("The platter is clear.")]
        ThePlatterIsClear=477,
        [Description("Would you like to perform license actions?")]
        WouldYouLikeToPerformLicenseActions=478,
        [Description("Perform license actions")]
        PerformLicenseActions=479,
        [Description("License Wizard")]
        LicenseWizard=480,
        [Description("License Wizard Opening Screen")]
        LicenseWizardOpeningScreen=481,
        [Description("Load a license file")]
        LoadALicenseFile=482,
        [Description("Export your current license file")]
        ExportYourCurrentLicenseFile=483,
        [Description("Select your V2C file")]
        SelectYourV2CFile=484,
        [Description("Failed to load license file")]
        FailedToLoadLicenseFile=485,
        [Description("The system will now restart")]
        TheSystemWillNowRestart=486,
        [Description("USB drive is not connected, connect a drive and retry or cancel")]
        UsbDriveIsNotConnectedConnectADriveAndRetryOrCancel=487,
        [Description("Insert USB drive and press next")]
        InsertUSBDriveAndPressNext=488,
        /// <summary>
        /// Values 489 to 491 form a three-member prompt. The APPROVE and RECHECK endings are kept
        /// exactly as written and are the only difference between the two option names.
        /// </summary>
        [Description("Input approval:")]
        WizardGeneralScreenForInputApproval=489,
        [Description("Approve and continue the wizard.")]
        WizarGeneralScreenForInputApprovalFirstOptionAPPROVE=490,
        [Description("Recheck the values.")]
        WizarGeneralScreenForInputApprovalFirstOptionRECHECK=491,
        /// <summary>
        /// This heading at 492 is followed by every member up to 577 before the next heading. That
        /// span includes texts about cartridges, HASP, gateway settings, tray height and Z start
        /// calibration.
        /// </summary>
        [Description("-------------------------LONG SHUTDOWN WIZARD FOR SINGLE BAY")]
        SectionLongShutdownForSingleBayWizard=492,
        [Description("Load cleaning fluid cartridges in all slots, containing at least 250 grams each.")]
        InsertAllCleansersForArbel=493,
        [Description("Check that all cartridges are cleansers")]
        CheckThatAllCartridgesAreCleansers=494,
        [Description("Take out the waste container")]
        TakeOutTheWasteContainer=495,
        [Description("Return the waste container back to its place")]
        ReturnTheWasteContainerBackToItsPlace=496,
        [Description("The metal weight is on the waste platform")]
        [ScreenNames("LoadCalibration_Waste")]
        TheMetalWeightIsOnTheWastePlatform=497,
        [Description("Place metal weight in the waste platform and confirm")]
        [ScreenNames("LoadCalibration_Waste","LoadCalibration_InsertCartridge","LoadCalibration_InsertCartridge2")]
        PlaceMetalWeightInTheWastePlatformAndConfirm=498,
        [Description("Performing Purge")]
        PerformingPurge=499,
        [Description("Draining")]
        Draining=500,
        [Description("Emptying")]
        Emptying=501,
        [Description("Filling")]
        Filling=502,
        [Description("For each channel please select new material (no materials cabinet):")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        ForEachChannelPleaseSelectNewMaterialNoMaterialsCabinet=503,
        [Description("Please load material cartridges in all bays")]
        [ScreenNames("MRWSelectMaterialsAfterLongShutdown")]
        PleaseLoadMaterialCartridgesInAllBays=504,
        [Description("Select the print mode:")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        MRWInstructionSelectThePrintMode=505,
        [Description("NoCommonWorkingPoint")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        NoCommonWorkingPoint=506,
        [Description("Check that the waste contain less than 50%")]
        CheckThatTheWasteContainLessThan50Percent=507,
        [Description("Waste level is too high, please replace the waste container")]
        WasteLevelIsTooHighPleaseReplaceTheWasteContainer=508,
        [Description("The system will now shut down")]
        TheSystemWillNowShutDown=509,
        [Description("Waste weight sensor calibration is out of range.\nMake sure you use 2 new cartridges without its box and repeat the calibration.\nContact customer care is persists")]
        [ScreenNames("LoadCalibration_Waste")]
        WasteWeightSensorCalibrationIsOutOfRangePleaseMakeSureYouUse2NewCartridges=510,
        [Description("The waste weight sensor calibration is out of range.\nPlace 2 unused (not TissueMatrix) cartridges without the box on the tray and repeat the calibration.\nIf the problem persists, contact customer support.")]
        [ScreenNames("LoadCalibration_Waste")]
        WasteWeightSensorCalibrationIsOutOfRangePleaseMakeSureYouUse2NewNotTissueCartridges=511,
        [Description("Waste weight sensor calibration is out of range.\nMake sure you use 1 new cartridge without its box and repeat the calibration.\nContact customer care is persists")]
        [ScreenNames("LoadCalibration_Waste")]
        WasteWeightSensorCalibrationIsOutOfRangePleaseMakeSureYouUse1NewCartridge=512,
        [Description("Waste weight sensor calibration is out of range.\nMake sure you use metal weight in the waste platform and repeat the calibration.\nContact customer care is persists")]
        [ScreenNames("LoadCalibration_Waste")]
        WasteWeightSensorCalibrationIsOutOfRangePleaseMakeSureYouUse2MetalWeight=513,
        [Description("Initial Printer Setup Wizard Needed")]
        InitialPrinterSetupWizardNeeded=514,
        [Description("Hasp Update Version Wizard")]
        HaspUpdateVersionWizard=515,
        [Description("Hasp Update Version Wizard Opening Screen")]
        HaspUpdateVersionWizardOpeningScreen=516,
        [Description("Choose again")]
        ChooseAgain=517,
        [Description("Scale readings are unstable")]
        ScaleStabilizationError=518,
        [Description("Check that all material cartridges inserted")]
        CheckThatAllMaterialCartridgesInserted=519,
        [Description("Load cleaning fluid cartridges in all slots, containing at least 500 grams each.")]
        InsertAllCleansersForSolvato4KG=520,
        [Description("Place cartridges and ensure sufficient free volume in \nthe waste container")]
        [ScreenNames("MRWPlaceMaterials")]
        InsertMRWCartridgesForSolvato4KGPlacementPage=521,
        /// <summary>
        /// The \n followed by spaces puts "approximately 30 minutes." on an indented second line.
        /// The matching note at 523 has the same layout with "2 hours".
        /// </summary>
        [Description("Note: After you click Next, the pumps run for\n    approximately 30 minutes.")]
        ShutdownLongWithAllRemoved4KGTimeNote=522,
        [Description("Note: After you click Next, the pumps run for\n    approximately 2 hours.")]
        ShutdownLongWithCleansers4KGTimeNote=523,
        [Description("Connect Gateway")]
        [ScreenNames("EnvSettingsNetwork")]
        ConnectGateway=524,
        [Description("Offline Activation Key")]
        [ScreenNames("EnvSettingsNetwork")]
        OfflineActivationKey=525,
        [Description("Disable")]
        [ScreenNames("EnvSettingsNetwork")]
        Disable=526,
        [Description("Remove")]
        [ScreenNames("EnvSettingsNetwork")]
        Remove=527,
        [Description("Important: Gateway configurations will be removed.")]
        [ScreenNames("EnvSettingsNetwork")]
        WarningGatewayConfigWillBeRemoved=528,
        [Description("Gateway Address / Name")]
        [ScreenNames("EnvSettingsNetwork")]
        GatewayAddressOrName=529,
        [Description("Activation Key")]
        [ScreenNames("EnvSettingsNetwork")]
        ActivationKey=530,
        [Description("Connectivity configuration")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        ConnectivityConfiguration=531,
        [Description("Gateway Connected:")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        GatewayConnected=532,
        [Description("Offline Activation")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        OfflineActivation=533,
        [Description("Gateway Connection Failure. Try again:")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        GatewayConnectionFailure=534,
        [Description("Activation Key Error")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        ActivationKeyError=535,
        [Description("Gateway Connection Disabled:")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        GatewayConnectionDisabled=536,
        [Description("Gateway Configuration Removed")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        GatewayConfigurationRemoved=537,
        [Description("Gateway Error")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        GatewayError=538,
        [Description("This printer already has a gateway registered.")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        ThisPrinterAlreadyHasAGatewayRegistered=539,
        [Description("Printer not recognized. Contact customer support.")]
        [ScreenNames("EnvSettingsNetworkStatus")]
        PrinterNotRecognized=540,
        [Description("Tray Height Adjustment Wizard")]
        TrayHeightAdjustmentWizard=541,
        [Description("Tray Height Adjustment Wizard Opening Screen")]
        TrayHeightAdjustmentWizardOpeningScreen=542,
        [Description("Return tray height to default position?")]
        ReturnTrayHeightToDefaultPosition=543,
        [Description("Finish wizard without any change?")]
        FinishWizardWithoutAnyChange=544,
        [Description("Continue job printing without tray height adjustment")]
        ContinueJobPrintingWithoutTrayHeightAdjustment=545,
        /// <summary>
        /// The text holds single quotes around 'print on' and two \n breaks, each followed by a
        /// space. The three lines read back therefore begin with " the roller" and " If not" after
        /// the first.
        /// </summary>
        [Description("Check to see if the 'print on' model on the tray is touching \n the roller, while rotating the tray.\n If not, continue the wizard.")]
        PrintOnRoller=546,
        [Description("Continue the wizard")]
        ContinueTheWizardWithoutPoint=547,
        [Description("Finish the wizard and save the tray position")]
        FinishTheWizardAndSaveThePlatterPosition=548,
        [Description("Return tray to the original position")]
        ReturnToTheOriginalPlatterPosition=549,
        [Description("Manual tray height adjustment")]
        ManualTrayHeightAdjustment=550,
        [Description("Immediate stop in case of a collision")]
        ImmediateStopInCaseOfCollision=551,
        [Description("Measure Model Height screen text [mm]")]
        [ScreenNames("TrayHeightAdjustment_MeasuredModelHeight")]
        MeasuredModelHeightScreenTextMm=552,
        [Description("Adjust Tray Position screen text [mm]")]
        [ScreenNames("TrayHeightAdjustment_FixPlatterPosition")]
        AdjustPlatterPositionScreenTextMm=553,
        [Description("Check Tray Height Before Print")]
        CheckTrayHeightBeforePrint=554,
        [Description("Check Tray Height Before Print Opening Screen")]
        CheckTrayHeightBeforePrintOpeningScreen=555,
        [Description("Return tray to the original position and then print")]
        ReturnToTheOriginalPlatterPositionAndThenPrint=556,
        [Description("Print in lower tray position")]
        PrintInLowerPlatterPosition=557,
        /// <summary>
        /// The THAW prefix on 558 to 561 is used as it stands. The texts are short field labels and
        /// a one-word "STOP".
        /// </summary>
        [Description("Total Height [mm]:")]
        THAWTotalHeightMM=558,
        [Description("Confirm Total Height [mm]:")]
        THAWConfirmTotalHeightMM=559,
        [Description("Tray Position [mm]:")]
        THAWTrayPositionMm=560,
        [Description("STOP")]
        THAWImmediateStop=561,
        [Description("Automatic tray height adjustment")]
        AutomaticTrayHeightAdjustment=562,
        [Description("Cannot calibrate the tray height for the entered model height. Remeasure the total height of model and try again.")]
        RemeasureModelHeight=563,
        [Description("All models and jigs are in place")]
        AllModelsAndJigsAreInPlace=564,
        [Description("Models or jigs are not in place")]
        ModelsOrJigsAreNotInPlace=565,
        [Description("Are the models situated?")]
        AreTheModelsSituated=566,
        [Description("Wizard aborted. Please re-run before printing.")]
        WizardAbortedPleaseReRunBeforePrinting=567,
        /// <summary>
        /// This long warning is a single line of text with no \n breaks.
        /// </summary>
        [Description("Important: Long Shutdown requires a service engineer to restart the printer. Select a different Shutdown option, or contact Brisavia support to schedule a service visit for the date when you intend to turn on the printer.")]
        WarningLongShutdownRequiresServiceEngineerToRestart=568,
        [Description("Z Start Calibration")]
        ZStartCalibration=569,
        [Description("Z Start Calibration Opening Screen")]
        ZStartCalibrationOpeningScreen=570,
        [Description("Please note that if the gap between the two values is too large, there might be a problem and it's recommended to validate the proper position by running wizard again or to calibrate manually.")]
        ZStartCalibrationResultsNote=571,
        [Description("Save new parameter")]
        SaveNewParameter=572,
        [Description("Keep original parameter")]
        KeepOriginalParameter=573,
        [Description("Run wizard again")]
        RunWizardAgain=574,
        [Description("Wizard aborted. Exceeded the maximum tray position.")]
        WizardAbortedExceededMaximumTrayPosition=575,
        [Description("Original Z Start position:")]
        [ScreenNames("ZStartCalibration_DisplayOriginalAndNewValues")]
        OriginalZStartPosition=576,
        [Description("New Z Start position:")]
        [ScreenNames("ZStartCalibration_DisplayOriginalAndNewValues")]
        NewZStartPosition=577,
        /// <summary>
        /// The BIT group starts at 578, the last heading, and runs to the end of the enum at 643.
        /// It mixes test names, test statuses and later additions from other wizards.
        /// </summary>
        [Description("-------------------------BIT")]
        SectionBit=578,
        [Description("Bit Opening Screen")]
        BitOpeningScreen=579,
        [Description("Bit")]
        Bit=580,
        [Description("Select one of the following:")]
        SelectOneOfTheFollowing=581,
        [Description("Continue the test(s).")]
        ContinueTheTests=582,
        [Description("Cancel the test(s).")]
        CancelTheTests=583,
        [Description("Select the tests to run:")]
        SelectTheTestsToRun=584,
        [Description("Close front door")]
        CloseFrontDoorWarning=585,
        [Description("Diagnostic test results:")]
        DiagnosticTestResults=586,
        [Description("Testing...")]
        TestingLabel=587,
        /// <summary>
        /// The text holds the literal tokens %1 and %2. Nothing in this type replaces them, so
        /// reading the attribute returns them unfilled.
        /// </summary>
        [Description("Completed test number %1 of %2")]
        CompletedTestNumberProgressMessage=588,
        [Description("Finalizing...")]
        FinalizingLabel=589,
        /// <summary>
        /// The four test status words, Skipped, Abort, Pass and Fail, sit at 590 to 593 in that
        /// order.
        /// </summary>
        [Description("Skipped")]
        SkippedTestStatus=590,
        [Description("Abort")]
        AbortTestStatus=591,
        [Description("Pass")]
        PassTestStatus=592,
        [Description("Fail")]
        FailTestStatus=593,
        [Description("Parameters")]
        ParametersTestName=594,
        [Description("Firmware Parameters")]
        FirmwareParametersTestName=595,
        [Description("Validity of Database Parameters")]
        ValidityOfDatabaseParametersTestName=596,
        [Description("Calibration Parameters")]
        CalibrationParametersTestName=597,
        [Description("Print Block Heater 0 (Right)")]
        PrintBlockHeater0RightTestName=598,
        [Description("Print Block Heater 1 (Left)")]
        PrintBlockHeater1LeftTestName=599,
        /// <summary>
        /// The print head heater names run 0 to 5 at values 600 to 605, so the heater number is the
        /// value minus 600. For example, heater 3 is 603. The two print block heaters just above,
        /// at 598 and 599, are numbered 0 and 1.
        /// </summary>
        [Description("Print Head Heater 0")]
        PrintHeadHeater0TestName=600,
        [Description("Print Head Heater 1")]
        PrintHeadHeater1TestName=601,
        [Description("Print Head Heater 2")]
        PrintHeadHeater2TestName=602,
        [Description("Print Head Heater 3")]
        PrintHeadHeater3TestName=603,
        [Description("Print Head Heater 4")]
        PrintHeadHeater4TestName=604,
        [Description("Print Head Heater 5")]
        PrintHeadHeater5TestName=605,
        [Description("Preheater Heater")]
        PreheaterHeaterTestName=606,
        /// <summary>
        /// The cleaning cartridge minimums in text are 125 grams here, 250 grams at 493 and 500
        /// grams at 520. Each sits in a separate member, and no value encodes the amount.
        /// </summary>
        [Description("Load cleaning fluid cartridges in all slots, containing at least 125 grams each.")]
        LoadCleaningFluidCartridgesInAllSlots=607,
        [Description("The language selected will be applied after this wizard is completed.")]
        ChangeLanguageNote=608,
        [Description("Material Delivery System")]
        MaterialDeliverySystemTestName=609,
        [Description("Level Sensors")]
        LevelSensorsTestName=610,
        [Description("Block Draining")]
        BlockDrainingTestName=611,
        [Description("Block Filling")]
        BlockFillingTestName=612,
        [Description("Advanced Options")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        AdvancedOptions=613,
        [Description("Replace Without Flush")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        ReplaceWithoutFlush=614,
        [Description("Warning (for Service Engineer): material replacement will be done without consumption")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        ReplaceWithoutFlushWarningForSE=615,
        [Description("Warning (for Operator): material replacement will be done without consumption")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        ReplaceWithoutFlushWarningForOperator=616,
        [Description("Warning (for Service Engineer): the reason why material replacement without consumption is unavailable")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        UnavailabilityReasonForReplaceWithoutFlushWarningForSE=617,
        [Description("Warning (for Operator): the reason why material replacement without consumption is unavailable")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        UnavailabilityReasonForReplaceWithoutFlushWarningForOperator=618,
        [Description("Select the operation:")]
        SelectTheOperation=619,
        [Description("Reset SW Version in HASP")]
        ResetSwVersionInHasp=620,
        [Description("Delete Backup Storage in HASP")]
        DeleteBackupStorageInHasp=621,
        [Description("Are you sure that you want to reset the SW version in HASP?")]
        AreYouSureToResetSwVersionInHasp=622,
        [Description("Are you sure that you want to delete the backup storage in HASP?")]
        AreYouSureToDeleteBackupStorageInHasp=623,
        [Description("Yes, confirm selection")]
        YesConfirmSelection=624,
        [Description("No, change selection")]
        NoChangeSelection=625,
        [Description("Print Dynamic Nozzle Test (with roller and with carpet)")]
        PrintDynamicNozzleTestWithRollerWithCarpet=626,
        [Description("Print Dynamic Nozzle Test (without roller and with carpet)")]
        PrintDynamicNozzleTestWithoutRollerWithCarpet=627,
        [Description("Partial Material Replacement")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        PartialMaterialReplacement=628,
        [Description("Warning: explanation about partial material replacement")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        WarningExplanationAboutPartialMaterialReplacement=629,
        [Description("Warning: the reason why partial material replacement is unavailable")]
        [ScreenNames("MRWSelectMaterials","MRWSelectMaterialsAfterLongShutdown")]
        WarningTheReasonWhyPartialMaterialReplacementIsUnavailable=630,
        [Description("Collect Service Data")]
        CollectServiceData=631,
        [Description("Collect Service Data Opening Screen")]
        CollectServiceDataOpeningScreen=632,
        [Description("Select service data to be collected:")]
        [ScreenNames("CollectServiceData_SelectData")]
        SelectServiceDataToBeCollected=633,
        [Description("Printer Software Service Data")]
        [ScreenNames("CollectServiceData_SelectData")]
        PrinterSoftwareServiceData=634,
        [Description("Job Manager Service Data")]
        [ScreenNames("CollectServiceData_SelectData")]
        JobManagerServiceData=635,
        [Description("Print Job History Service Data")]
        [ScreenNames("CollectServiceData_SelectData")]
        PrintJobHistoryServiceData=636,
        [Description("Select location to save the zip file:")]
        [ScreenNames("CollectServiceData_SelectLocationForZipFile")]
        SelectLocationToSaveZipFile=637,
        [Description("USB Flash Drive")]
        [ScreenNames("CollectServiceData_SelectLocationForZipFile")]
        UsbFlashDrive=638,
        [Description("Windows Desktop Folder")]
        [ScreenNames("CollectServiceData_SelectLocationForZipFile")]
        WindowsDesktopFolder=639,
        [Description("No space on device.")]
        [ScreenNames("CollectServiceData_ResultFail")]
        NoSpaceOnDevice=640,
        [Description("No USB drive connected.")]
        [ScreenNames("CollectServiceData_ResultFail")]
        NoUsbDriveConnected=641,
        [Description("Internal error during data collection.")]
        [ScreenNames("CollectServiceData_ResultFail")]
        InternalErrorDuringDataCollection=642,
        /// <summary>
        /// ItCanTakeAWhile at 643 is the highest value. The comma after it is legal in C# and lets
        /// a new member, which would take 644, be appended without editing this line.
        /// </summary>
        [Description("It can take a while")]
        ItCanTakeAWhile=643,
    }


}
