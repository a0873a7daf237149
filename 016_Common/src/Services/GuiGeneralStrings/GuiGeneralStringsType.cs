/*
 * Holds the fixed English texts for general on-screen strings as a single enum with no logic of
 * its own. Each member has a System.ComponentModel Description attribute with its display text,
 * and some members also carry a ScreenNames attribute from Common.Utilities that lists screen
 * identifiers as plain strings. Attributes can only be read back by reflecting over the enum's
 * fields, and a member's name and its Description often differ in spacing, case and punctuation.
 * Members whose Description starts with a run of dashes mark groups but are ordinary members with
 * their own values. No member sets an explicit value, so each takes the next integer in
 * declaration order, starting at zero.
 */
using System.ComponentModel;
using Common.Utilities;

namespace Common.Services.GuiGeneralStrings
{
    /// <summary>
    /// The underlying type is the default int and every value is implicit, so a member's number is
    /// its position: inserting or removing a member anywhere shifts the value of every member below
    /// it. Code that stores, sends or compares these values as numbers would see them change after
    /// any such edit. Appending at the very end is the only edit that leaves existing values as
    /// they are.
    /// </summary>
    public enum GuiGeneralStringsType
    {
        /// <summary>
        /// SectionCommon is the first member, so it has value 0. That makes it what
        /// default(GuiGeneralStringsType) and any unassigned field of this type hold, not None. Its
        /// dashed Description is the same pattern every group marker uses.
        /// </summary>
        [Description("--------------------------COMMON")]
        SectionCommon,

        /// <summary>
        /// None has value 1 because SectionCommon comes before it. Its ScreenNames list has twelve
        /// entries: the two head status screens, the eight LoadCalibration screens and both
        /// MRWSelectMaterials screens. The compiler does not check these strings against anything,
        /// so a misspelt screen name still builds.
        /// </summary>
        [Description("None")]
        [ScreenNames("HeadStatus", "HeadPreStatus", "LoadCalibration_SelectCartridge", "LoadCalibration_RemoveCartridge", "LoadCalibration_RemoveCartridge2", "LoadCalibration_InsertCartridge", "LoadCalibration_InsertCartridge2", "LoadCalibration_ResultFail", "LoadCalibration_ResultSuccess", "LoadCalibration_Waste", "MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        None,

        /// <summary>
        /// Wait, Unknown, Back and Level have values 2 to 5 and carry only a Description. For a
        /// member with no ScreenNames, Attribute.GetCustomAttribute asked for that attribute
        /// returns null rather than an empty list, so callers must handle a missing attribute.
        /// </summary>
        [Description("Wait")]
        Wait,

        [Description("Unknown")]
        Unknown,

        [Description("Back")]
        Back,

        [Description("Level")]
        Level,

        /// <summary>
        /// No (value 6) and Yes (value 7) each list a single screen, LoadCalibration_ResultFail.
        /// That screen also appears in the longer lists on None, the M and S members and
        /// Undetermined, so it is named by more members than any of its neighbours.
        /// </summary>
        [Description("No")]
        [ScreenNames("LoadCalibration_ResultFail")]
        No,

        [Description("Yes")]
        [ScreenNames("LoadCalibration_ResultFail")]
        Yes,

        /// <summary>
        /// Cancel lists only the two MRWSelectMaterials screens. Accept and every ModeName member
        /// further down list the same pair, each as its own literal array, so editing one list
        /// leaves the others unchanged.
        /// </summary>
        [Description("Cancel")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        Cancel,

        /// <summary>
        /// Error, Calibration and Stop have values 9 to 11 and carry only a Description that
        /// matches their name.
        /// </summary>
        [Description("Error")]
        Error,

        [Description("Calibration")]
        Calibration,

        [Description("Stop")]
        Stop,

        /// <summary>
        /// M1 through M5 and S are declared one after another, so they take values 12 to 17 in
        /// steps of one. Any arithmetic from M1's value to reach the others holds only while
        /// nothing is inserted between them. Each of the six repeats the same eleven screen names:
        /// both MRWSelectMaterials screens, the eight LoadCalibration screens and
        /// WizardMaterialsPreconditions.
        /// </summary>
        [Description("M1")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown", "LoadCalibration_SelectCartridge", "LoadCalibration_RemoveCartridge", "LoadCalibration_RemoveCartridge2", "LoadCalibration_InsertCartridge", "LoadCalibration_InsertCartridge2", "LoadCalibration_ResultFail", "LoadCalibration_ResultSuccess", "LoadCalibration_Waste", "WizardMaterialsPreconditions")]
        M1,

        /// <summary>
        /// Same eleven-entry ScreenNames list as M1, written out again; M2 has value 13.
        /// </summary>
        [Description("M2")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown", "LoadCalibration_SelectCartridge", "LoadCalibration_RemoveCartridge", "LoadCalibration_RemoveCartridge2", "LoadCalibration_InsertCartridge", "LoadCalibration_InsertCartridge2", "LoadCalibration_ResultFail", "LoadCalibration_ResultSuccess", "LoadCalibration_Waste", "WizardMaterialsPreconditions")]
        M2,

        /// <summary>
        /// Same list again; M3 has value 14, two above M1.
        /// </summary>
        [Description("M3")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown", "LoadCalibration_SelectCartridge", "LoadCalibration_RemoveCartridge", "LoadCalibration_RemoveCartridge2", "LoadCalibration_InsertCartridge", "LoadCalibration_InsertCartridge2", "LoadCalibration_ResultFail", "LoadCalibration_ResultSuccess", "LoadCalibration_Waste", "WizardMaterialsPreconditions")]
        M3,

        /// <summary>
        /// Same list again; M4 has value 15.
        /// </summary>
        [Description("M4")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown", "LoadCalibration_SelectCartridge", "LoadCalibration_RemoveCartridge", "LoadCalibration_RemoveCartridge2", "LoadCalibration_InsertCartridge", "LoadCalibration_InsertCartridge2", "LoadCalibration_ResultFail", "LoadCalibration_ResultSuccess", "LoadCalibration_Waste", "WizardMaterialsPreconditions")]
        M4,

        /// <summary>
        /// Same list again; M5 has value 16.
        /// </summary>
        [Description("M5")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown", "LoadCalibration_SelectCartridge", "LoadCalibration_RemoveCartridge", "LoadCalibration_RemoveCartridge2", "LoadCalibration_InsertCartridge", "LoadCalibration_InsertCartridge2", "LoadCalibration_ResultFail", "LoadCalibration_ResultSuccess", "LoadCalibration_Waste", "WizardMaterialsPreconditions")]
        M5,

        /// <summary>
        /// S has value 17, the last of the six consecutive members from M1. Its Description is the
        /// single letter and matches its name.
        /// </summary>
        [Description("S")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown", "LoadCalibration_SelectCartridge", "LoadCalibration_RemoveCartridge", "LoadCalibration_RemoveCartridge2", "LoadCalibration_InsertCartridge", "LoadCalibration_InsertCartridge2", "LoadCalibration_ResultFail", "LoadCalibration_ResultSuccess", "LoadCalibration_Waste", "WizardMaterialsPreconditions")]
        S,

        /// <summary>
        /// Accept has value 18 and lists the same two MRWSelectMaterials screens as Cancel.
        /// </summary>
        [Description("Accept")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        Accept,

        /// <summary>
        /// Undetermined lists ten screens, the same ones in the same order as None but without
        /// HeadStatus and HeadPreStatus.
        /// </summary>
        [Description("Undetermined")]
        [ScreenNames("LoadCalibration_SelectCartridge", "LoadCalibration_RemoveCartridge", "LoadCalibration_RemoveCartridge2", "LoadCalibration_InsertCartridge", "LoadCalibration_InsertCartridge2", "LoadCalibration_ResultFail", "LoadCalibration_ResultSuccess", "LoadCalibration_Waste", "MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        Undetermined,

        [Description("Cleaning")]
        Cleaning,

        /// <summary>
        /// The Description "Service Station" has a space that the member name lacks. Throughout the
        /// file, on-screen wording is found by searching the Description strings, not the member
        /// names.
        /// </summary>
        [Description("Service Station")]
        ServiceStation,

        /// <summary>
        /// SystemState is the second group marker and has value 22: Accept 18, Undetermined 19,
        /// Cleaning 20, ServiceStation 21. Like UserActions, JobDetails and JobOperations, its name
        /// has no Section prefix, so only the dashed Description reliably marks a group.
        /// </summary>
        [Description("-------------------------SYSTEM STATE")]
        SystemState,

        /// <summary>
        /// Idle through Busy are ten labels with values 23 to 32. Nothing in this file links them
        /// to any actual printer state; they are text keys only.
        /// </summary>
        [Description("Idle")]
        Idle,

        [Description("Ready")]
        Ready,

        [Description("Printing")]
        Printing,

        [Description("Preparing")]
        Preparing,

        [Description("Service")]
        Service,

        /// <summary>
        /// PowerUp, FirmwareUpgrade and SoftwareUpgrade show two-word texts built from the split
        /// name.
        /// </summary>
        [Description("Power Up")]
        PowerUp,

        [Description("Firmware Upgrade")]
        FirmwareUpgrade,

        [Description("Software Upgrade")]
        SoftwareUpgrade,

        [Description("Shutdown")]
        Shutdown,

        [Description("Busy")]
        Busy,

        /// <summary>
        /// UserActions marks the group of interaction-style labels that follows, with value 33.
        /// </summary>
        [Description("-------------------------USER ACTIONS")]
        UserActions,

        /// <summary>
        /// The six Blocking and NonBlocking members differ only in which of OK and Cancel they
        /// name. Their texts spell out the combination, for example "Non Blocking no OK no Cancel"
        /// for NonBlockingNoOkNoCancel.
        /// </summary>
        [Description("Blocking OK Only")]
        BlockingOkOnly,

        [Description("Blocking Cancel Only")]
        BlockingCancelOnly,

        [Description("Blocking OK and Cancel")]
        BlockingOkAndCancel,

        [Description("Non Blocking no OK no Cancel")]
        NonBlockingNoOkNoCancel,

        [Description("Non Blocking OK Only")]
        NonBlockingOkOnly,

        [Description("Non Blocking Cancel Only")]
        NonBlockingCancelOnly,

        /// <summary>
        /// YesOrNo through SelectSingleHead are the remaining interaction labels. Their texts are
        /// word-split forms of the names, for example "Enter Value and Continue".
        /// </summary>
        [Description("Yes or No")]
        YesOrNo,

        [Description("Select from List")]
        SelectFromList,

        [Description("Enter Value and Continue")]
        EnterValueAndContinue,

        [Description("Enter Parameter and Continue")]
        EnterParameterAndContinue,

        [Description("Select Channels")]
        SelectChannels,

        [Description("Select Heads")]
        SelectHeads,

        [Description("Select Single Channel")]
        SelectSingleChannel,

        [Description("Select Single Head")]
        SelectSingleHead,

        /// <summary>
        /// JobDetails marks the job detail labels.
        /// </summary>
        [Description("-------------------------JOB DETAILS")]
        JobDetails,

        /// <summary>
        /// Status shows "Status:" with a colon. StatusParam further down shows "Status" without
        /// one, so the two are separate members with separate texts.
        /// </summary>
        [Description("Status:")]
        Status,

        [Description("Duration")]
        Duration,

        [Description("End Time")]
        EndTime,

        [Description("Author")]
        Author,

        [Description("Consumed")]
        Consumed,

        [Description("Estimated")]
        Estimated,

        /// <summary>
        /// The text "Slices printed / total" contains a slash, which the member name drops.
        /// </summary>
        [Description("Slices printed / total")]
        SlicesPrintedTotal,

        [Description("Ready To Print")]
        ReadyToPrint,

        [Description("Load File")]
        LoadFile,

        [Description("Play Job")]
        PlayJob,

        /// <summary>
        /// Done shows "DONE" in capitals, unlike the mixed-case texts around it.
        /// </summary>
        [Description("DONE")]
        Done,

        /// <summary>
        /// JobOperations marks the four job action labels Resume, Print, Delete and Reprint.
        /// </summary>
        [Description("-------------------------JOB OPERATIONS")]
        JobOperations,

        [Description("Resume")]
        Resume,

        [Description("Print")]
        Print,

        [Description("Delete")]
        Delete,

        [Description("Reprint")]
        Reprint,

        /// <summary>
        /// SectionQueue opens the queue labels and is the first marker whose name starts with
        /// Section after SectionCommon.
        /// </summary>
        [Description("-------------------------QUEUE")]
        SectionQueue,

        [Description("Queue")]
        Queue,

        [Description("Edit Queue")]
        EditQueue,

        [Description("History")]
        History,

        /// <summary>
        /// PrintingColon shows "Printing:" and stays separate from Printing in the system state
        /// group, whose text has no colon.
        /// </summary>
        [Description("Printing:")]
        PrintingColon,

        [Description("Previous:")]
        Previous,

        /// <summary>
        /// The text "Loading..." ends in three separate period characters.
        /// </summary>
        [Description("Loading...")]
        Loading,

        [Description("Queue is Empty")]
        QueueIsEmpty,

        /// <summary>
        /// A full sentence is stored as one Description. Its member name is the same words run
        /// together.
        /// </summary>
        [Description("No Connection with Job Manager")]
        NoConnectionWithJobManager,

        /// <summary>
        /// SectionMaterials opens four labels for materials, channels, cartridges and the waste
        /// container.
        /// </summary>
        [Description("-------------------------MATERIALS")]
        SectionMaterials,

        [Description("Materials")]
        Materials,

        [Description("Channels")]
        Channels,

        [Description("Cartridges")]
        Cartridges,

        [Description("Waste Container")]
        WasteContainer,

        /// <summary>
        /// SectionCartridgeStatuses opens sixteen status labels, Enabled through
        /// LoadCellDisconnected.
        /// </summary>
        [Description("-------------------------CARTRIDGE STATUSES")]
        SectionCartridgeStatuses,

        [Description("Enabled")]
        Enabled,

        [Description("Missing")]
        Missing,

        [Description("Not Calibrated")]
        NotCalibrated,

        [Description("Invalid")]
        Invalid,

        [Description("Unlicensed")]
        Unlicensed,

        [Description("Expired")]
        Expired,

        [Description("Empty")]
        Empty,

        [Description("Conflict")]
        Conflict,

        /// <summary>
        /// LoadCellAccuracy keeps its name wording in its text, unlike the last three members of
        /// this group.
        /// </summary>
        [Description("Load Cell Accuracy")]
        LoadCellAccuracy,

        [Description("Mismatch")]
        Mismatch,

        [Description("Forbidden")]
        Forbidden,

        [Description("Leak")]
        Leak,

        [Description("Block")]
        Block,

        /// <summary>
        /// The member name and the text differ here. AlmostEmpty shows "Low Weight", AlmostExpired
        /// shows "Expires Soon", and LoadCellDisconnected shows "Weight Sensor Disconnected".
        /// </summary>
        [Description("Low Weight")]
        AlmostEmpty,

        /// <summary>
        /// Shows "Expires Soon" although the member is named AlmostExpired.
        /// </summary>
        [Description("Expires Soon")]
        AlmostExpired,

        /// <summary>
        /// Shows "Weight Sensor Disconnected". A shorter "Disconnected" is a separate member,
        /// LoadCellDisconnectedShortStatusName, much further down.
        /// </summary>
        [Description("Weight Sensor Disconnected")]
        LoadCellDisconnected,

        /// <summary>
        /// SectionCartridgeAndWasteDetails opens the detail-page labels, from CartridgeDetails to
        /// TankStatus.
        /// </summary>
        [Description("-------------------------CARTRIDGE AND WASTE DETAILS")]
        SectionCartridgeAndWasteDetails,

        [Description("Cartridge Details")]
        CartridgeDetails,

        [Description("Waste Container Details")]
        WasteContainerDetails,

        [Description("State")]
        State,

        [Description("Expected Material")]
        ExpectedMaterial,

        [Description("Material")]
        Material,

        /// <summary>
        /// RawWeight through SelfWeight are seven weight labels whose texts are the split names.
        /// </summary>
        [Description("Raw Weight")]
        RawWeight,

        [Description("Weight")]
        Weight,

        [Description("Initial Weight")]
        InitialWeight,

        [Description("Current Weight")]
        CurrentWeight,

        [Description("Extra Weight")]
        ExtraWeight,

        [Description("Leftover Weight")]
        LeftoverWeight,

        [Description("Self Weight")]
        SelfWeight,

        [Description("Expiration Date")]
        ExpirationDate,

        [Description("Batch Number")]
        BatchNumber,

        [Description("Serial Number")]
        SerialNumber,

        /// <summary>
        /// NoneApplicable shows "N/A" and is a different member from None at value 1.
        /// </summary>
        [Description("N/A")]
        NoneApplicable,

        [Description("Tank Status")]
        TankStatus,

        /// <summary>
        /// SectionTools opens the top-level tool menu labels, Tools through Actuators.
        /// </summary>
        [Description("-------------------------TOOLS")]
        SectionTools,

        [Description("Tools")]
        Tools,

        [Description("Settings")]
        Settings,

        [Description("Monitors")]
        Monitors,

        [Description("Information")]
        Information,

        [Description("Wizards")]
        Wizards,

        [Description("Diagnostics")]
        Diagnostics,

        [Description("Actuators")]
        Actuators,

        /// <summary>
        /// SectionInformation is followed straight away by SectionGeneralInformationInfo. The inner
        /// markers use a shorter run of dashes than the top-level ones, and both kinds are members
        /// with values of their own.
        /// </summary>
        [Description("-------------------------INFORMATION")]
        SectionInformation,

        [Description("------------GENERAL INFORMATION INFO")]
        SectionGeneralInformationInfo,

        [Description("General Properties")]
        GeneralProperties,

        [Description("Date")]
        Date,

        [Description("Time")]
        Time,

        /// <summary>
        /// The text ends in "No." with a period. The member name ends in No.
        /// </summary>
        [Description("Printer Serial No.")]
        PrinterSerialNo,

        [Description("IP Address")]
        IpAddress,

        [Description("Language")]
        Language,

        /// <summary>
        /// HaspSerialNo follows the same "Serial No." pattern as PrinterSerialNo.
        /// </summary>
        [Description("Hasp Serial No.")]
        HaspSerialNo,

        [Description("Printer Name")]
        PrinterName,

        /// <summary>
        /// SectionLicenseInformationInfo is an inner marker with the short dash run, holding two
        /// license labels.
        /// </summary>
        [Description("------------LICENSE INFORMATION INFO")]
        SectionLicenseInformationInfo,

        [Description("License Information")]
        LicenseInformation,

        [Description("Licensed Materials")]
        LicensedMaterials,

        /// <summary>
        /// SectionSoftwareConfigurationInfo is an inner marker for the software version labels.
        /// </summary>
        [Description("------------SOFTWARE CONFIGURATION INFO")]
        SectionSoftwareConfigurationInfo,

        [Description("Software Configuration")]
        SoftwareConfiguration,

        [Description("Update Software")]
        UpdateSoftware,

        [Description("Software Version")]
        SoftwareVersion,

        [Description("Job Manager Version")]
        JobManagerVersion,

        /// <summary>
        /// SectionHardwareConfigurationInfo is an inner marker for board and firmware version
        /// labels, up to Bofa.
        /// </summary>
        [Description("------------HARDWARE CONFIGURATION INFO")]
        SectionHardwareConfigurationInfo,

        [Description("Hardware Configuration")]
        HardwareConfiguration,

        [Description("Main Board Version")]
        MainBoardVersion,

        [Description("Firmware Version")]
        FirmwareVersion,

        /// <summary>
        /// FpgaVersion shows "FPGA Version" in capitals, while the name uses Fpga.
        /// </summary>
        [Description("FPGA Version")]
        FpgaVersion,

        [Description("Headboard Version")]
        HeadboardVersion,

        [Description("Material Board Version")]
        MaterialBoardVersion,

        [Description("Optional Items")]
        OptionalItems,

        /// <summary>
        /// Bofa's text is identical to its name.
        /// </summary>
        [Description("Bofa")]
        Bofa,

        /// <summary>
        /// SectionPrintHeadsInfo is an inner marker for the print head labels.
        /// </summary>
        [Description("------------PRINT HEADS INFO")]
        SectionPrintHeadsInfo,

        [Description("Print Heads")]
        PrintHeads,

        /// <summary>
        /// Left, Middle, Right and Unknown print head labels are consecutive, in that order.
        /// </summary>
        [Description("Left Print Head")]
        LeftPrintHead,

        [Description("Middle Print Head")]
        MiddlePrintHead,

        [Description("Right Print Head")]
        RightPrintHead,

        [Description("Unknown Print Head")]
        UnknownPrintHead,

        [Description("Print Head Jetted Weight")]
        PrintHeadJettedWeight,

        /// <summary>
        /// CurrentVpp shows "Current VPP" with the letters in capitals.
        /// </summary>
        [Description("Current VPP")]
        CurrentVpp,

        /// <summary>
        /// Channel0 through Channel5 are six consecutive members, so Channel5's value is exactly
        /// Channel0's plus five. Their texts repeat the names with no space before the digit.
        /// </summary>
        [Description("Channel0")]
        Channel0,

        [Description("Channel1")]
        Channel1,

        [Description("Channel2")]
        Channel2,

        [Description("Channel3")]
        Channel3,

        [Description("Channel4")]
        Channel4,

        [Description("Channel5")]
        Channel5,

        /// <summary>
        /// PrintHeadSerialNo closes the print head group.
        /// </summary>
        [Description("Print Head Serial No.")]
        PrintHeadSerialNo,

        /// <summary>
        /// SectionPrinterUsageInfo is an inner marker holding the single PrinterUsage label.
        /// </summary>
        [Description("------------PRINTER USAGE INFO")]
        SectionPrinterUsageInfo,

        [Description("Printer Usage")]
        PrinterUsage,

        /// <summary>
        /// SectionUserLevel opens the mode and passcode labels.
        /// </summary>
        [Description("-------------------------USER LEVEL")]
        SectionUserLevel,

        [Description("Enter Service State")]
        EnterServiceState,

        [Description("Back to User Mode")]
        BackToUserMode,

        [Description("Normal Mode")]
        NormalMode,

        [Description("Enter Passcode")]
        EnterPasscode,

        [Description("Change Mode")]
        ChangeMode,

        /// <summary>
        /// NormalLevel, OperatorLevel and ServiceEngineerLevel are consecutive, in that order.
        /// </summary>
        [Description("Normal Level")]
        NormalLevel,

        [Description("Operator Level")]
        OperatorLevel,

        [Description("Service Engineer Level")]
        ServiceEngineerLevel,

        /// <summary>
        /// The text is a short sentence with no final period.
        /// </summary>
        [Description("Wrong passcode. Try again")]
        WrongPasscodeTryAgain,

        /// <summary>
        /// SectionUserPrompts begins a long run of members whose Description is a CamelCase key
        /// such as "MaintenanceVersionPrompt". The member name is that same word capitalised only
        /// on its first letter, so only the text keeps the inner capitals.
        /// </summary>
        [Description("-------------------------USER PROMPTS")]
        SectionUserPrompts,

        /// <summary>
        /// Text "MaintenanceVersionPrompt", name Maintenanceversionprompt.
        /// </summary>
        [Description("MaintenanceVersionPrompt")]
        Maintenanceversionprompt,

        /// <summary>
        /// Firmwareupgradefailed and FirmwareUpgradeFailed differ only in letter case. C# treats
        /// them as two members, with the texts "FirmwareUpgradeFailed" and "Firmware Upgrade
        /// Failed". A case-insensitive lookup by name, such as Enum.Parse with ignoreCase set, can
        /// return only one of them. The same happens with Clearplatter and ClearPlatter,
        /// Lowerservicestationandremovebath and LowerServiceStationAndRemoveBath,
        /// Servicestationbucketopen and ServiceStationBucketOpen, Pumptimeout and PumpTimeout, and
        /// Wizardcompletedwithfailure and WizardCompletedWithFailure.
        /// </summary>
        [Description("FirmwareUpgradeFailed")]
        Firmwareupgradefailed,

        /// <summary>
        /// This is the spaced-text member of the Firmwareupgradefailed pair.
        /// </summary>
        [Description("Firmware Upgrade Failed")]
        FirmwareUpgradeFailed,

        /// <summary>
        /// Hdbvppfailure keeps "HDB" and "Vpp" capitalised only in its text.
        /// </summary>
        [Description("HDBVppFailure")]
        Hdbvppfailure,

        [Description("CloseDoor")]
        Closedoor,

        [Description("FanFailure")]
        Fanfailure,

        [Description("PlatterControlInWrongMode")]
        Plattercontrolinwrongmode,

        [Description("PrintEnded")]
        Printended,

        /// <summary>
        /// Clearplatter has the text "ClearPlatter". It differs only in case from the name
        /// ClearPlatter further down, whose text is "Clear platter".
        /// </summary>
        [Description("ClearPlatter")]
        Clearplatter,

        [Description("ClearPlatterAndCloseDoor")]
        Clearplatterandclosedoor,

        [Description("OpenDoor")]
        Opendoor,

        /// <summary>
        /// The key-style texts for door, paper and platter prompts follow one another here. Their
        /// sentence-style counterparts, such as InsertPinkPaperAndCloseTheDoor, sit much further
        /// down with different names.
        /// </summary>
        [Description("ClearPlatterInsertPinkPaperAndCloseDoor")]
        Clearplatterinsertpinkpaperandclosedoor,

        [Description("InsertPinkPaperAndCloseDoor")]
        Insertpinkpaperandclosedoor,

        [Description("RemovePaperAndCheckResults")]
        Removepaperandcheckresults,

        [Description("EndOfTestPattern")]
        Endoftestpattern,

        [Description("RerunTestPatternPrompt")]
        Reruntestpatternprompt,

        /// <summary>
        /// Lowerservicestationandremovebath differs only in case from
        /// LowerServiceStationAndRemoveBath, declared later with the spaced text.
        /// </summary>
        [Description("LowerServiceStationAndRemoveBath")]
        Lowerservicestationandremovebath,

        [Description("ReplaceWiperWithNew")]
        Replacewiperwithnew,

        [Description("ReturnBathAndRetractSS")]
        Returnbathandretractss,

        /// <summary>
        /// Yestoloadparametersnotoprint flattens the key "YesToLoadParametersNoToPrint" into a
        /// single-capital name.
        /// </summary>
        [Description("YesToLoadParametersNoToPrint")]
        Yestoloadparametersnotoprint,

        [Description("PathNotValid")]
        Pathnotvalid,

        /// <summary>
        /// Wizardcompletedwithfailure has a case-only twin, WizardCompletedWithFailure, and a third
        /// member, Wizardcompletedwithfailure1, further down.
        /// </summary>
        [Description("WizardCompletedWithFailure")]
        Wizardcompletedwithfailure,

        [Description("NotImplemented")]
        Notimplemented,

        [Description("DataNotSaved")]
        Datanotsaved,

        [Description("WeightAndEnterValues")]
        Weightandentervalues,

        [Description("CalculationCompleted")]
        Calculationcompleted,

        /// <summary>
        /// The text keys "DisplayZaxisTables" and "DisplayRaxisTables" keep their inner capitals.
        /// The member names do not.
        /// </summary>
        [Description("DisplayZaxisTables")]
        Displayzaxistables,

        [Description("DisplayRaxisTables")]
        Displayraxistables,

        [Description("OtherOptionsWithCompensationTable")]
        Otheroptionswithcompensationtable,

        /// <summary>
        /// Restartcyclone holds the key text. The next member holds a readable sentence about the
        /// same action under a separate name.
        /// </summary>
        [Description("RestartCyclone")]
        Restartcyclone,

        [Description("Press continue to restart Cyclone")]
        PressContinueToRestartCyclone,

        [Description("Advise")]
        Advise,

        [Description("RollerSpeedNotOK")]
        Rollerspeednotok,

        [Description("InitializeHardware")]
        Initializehardware,

        /// <summary>
        /// The wizard-recovery prompt keys from here to Recoverwizard are consecutive.
        /// </summary>
        [Description("UnfinishedWizardDetected")]
        Unfinishedwizarddetected,

        [Description("ReplaceAllCartridgesWithEmpty")]
        Replaceallcartridgeswithempty,

        [Description("IsAllCartridgesEmpty")]
        Isallcartridgesempty,

        [Description("EnterDontCareMode")]
        Enterdontcaremode,

        [Description("RecoverWizard")]
        Recoverwizard,

        [Description("CancelPrintJob")]
        Cancelprintjob,

        [Description("WizardStartScreen")]
        Wizardstartscreen,

        [Description("WizardEndScreen")]
        Wizardendscreen,

        /// <summary>
        /// Five HeadsReplacement keys are consecutive, from Welcome to OkOrReplace.
        /// </summary>
        [Description("HeadsReplacementWelcome")]
        Headsreplacementwelcome,

        [Description("HeadsReplacementInstruction")]
        Headsreplacementinstruction,

        [Description("HeadsReplacementShutdownConfirm")]
        Headsreplacementshutdownconfirm,

        [Description("HeadsReplacementCancelOrReplace")]
        Headsreplacementcancelorreplace,

        [Description("HeadsReplacementOkOrReplace")]
        Headsreplacementokorreplace,

        [Description("PowerDownMainBoard")]
        Powerdownmainboard,

        [Description("PrinterRestartAfterShutdown")]
        Printerrestartaftershutdown,

        [Description("PurgeCheckHeads")]
        Purgecheckheads,

        [Description("HowCleaningWizard")]
        Howcleaningwizard,

        /// <summary>
        /// Removewaste, Insertemptywaste, Insertfullwaste and Wastecalibrationrestart are
        /// consecutive waste prompt keys.
        /// </summary>
        [Description("RemoveWaste")]
        Removewaste,

        [Description("InsertEmptyWaste")]
        Insertemptywaste,

        [Description("InsertFullWaste")]
        Insertfullwaste,

        [Description("WasteCalibrationRestart")]
        Wastecalibrationrestart,

        [Description("WaitForPffAnalysis")]
        Waitforpffanalysis,

        [Description("PrintValidation")]
        Printvalidation,

        [Description("ExportParameters")]
        Exportparameters,

        [Description("UvLedOverTemperature")]
        Uvledovertemperature,

        [Description("UvIsNotConnected")]
        Uvisnotconnected,

        /// <summary>
        /// Wastecontainerinplace, Wastedooropen and Wastefull are key texts. The WetWaste-prefixed
        /// sentence members near the end are separate members.
        /// </summary>
        [Description("WasteContainerInplace")]
        Wastecontainerinplace,

        [Description("WasteDoorOpen")]
        Wastedooropen,

        [Description("WasteFull")]
        Wastefull,

        [Description("MismatchSliceID")]
        Mismatchsliceid,

        [Description("HowStatusScreen")]
        Howstatusscreen,

        [Description("AdvancedPatternTest")]
        Advancedpatterntest,

        [Description("ClearPlatterAndCheckResults")]
        Clearplatterandcheckresults,

        /// <summary>
        /// Pumptimeout has the text "PumpTimeOut" with a capital O. Its case-only twin PumpTimeout
        /// follows with the text "Pump Timeout".
        /// </summary>
        [Description("PumpTimeOut")]
        Pumptimeout,

        [Description("Pump Timeout")]
        PumpTimeout,

        [Description("FinishWizard")]
        Finishwizard,

        /// <summary>
        /// Three JobAborted keys are followed by three sentences saying the same thing. In those
        /// sentences, "error(s)" becomes a trailing S in the member name, for example
        /// PrintWasAbortedDueToErrorS.
        /// </summary>
        [Description("JobAbortedDueCartridgeErrors")]
        Jobabortedduecartridgeerrors,

        [Description("JobAbortedDueWetWasteErrors")]
        Jobabortedduewetwasteerrors,

        [Description("JobAbortedDueErrors")]
        Jobaborteddueerrors,

        /// <summary>
        /// The sentence "Print was aborted due to cartridge error(s)" goes with the key member
        /// Jobabortedduecartridgeerrors above.
        /// </summary>
        [Description("Print was aborted due to cartridge error(s)")]
        PrintWasAbortedDueToCartridgeErrorS,

        [Description("Print was aborted due to waste error(s)")]
        PrintWasAbortedDueToWasteErrorS,

        [Description("Print was aborted due to error(s)")]
        PrintWasAbortedDueToErrorS,

        /// <summary>
        /// The text is a full sentence ending with a period.
        /// </summary>
        [Description("Open the Alert list for more information about the error.")]
        OpenTheAlertListForMoreInformationAboutTheError,

        [Description("PleaseWaitSystemNowRestarting")]
        Pleasewaitsystemnowrestarting,

        [Description("ServiceStationLed")]
        Servicestationled,

        [Description("WiperCalibrationFailed")]
        Wipercalibrationfailed,

        /// <summary>
        /// Servicestationbucketopen differs only in case from ServiceStationBucketOpen in the
        /// printing preconditions group, whose text is "Service station bucket open".
        /// </summary>
        [Description("ServiceStationBucketOpen")]
        Servicestationbucketopen,

        [Description("ServiceStationBucketClose")]
        Servicestationbucketclose,

        [Description("RemoveSelectedCartridges")]
        Removeselectedcartridges,

        [Description("InsertSelectedFullCartridges")]
        Insertselectedfullcartridges,

        /// <summary>
        /// Three LoadCellCalibration keys are consecutive, followed by two load cell disconnection
        /// keys.
        /// </summary>
        [Description("LoadCellCalibrationRetry")]
        Loadcellcalibrationretry,

        [Description("LoadCellCalibrationStatus")]
        Loadcellcalibrationstatus,

        [Description("LoadCellCalibrationNeeded")]
        Loadcellcalibrationneeded,

        [Description("WasteLoadCellIsDisconnected")]
        Wasteloadcellisdisconnected,

        [Description("CartridgeLoadCellIsDisconnected")]
        Cartridgeloadcellisdisconnected,

        [Description("EnvironmentSettingsStatus")]
        Environmentsettingsstatus,

        [Description("InsertRollerBath")]
        Insertrollerbath,

        /// <summary>
        /// PleaseCloseRollerBath is a spaced sentence placed among single-capital keys.
        /// </summary>
        [Description("Please Close Roller Bath")]
        PleaseCloseRollerBath,

        [Description("TopCoverClose")]
        Topcoverclose,

        [Description("RollerBathClose")]
        Rollerbathclose,

        [Description("PrintedModelsAreNotRemoved")]
        Printedmodelsarenotremoved,

        [Description("CleaningWizardNeeded")]
        Cleaningwizardneeded,

        /// <summary>
        /// The three Hasp keys here name conditions whose longer wording appears in the
        /// newline-bearing members near SectionUnknown.
        /// </summary>
        [Description("HaspCycloneVersionInvalid")]
        Haspcycloneversioninvalid,

        [Description("HaspSerialMismatch")]
        Haspserialmismatch,

        [Description("HaspSerialNotFound")]
        Haspserialnotfound,

        [Description("HowNeeded")]
        Howneeded,

        [Description("Head Optimization Needed")]
        HeadOptimizationNeeded,

        [Description("BadMrwConfiguration")]
        Badmrwconfiguration,

        [Description("FailedPrintJobDetected")]
        Failedprintjobdetected,

        [Description("HeadsReplacementNeedToComplete")]
        Headsreplacementneedtocomplete,

        /// <summary>
        /// ClearJobQueueBeforeSwUpdate keeps full PascalCase in its name and has a text identical
        /// to it, unlike the flattened keys around it.
        /// </summary>
        [Description("ClearJobQueueBeforeSwUpdate")]
        ClearJobQueueBeforeSwUpdate,

        /// <summary>
        /// NeedToCompleteHeadsReplacementWizard is a spaced-text member separate from the key
        /// Headsreplacementneedtocomplete just above.
        /// </summary>
        [Description("Need To Complete Heads Replacement Wizard")]
        NeedToCompleteHeadsReplacementWizard,

        /// <summary>
        /// SectionPrintingPreconditions opens the lines used for unmet mechanical and material
        /// conditions.
        /// </summary>
        [Description("-------------------------PRINTING PRECONDITIONS")]
        SectionPrintingPreconditions,

        [Description("The following mechanical conditions were not met:")]
        TheFollowingMechanicalConditionsWereNotMet,

        [Description("The following material conditions were not met:")]
        TheFollowingMaterialConditionsWereNotMet,

        [Description("All mechanical conditions are satisfied.")]
        AllMechanicalConditionsAreSatisfied,

        [Description("All material conditions are satisfied.")]
        AllMaterialConditionsAreSatisfied,

        /// <summary>
        /// The text "Less than " ends with a space. Anything appended directly after it is
        /// separated by that space.
        /// </summary>
        [Description("Less than ")]
        LessThan,

        /// <summary>
        /// The six ChannelNotEnabled members run M1 to M5 then S, the same order as the M1 to S
        /// members near the top, with consecutive values.
        /// </summary>
        [Description("Channel M1 not enabled")]
        ChannelM1NotEnabled,

        [Description("Channel M2 not enabled")]
        ChannelM2NotEnabled,

        [Description("Channel M3 not enabled")]
        ChannelM3NotEnabled,

        [Description("Channel M4 not enabled")]
        ChannelM4NotEnabled,

        [Description("Channel M5 not enabled")]
        ChannelM5NotEnabled,

        [Description("Channel S not enabled")]
        ChannelSNotEnabled,

        /// <summary>
        /// WasteTankMissing and WasteTankFull list WizardMaterialsPreconditions, a screen that the
        /// M1 to S members also name.
        /// </summary>
        [Description("Waste tank missing")]
        [ScreenNames("WizardMaterialsPreconditions")]
        WasteTankMissing,

        [Description("Waste tank full")]
        [ScreenNames("WizardMaterialsPreconditions")]
        WasteTankFull,

        /// <summary>
        /// DoorOpen carries only a Description. The three members after it each list
        /// WizardMechanicalPreconditions.
        /// </summary>
        [Description("Door open")]
        DoorOpen,

        /// <summary>
        /// ServiceStationBucketOpen, TopCoverOpen and RollerBathMissing are the only members that
        /// name WizardMechanicalPreconditions.
        /// </summary>
        [Description("Service station bucket open")]
        [ScreenNames("WizardMechanicalPreconditions")]
        ServiceStationBucketOpen,

        [Description("Top cover open")]
        [ScreenNames("WizardMechanicalPreconditions")]
        TopCoverOpen,

        [Description("Roller bath missing")]
        [ScreenNames("WizardMechanicalPreconditions")]
        RollerBathMissing,

        /// <summary>
        /// The text "problem(s)" becomes ProblemS in the member name.
        /// </summary>
        [Description("Please fix the problem(s) or cancel the operation")]
        PleaseFixTheProblemSOrCancelTheOperation,

        /// <summary>
        /// The six CleanserFoundAtChannel members follow the same M1 to S order, with consecutive
        /// values.
        /// </summary>
        [Description("Cleanser found at channel M1")]
        CleanserFoundAtChannelM1,

        [Description("Cleanser found at channel M2")]
        CleanserFoundAtChannelM2,

        [Description("Cleanser found at channel M3")]
        CleanserFoundAtChannelM3,

        [Description("Cleanser found at channel M4")]
        CleanserFoundAtChannelM4,

        [Description("Cleanser found at channel M5")]
        CleanserFoundAtChannelM5,

        [Description("Cleanser found at channel S")]
        CleanserFoundAtChannelS,

        /// <summary>
        /// SectionEmpty's text is only dashes with no title, unlike every other marker.
        /// </summary>
        [Description("-------------------------")]
        SectionEmpty,

        /// <summary>
        /// ErrorCode's text ends with a colon and no trailing space.
        /// </summary>
        [Description("Error Code:")]
        ErrorCode,

        /// <summary>
        /// Four WizardWasTerminatedDueTo members differ only in their last word. The text keeps
        /// "UserCancel", and the name flattens it to Usercancel.
        /// </summary>
        [Description("Wizard was terminated due to Success")]
        WizardWasTerminatedDueToSuccess,

        [Description("Wizard was terminated due to Timeout")]
        WizardWasTerminatedDueToTimeout,

        [Description("Wizard was terminated due to UserCancel")]
        WizardWasTerminatedDueToUsercancel,

        [Description("Wizard was terminated due to Error")]
        WizardWasTerminatedDueToError,

        /// <summary>
        /// The members ending in QuestionMark show a question mark in the text. AbortBuild also
        /// ends its text with "?" but has no such suffix in its name.
        /// </summary>
        [Description("Print job?")]
        PrintJobQuestionMark,

        [Description("Resume job?")]
        ResumeJobQuestionMark,

        [Description("Acknowledge Abort")]
        AcknowledgeAbort,

        [Description("Abort build?")]
        AbortBuild,

        [Description("Stop job?")]
        StopJobQuestionMark,

        [Description("Search")]
        Search,

        /// <summary>
        /// Startup through Stopping are process step labels with single-word texts.
        /// </summary>
        [Description("Startup")]
        Startup,

        [Description("Initialization")]
        Initialization,

        [Description("Transition")]
        Transition,

        [Description("Filling")]
        Filling,

        [Description("Stopping")]
        Stopping,

        /// <summary>
        /// SettingTemperature is followed by Current and Target, whose texts are lowercase words
        /// ending in a colon.
        /// </summary>
        [Description("Setting temperature")]
        SettingTemperature,

        [Description("current:")]
        Current,

        [Description("target:")]
        Target,

        /// <summary>
        /// The \n in these literals is a C# escape for a newline character. Two lines end with one,
        /// and four labels start with one, which the N in the names reflects. Joined in declared
        /// order, "... invalid \n" + "Please install ... \n" + "\n * Installed version:" puts two
        /// newlines in a row, which leaves a blank line before the first bullet.
        /// </summary>
        [Description("Current installed Cyclone version is invalid \n")]
        CurrentInstalledCycloneVersionIsInvalidN,

        [Description("Please install correct version to continue \n")]
        PleaseInstallCorrectVersionToContinueN,

        /// <summary>
        /// The text begins with a newline, then " * Installed version:" with no trailing space.
        /// </summary>
        [Description("\n * Installed version:")]
        NInstalledVersion,

        [Description("\n * Needed version (or higher):")]
        NNeededVersionOrHigher,

        /// <summary>
        /// These four members have the same layout for the hasp serial mismatch: two sentences
        /// ending in a newline, then two newline-led bullet labels.
        /// </summary>
        [Description("Serial on hasp does not match the serial on printer \n")]
        SerialOnHaspDoesNotMatchTheSerialOnPrinterN,

        [Description("Please use hasp with matched serial to continue \n")]
        PleaseUseHaspWithMatchedSerialToContinueN,

        [Description("\n * Serial on hasp:")]
        NSerialOnHasp,

        [Description("\n * Serial on printer:")]
        NSerialOnPrinter,

        /// <summary>
        /// SectionUnknown opens a long mixed run of wizard step names, prompts and labels.
        /// </summary>
        [Description("-------------------------UNKOWN")]
        SectionUnknown,

        /// <summary>
        /// BlockIsEmpty's text starts in lower case, as several texts in this group do.
        /// </summary>
        [Description("block is empty")]
        BlockIsEmpty,

        /// <summary>
        /// CalibratingPressure, CalibratingVacuum and Calibrating are consecutive.
        /// </summary>
        [Description("Calibrating Pressure")]
        CalibratingPressure,

        [Description("Calibrating Vacuum")]
        CalibratingVacuum,

        [Description("Calibrating")]
        Calibrating,

        [Description("Checking door is closed")]
        CheckingDoorIsClosed,

        [Description("Checking doors")]
        CheckingDoors,

        [Description("Checking temperture")]
        CheckingTemperture,

        [Description("clear platter and close the printer door")]
        ClearPlatterAndCloseThePrinterDoor,

        [Description("Clear platter")]
        ClearPlatter,

        [Description("ClearAndClose")]
        Clearandclose,

        /// <summary>
        /// Complete, Completed and Completedsuccessfully are three separate members with texts
        /// "complete", "Completed" and "CompletedSuccessfully".
        /// </summary>
        [Description("complete")]
        Complete,

        [Description("Completed")]
        Completed,

        [Description("CompletedSuccessfully")]
        Completedsuccessfully,

        [Description("Database Migration Wizard")]
        DatabaseMigrationWizard,

        [Description("Do you want to run again pattern test?")]
        DoYouWantToRunAgainPatternTest,

        /// <summary>
        /// The 5 is part of the wording. The member name spells it as a digit too, and it is not a
        /// value used by this enum.
        /// </summary>
        [Description("does all Print head have less than 5 missing nozzle?")]
        DoesAllPrintHeadHaveLessThan5MissingNozzle,

        [Description("Door")]
        Door,

        /// <summary>
        /// EmbeddedSequence1 to EmbeddedSequence4 are consecutive. Hyphens in the texts are dropped
        /// in the names.
        /// </summary>
        [Description("Embedded Sequence-1")]
        EmbeddedSequence1,

        [Description("Embedded Sequence-2")]
        EmbeddedSequence2,

        [Description("Embedded Sequence-3")]
        EmbeddedSequence3,

        [Description("Embedded Sequence-4")]
        EmbeddedSequence4,

        [Description("Empty Head-1")]
        EmptyHead1,

        [Description("Emptying Block")]
        EmptyingBlock,

        [Description("End")]
        End,

        /// <summary>
        /// FireAll, FireAll1 and FiringAll are three separate members with similar texts.
        /// </summary>
        [Description("Fire All")]
        FireAll,

        [Description("Fire All-1")]
        FireAll1,

        [Description("Firing all")]
        FiringAll,

        [Description("GenericWait")]
        Genericwait,

        [Description("Field Calibration Wizard")]
        FieldCalibrationWizard,

        /// <summary>
        /// The parentheses in "Head Replacement (continue) Wizard" are dropped from the name.
        /// </summary>
        [Description("Head Replacement (continue) Wizard")]
        HeadReplacementContinueWizard,

        [Description("Insert pink paper and close the door")]
        InsertPinkPaperAndCloseTheDoor,

        [Description("Ititializing Axis")]
        ItitializingAxis,

        [Description("LoadOrPrint")]
        Loadorprint,

        [Description("Lock Unlock Door-2")]
        LockUnlockDoor2,

        [Description("Lower service station and remove bath")]
        LowerServiceStationAndRemoveBath,

        [Description("make sure platter is empty than close machine door")]
        MakeSurePlatterIsEmptyThanCloseMachineDoor,

        [Description("MDS Calibration Wizard")]
        MdsCalibrationWizard,

        /// <summary>
        /// The digits in member names have nothing to do with the values. MovePrintheadAxis4 is
        /// exactly one above MovePrintheadAxis2 because no member sits between them, and the same
        /// holds for PromptToContinue2 and PromptToContinue4.
        /// </summary>
        [Description("Move Printhead Axis-1")]
        MovePrintheadAxis1,

        [Description("Move Printhead Axis-2")]
        MovePrintheadAxis2,

        [Description("Move Printhead Axis-4")]
        MovePrintheadAxis4,

        [Description("Move Service Station Axis-1")]
        MoveServiceStationAxis1,

        [Description("Move SS Axis")]
        MoveSsAxis,

        [Description("Moving Printhead")]
        MovingPrinthead,

        [Description("Moving to wiping in")]
        MovingToWipingIn,

        [Description("Moving")]
        Moving,

        [Description("Not implemented yet")]
        NotImplementedYet,

        [Description("Parameter Domination-1")]
        ParameterDomination1,

        [Description("please clear the platter")]
        PleaseClearThePlatter,

        /// <summary>
        /// The text "Please close Service Station door" differs only in letter case from
        /// PleaseCloseServiceStationDoor's text, "Please close service station Door". The two are
        /// still separate members.
        /// </summary>
        [Description("Please close Service Station door")]
        PleaseCloseServiceStationLowerCaseDoor,

        [Description("Please open the machine Door")]
        PleaseOpenTheMachineDoor,

        /// <summary>
        /// This long text includes the whole wording of the member after it as its first clause.
        /// They are independent strings.
        /// </summary>
        [Description("press continue when you finish the clean up, make sure platter is empty than close machine door")]
        PressContinueWhenYouFinishTheCleanUpMakeSurePlatterIsEmptyThanCloseMachineDoor,

        [Description("press continue when you finish the clean up")]
        PressContinueWhenYouFinishTheCleanUp,

        [Description("Pressure Calibration-1")]
        PressureCalibration1,

        [Description("PressVac Wizard")]
        PressvacWizard,

        [Description("Print has ended")]
        PrintHasEnded,

        [Description("PrintJobsFinalized")]
        Printjobsfinalized,

        /// <summary>
        /// Progress1 to Progress3 are consecutive, as are PromptToContinue1 and PromptToContinue2.
        /// </summary>
        [Description("Progress-1")]
        Progress1,

        [Description("Progress-2")]
        Progress2,

        [Description("Progress-3")]
        Progress3,

        [Description("Prompt To Continue-1")]
        PromptToContinue1,

        [Description("Prompt To Continue-2")]
        PromptToContinue2,

        [Description("Prompt To Continue-4")]
        PromptToContinue4,

        [Description("Prompt Yes No-1")]
        PromptYesNo1,

        [Description("Purge-1")]
        Purge1,

        [Description("Remove paper and check the results")]
        RemovePaperAndCheckTheResults,

        [Description("Remove wiper and replace it with a new one")]
        RemoveWiperAndReplaceItWithANewOne,

        [Description("Repeat-1")]
        Repeat1,

        [Description("Restart wizard")]
        RestartWizard,

        [Description("Return bath to place and retract service station")]
        ReturnBathToPlaceAndRetractServiceStation,

        [Description("run print job completed")]
        RunPrintJobCompleted,

        [Description("Running Roller")]
        RunningRoller,

        /// <summary>
        /// Screenelement8 is a key text kept as written, with its digit.
        /// </summary>
        [Description("ScreenElement8")]
        Screenelement8,

        [Description("Select From List-1")]
        SelectFromList1,

        [Description("Select From List-2")]
        SelectFromList2,

        [Description("Set Heater State-1")]
        SetHeaterState1,

        [Description("Set Level Sense State-1")]
        SetLevelSenseState1,

        [Description("Setting parameters")]
        SettingParameters,

        /// <summary>
        /// The five TELNEDEX labels keep the prefix in capitals in their texts. The names use
        /// Telnedex.
        /// </summary>
        [Description("TELNEDEX Cleaning")]
        TelnedexCleaning,

        [Description("TELNEDEX Close Machine Door")]
        TelnedexCloseMachineDoor,

        [Description("TELNEDEX Open Machine Door")]
        TelnedexOpenMachineDoor,

        [Description("TELNEDEX Platter control")]
        TelnedexPlatterControl,

        [Description("TELNEDEX Wiper Calibration wizard")]
        TelnedexWiperCalibrationWizard,

        [Description("Status Action-1")]
        StatusAction1,

        [Description("Status equal maintenance?")]
        StatusEqualMaintenance,

        [Description("temperture Status Check")]
        TempertureStatusCheck,

        [Description("Three prints completed")]
        ThreePrintsCompleted,

        /// <summary>
        /// Timer is followed by Timer1 to Timer7, with Timer3A between Timer3 and Timer4. So Timer4
        /// is four above Timer1, not three.
        /// </summary>
        [Description("Timer")]
        Timer,

        [Description("Timer-1")]
        Timer1,

        [Description("Timer-2")]
        Timer2,

        [Description("Timer-3")]
        Timer3,

        [Description("Timer-3a")]
        Timer3A,

        [Description("Timer-4")]
        Timer4,

        [Description("Timer-5")]
        Timer5,

        [Description("Timer-6")]
        Timer6,

        [Description("Timer-7")]
        Timer7,

        [Description("Vacuum Calibration-1")]
        VacuumCalibration1,

        /// <summary>
        /// Wait5000's numeric value is its position like any other member. The digits belong only
        /// to its text and name.
        /// </summary>
        [Description("Wait-5000")]
        Wait5000,

        [Description("WaitForCooling")]
        Waitforcooling,

        [Description("WaitForPurging")]
        Waitforpurging,

        [Description("Wipe Validation")]
        WipeValidation,

        [Description("Wiper Calibration wizard")]
        WiperCalibrationWizard,

        [Description("wiper calibration")]
        WiperCalibration,

        [Description("Wiping in")]
        WipingIn,

        /// <summary>
        /// WizardCompletedLowerCase, WizardCompletedUpperCase and Wizardcompleted have the texts
        /// "wizard completed", "Wizard completed" and "WizardCompleted". They are three separate
        /// members.
        /// </summary>
        [Description("wizard completed")]
        WizardCompletedLowerCase,

        [Description("Wizard completed")]
        WizardCompletedUpperCase,

        [Description("WizardCompleted")]
        Wizardcompleted,

        [Description("WizardCompletedSuccess")]
        Wizardcompletedsuccess,

        /// <summary>
        /// Wizardcompletedwithfailure1 is a third member alongside Wizardcompletedwithfailure and
        /// WizardCompletedWithFailure.
        /// </summary>
        [Description("WizardCompletedWithFailure1")]
        Wizardcompletedwithfailure1,

        /// <summary>
        /// From here the texts are mostly full sentences, some ending in a period and some not.
        /// </summary>
        [Description("Bath is removed.")]
        BathIsRemoved,

        [Description("Cleaning wizard completed successfully")]
        CleaningWizardCompletedSuccessfully,

        [Description("Clear platter and close the door")]
        ClearPlatterAndCloseTheDoor,

        [Description("Clear platter,Insert pink paper and close the door")]
        ClearPlatterInsertPinkPaperAndCloseTheDoor,

        [Description("Close Doors and Continue")]
        CloseDoorsAndContinue,

        [Description("Complete Wizard")]
        CompleteWizard,

        [Description("Continue when Clean Complete")]
        ContinueWhenCleanComplete,

        [Description("Database Migration")]
        DatabaseMigration,

        /// <summary>
        /// The text has a space before its question mark, and the name drops both.
        /// </summary>
        [Description("Do you want to verify wiping is working properly ?")]
        DoYouWantToVerifyWipingIsWorkingProperly,

        [Description("Door is open")]
        DoorIsOpen,

        [Description("Geometrical Calibration")]
        GeometricalCalibration,

        [Description("Geometrical Validation")]
        GeometricalValidation,

        [Description("Geometrical Validation wizard completed successfully")]
        GeometricalValidationWizardCompletedSuccessfully,

        [Description("Head Voltage Optimization wizard completed successfully")]
        HeadVoltageOptimizationWizardCompletedSuccessfully,

        [Description("Load Parameters")]
        LoadParameters,

        [Description("Pattern Test Printing wizard completed successfully")]
        PatternTestPrintingWizardCompletedSuccessfully,

        [Description("Please close service station Door")]
        PleaseCloseServiceStationDoor,

        [Description("PressVac wizard completed successfully")]
        PressvacWizardCompletedSuccessfully,

        [Description("Print Jobs Finalized. Please weight the examples and enter the required values.")]
        PrintJobsFinalizedPleaseWeightTheExamplesAndEnterTheRequiredValues,

        /// <summary>
        /// The text starts with a "Promt: " label, and the name keeps it as a leading word.
        /// </summary>
        [Description("Promt: clear platter and close the printer door")]
        PromtClearPlatterAndCloseThePrinterDoor,

        [Description("Validation Print has ended, please clear the platter")]
        ValidationPrintHasEndedPleaseClearThePlatter,

        [Description("Select file with database")]
        SelectFileWithDatabase,

        [Description("Start wiper calibration")]
        StartWiperCalibration,

        [Description("Start wiper calibration wizard")]
        StartWiperCalibrationWizard,

        [Description("The door is closed.")]
        TheDoorIsClosed,

        [Description("Thermistor Calibration wizard completed successfully")]
        ThermistorCalibrationWizardCompletedSuccessfully,

        [Description("This wizard will calibrate the vacuum and pressure sensors.")]
        ThisWizardWillCalibrateTheVacuumAndPressureSensors,

        [Description("To continue press Start")]
        ToContinuePressStart,

        [Description("Verify wiping")]
        VerifyWiping,

        [Description("Wiper Replacement wizard completed successfully")]
        WiperReplacementWizardCompletedSuccessfully,

        [Description("Wizard Completed With Failure.")]
        WizardCompletedWithFailure,

        /// <summary>
        /// Continue is a single-word button-style label placed after the sentence group.
        /// </summary>
        [Description("Continue")]
        Continue,

        /// <summary>
        /// Six WetWaste members cover door open, not in place and full. For each, the plain text
        /// comes first and a "warning" variant follows, and all texts start with "WetWaste: ".
        /// </summary>
        [Description("WetWaste: Wet waste door open")]
        WetwasteWetWasteDoorOpen,

        [Description("WetWaste: Wet waste door open warning")]
        WetwasteWetWasteDoorOpenWarning,

        [Description("WetWaste: Wet waste not in place")]
        WetwasteWetWasteNotInPlace,

        [Description("WetWaste: Wet waste not in place warning")]
        WetwasteWetWasteNotInPlaceWarning,

        [Description("WetWaste: Wet waste full")]
        WetwasteWetWasteFull,

        [Description("WetWaste: Wet waste full warning")]
        WetwasteWetWasteFullWarning,

        /// <summary>
        /// The short imperative texts from here to ReplaceExpiredCartiridge all end in a period.
        /// </summary>
        [Description("Reinsert the waste container.")]
        ReinsertTheWasteContainer,

        [Description("Close waste door.")]
        CloseWasteDoor,

        [Description("Insert waste cartridge.")]
        InsertWasteCartridge,

        [Description("Empty waste cartridge.")]
        EmptyWasteCartridge,

        [Description("Insert a cartridge.")]
        InsertACartridge,

        [Description("Insert licensed material.")]
        InsertLicensedMaterial,

        [Description("Replace it.")]
        ReplaceIt,

        [Description("Replace or continue.")]
        ReplaceOrContinue,

        [Description("Insert the HASP.")]
        InsertTheHasp,

        [Description("Replace expired cartiridge")]
        ReplaceExpiredCartiridge,

        /// <summary>
        /// The text starts with "- ", which the name drops, and "head(s)" becomes HeadS.
        /// </summary>
        [Description("- Replacement print head(s)")]
        ReplacementPrintHeadS,

        /// <summary>
        /// The name spells out the leading digit as TwoMore, while the text keeps "2".
        /// </summary>
        [Description("2 more maintenance sequences.")]
        TwoMoreMaintenanceSequences,

        [Description("Before beginning, please prepare the following:")]
        BeforeBeginningPleasePrepareTheFollowing,

        [Description("Calibration failed, would you like to restart wizard?")]
        CalibrationFailedWouldYouLikeToRestartWizard,

        [Description("Closed waste door.")]
        ClosedWasteDoor,

        [Description("Do you want to export parameters?")]
        DoYouWantToExportParameters,

        [Description("Do you want to validate calibration by printing?")]
        DoYouWantToValidateCalibrationByPrinting,

        /// <summary>
        /// XX is literal text in this Description. Nothing in this file replaces it.
        /// </summary>
        [Description("Estimated time for replacement is up to XX minutes.")]
        EstimatedTimeForReplacementIsUpToXxMinutes,

        [Description("Inserted empty wet waste container.")]
        InsertedEmptyWetWasteContainer,

        [Description("Inserted full wet waste container.")]
        InsertedFullWetWasteContainer,

        /// <summary>
        /// The weight in parentheses is part of the wording and also appears in the member name.
        /// The enum value itself is just this member's position.
        /// </summary>
        [Description("Please insert a full wet waste container (1800 grams) and close waste door.")]
        PleaseInsertAFullWetWasteContainer1800GramsAndCloseWasteDoor,

        [Description("Please insert an empty wet waste container and close waste door.")]
        PleaseInsertAnEmptyWetWasteContainerAndCloseWasteDoor,

        [Description("Please remove the wet waste container from its slot.")]
        PleaseRemoveTheWetWasteContainerFromItsSlot,

        [Description("Removed wet waste container.")]
        RemovedWetWasteContainer,

        [Description("Select file to export parameters")]
        SelectFileToExportParameters,

        [Description("Select file with field calibration analysis results")]
        SelectFileWithFieldCalibrationAnalysisResults,

        [Description("USB is inserted")]
        UsbIsInserted,

        /// <summary>
        /// The text ends after "run" with no period or following words. Whatever completes the
        /// sentence is not in this string.
        /// </summary>
        [Description("You will need to power cycle the printer, and run")]
        YouWillNeedToPowerCycleThePrinterAndRun,

        [Description("make sure USB is inserted")]
        MakeSureUsbIsInserted,

        [Description("please insert USB flash drive")]
        PleaseInsertUsbFlashDrive,

        /// <summary>
        /// Text and TextAndPictures are lowercase label texts.
        /// </summary>
        [Description("text")]
        Text,

        [Description("text and pictures.")]
        TextAndPictures,

        [Description("waiting for analysis, when done insert USB drive and continue")]
        WaitingForAnalysisWhenDoneInsertUsbDriveAndContinue,

        /// <summary>
        /// EnterResultsFromTheTestPrint is the only member that lists the HeadCalibration screen.
        /// </summary>
        [Description("Enter results from the test print")]
        [ScreenNames("HeadCalibration")]
        EnterResultsFromTheTestPrint,

        /// <summary>
        /// Two opening-screen labels for the wet waste and field calibration wizards are
        /// consecutive.
        /// </summary>
        [Description("Wet Waste Calibration Wizard Opening Screen")]
        WetWasteCalibrationWizardOpeningScreen,

        [Description("Field Calibration Wizard Opening Screen")]
        FieldCalibrationWizardOpeningScreen,

        /// <summary>
        /// The two job decision questions are followed by six action labels: PostponeNew,
        /// PostponeResume, PrintJob, StopJob, ContinueJob and ResumeJob.
        /// </summary>
        [Description("A new print job is received. What would you like to do?")]
        ANewPrintJobIsReceivedWhatWouldYouLikeToDo,

        [Description("Resume job, What would you like to do?")]
        ResumeJobWhatWouldYouLikeToDo,

        [Description("Postpone New")]
        PostponeNew,

        [Description("Postpone Resume")]
        PostponeResume,

        /// <summary>
        /// PrintJob shows "Print job". PrintJobParam further down shows "PrintJob", and its Param
        /// suffix keeps the two names distinct, as an enum requires.
        /// </summary>
        [Description("Print job")]
        PrintJob,

        [Description("Stop job")]
        StopJob,

        [Description("Continue job")]
        ContinueJob,

        [Description("Resume job")]
        ResumeJob,

        [Description("A failed print job was detected. Do you want to recover it?")]
        AFailedPrintJobWasDetectedDoYouWantToRecoverIt,

        [Description("Restart")]
        Restart,

        /// <summary>
        /// The text is a full phrase with no final period.
        /// </summary>
        [Description("Invalid Printer State Requested By Cyclone")]
        InvalidPrinterStateRequestedByCyclone,

        [Description("Contact Customer Support")]
        ContactCustomerSupport,

        /// <summary>
        /// Placeholder's text is the word in capitals.
        /// </summary>
        [Description("PLACEHOLDER")]
        Placeholder,

        [Description("Fan")]
        Fan,

        /// <summary>
        /// Four single-capital keys for block flood and thermistor conditions come after the Fan
        /// label.
        /// </summary>
        [Description("CheckBlockFloodSensorAndVacuumTube")]
        Checkblockfloodsensorandvacuumtube,

        [Description("PrintBlockWasFlooded")]
        Printblockwasflooded,

        [Description("ThermistorCalibrationNeeded")]
        Thermistorcalibrationneeded,

        [Description("BlockFloodSensorCalibrationNeeded")]
        Blockfloodsensorcalibrationneeded,

        /// <summary>
        /// Alerts through ToggleWarnings and Warning label the alert list.
        /// </summary>
        [Description("Alerts")]
        Alerts,

        [Description("Clear")]
        Clear,

        [Description("Clear warnings")]
        ClearWarnings,

        [Description("Close")]
        Close,

        [Description("Fatal error")]
        FatalError,

        [Description("No Alerts")]
        NoAlerts,

        /// <summary>
        /// AlertDescription and AlertResolution show "Description" and "Resolution". The Alert
        /// prefix exists only in the names.
        /// </summary>
        [Description("Description")]
        AlertDescription,

        [Description("Resolution")]
        AlertResolution,

        /// <summary>
        /// The three AlertAction members label the actions offered for an alert.
        /// </summary>
        [Description("Run Wizard")]
        AlertActionRunWizard,

        [Description("Go To Software Configuration")]
        AlertActionGoToSoftwareConfiguration,

        [Description("Open Parameter Screen")]
        AlertActionOpenParameterScreen,

        [Description("Not Restartable error")]
        NotRestartableError,

        /// <summary>
        /// The text "Raised at: " ends with a space after the colon, so a value appended directly
        /// follows that space.
        /// </summary>
        [Description("Raised at: ")]
        RaisedAtColon,

        [Description("Restartable error")]
        RestartableError,

        [Description("Toggle warnings")]
        ToggleWarnings,

        [Description("Warning")]
        Warning,

        /// <summary>
        /// Configuration through Thresholds are consecutive single-word category texts.
        /// </summary>
        [Description("Configuration")]
        Configuration,

        [Description("Development")]
        Development,

        [Description("Environment")]
        Environment,

        [Description("Geometry")]
        Geometry,

        [Description("Internal")]
        Internal,

        [Description("Maintenance")]
        Maintenance,

        [Description("MaterialDeliverySystem")]
        MaterialDeliverySystem,

        [Description("Mechanical")]
        Mechanical,

        [Description("Parameters")]
        Parameters,

        /// <summary>
        /// PrintJobParam has the text "PrintJob", separate from PrintJob's "Print job".
        /// </summary>
        [Description("PrintJob")]
        PrintJobParam,

        /// <summary>
        /// StatusParam has the text "Status", separate from Status's "Status:".
        /// </summary>
        [Description("Status")]
        StatusParam,

        [Description("Studio")]
        Studio,

        /// <summary>
        /// A member named System is legal inside the enum and is referred to as
        /// GuiGeneralStringsType.System.
        /// </summary>
        [Description("System")]
        System,

        [Description("SystemPower")]
        SystemPower,

        [Description("Thresholds")]
        Thresholds,

        [Description("ScheduledAlert")]
        ScheduledAlert,

        /// <summary>
        /// HeadBoardHardwareRevision and MainBoardHardwareRevision are two more hardware labels
        /// added outside the hardware configuration group.
        /// </summary>
        [Description("Head Board Hardware Revision")]
        HeadBoardHardwareRevision,

        [Description("Main Board Hardware Revision")]
        MainBoardHardwareRevision,

        [Description("Product Name")]
        ProductName,

        [Description("Disable Snooze")]
        DisableSnooze,

        #region PrintModesModes

        /// <summary>
        /// PrintMode opens the PrintModesModes region and lists the two MRWSelectMaterials screens,
        /// as every ModeName member does. The region directive only folds code in an editor and has
        /// no effect on values.
        /// </summary>
        [Description("Print Mode")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        PrintMode,

        
        /// <summary>
        /// LicensedPrintModes is the one member in this region with no ScreenNames.
        /// </summary>
        [Description("Licensed Print Modes")]
        LicensedPrintModes,

        /// <summary>
        /// The ModeName texts are mode keys. Some contain underscores, such as
        /// "HighMix_WaterSolubleSupport", and the names shorten that suffix to Wss.
        /// </summary>
        [Description("DefaultMode")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameDefaultMode,
        
        [Description("HighQuality")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameHighQuality,
        
        [Description("HighMix")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameHighMix,
        
        [Description("Draft")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameDraft,
        
        [Description("LongPrint")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameLongPrint,
        
        [Description("Standard")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameStandard,
        
        /// <summary>
        /// The four Wss members run HighMix, HighSpeed, LongPrint and Standard, with consecutive
        /// values.
        /// </summary>
        [Description("HighMix_WaterSolubleSupport")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameHighMixWss,
        
        [Description("HighSpeed_WaterSolubleSupport")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameHighSpeedWss,
        
        [Description("LongPrint_WaterSolubleSupport")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameLongPrintWss,
        
        [Description("Standard_WaterSolubleSupport")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameStandardWss,

        #endregion
        
        /// <summary>
        /// From here, members go back to general texts although more ModeName members follow
        /// further down.
        /// </summary>
        [Description("The system will restart after pressing next")]
        TheSystemWillRestartAfterPressingNext,

        [Description("WetWasteContainerInplace")]
        WetWasteContainerInplacePrompt,

        /// <summary>
        /// AmbientTemperatureTooHigh_prompt keeps an underscore in its name, while its text has
        /// none.
        /// </summary>
        [Description("AmbientTemperatureTooHigh")]
        AmbientTemperatureTooHigh_prompt,

        [Description("Calculating...")]
        Calculating,

        /// <summary>
        /// The text "SHUTDOWN NOW" is in capitals. The name describes its role as a button text.
        /// </summary>
        [Description("SHUTDOWN NOW")]
        ImmediateShutdownButtonText,
        
        /// <summary>
        /// The Dental modes come after the region, so their values are not next to the other modes.
        /// ModeNameHighMixDental is ModeNameStandardWss plus six, because five general members sit
        /// between them. A range check on values from ModeNameDefaultMode would also catch those
        /// five.
        /// </summary>
        [Description("HighMix_Dental")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameHighMixDental,
        
        [Description("LongPrint_Dental")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameLongPrintDental,
        
        [Description("Standard_Dental")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameStandardDental,

        /// <summary>
        /// RemoteSessionButtonText sits between the Dental modes and ModeNameHighSpeed, splitting
        /// the mode members again.
        /// </summary>
        [Description("Remote Session")]
        RemoteSessionButtonText,
        
        /// <summary>
        /// ModeNameHighSpeed and the two Dental modes after it carry the same MRWSelectMaterials
        /// screen pair.
        /// </summary>
        [Description("HighSpeed")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameHighSpeed,

        [Description("HighSpeed_Dental")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameHighSpeedDental,
        
        [Description("SuperHighSpeed_Dental")]
        [ScreenNames("MRWSelectMaterials", "MRWSelectMaterialsAfterLongShutdown")]
        ModeNameSuperHighSpeedDental,

        /// <summary>
        /// The name and the text differ here. CopyDataFromHaspToDb shows "Restore previous", and
        /// CopyDataFromDbToHasp shows "Save changes".
        /// </summary>
        [Description("Restore previous")]
        CopyDataFromHaspToDb,

        [Description("Save changes")]
        CopyDataFromDbToHasp,

        /// <summary>
        /// The text has a capital F in "flash", while the name writes Noflash.
        /// </summary>
        [Description("No flash drive is detected")]
        NoflashDriveIsDetected,

        [Description("DataVerifyInHaspFileInvalid")]
        DataVerifyInHaspFileInvalid,

        [Description("Update Software from USB")]
        UpdateSoftwareFromUsb,

        /// <summary>
        /// The text holds a newline escape, so it shows "Warning:" and "Lower tray position" on two
        /// lines. The name says platter where the text says tray.
        /// </summary>
        [Description("Warning:\nLower tray position")]
        LowerPlatterPositionWarning,

        /// <summary>
        /// This is the short "Disconnected" text, separate from LoadCellDisconnected's longer one
        /// in the cartridge status group.
        /// </summary>
        [Description("Disconnected")]
        LoadCellDisconnectedShortStatusName,

        [Description("PreheaterFlushFailed")]
        PreheaterFlushFailed,

        /// <summary>
        /// TokenName and DetailsName add a Name suffix that their texts lack. The texts are
        /// "Token:" and "Details".
        /// </summary>
        [Description("Token:")]
        TokenName,

        [Description("Details")]
        DetailsName,

        /// <summary>
        /// Counters through CartridgeWeightCalibration are consecutive category labels.
        /// </summary>
        [Description("Counters")]
        Counters,

        [Description("Internal Use")]
        InternalUse,

        [Description("Printer Information")]
        PrinterInformation,

        [Description("Curing Module")]
        CuringModule,

        [Description("Pattern Test")]
        PatternTest,

        [Description("Air Filter External")]
        AirFilterExternal,

        [Description("Roller Module")]
        RollerModule,

        [Description("Preventive Maintenance")]
        PreventiveMaintenance,

        [Description("Print Heads Information")]
        PrintHeadsInformation,

        [Description("Block Materials")]
        BlockMaterials,

        [Description("Material Filter")]
        MaterialFilter,

        [Description("Print Head Weight Calibration")]
        PrintHeadWeightCalibration,

        [Description("Cartridge Weight Calibration")]
        CartridgeWeightCalibration,

        /// <summary>
        /// Connectivity through DecommissionFromGW label the gateway connection page. The last four
        /// texts are keys without spaces.
        /// </summary>
        [Description("Connectivity")]
        Connectivity,

        [Description("Commissioning Status")]
        CommissioningStatus,

        [Description("Certificates Status")]
        CertificatesStatus,

        [Description("Gateway IP Address")]
        GatewayIPAddress,

        [Description("Gateway Computer Name")]
        GatewayComputerName,

        [Description("MT Connect Agent Status")]
        MTConnectAgentStatus,

        [Description("Running")]
        Running,

        [Description("Stopped")]
        Stopped,

        [Description("Present")]
        Present,

        [Description("GWAutorization")]
        GWAutorization,

        [Description("ActivationCode")]
        ActivationCode,

        [Description("DisableGWAutorization")]
        DisableGWAutorization,

        [Description("DecommissionFromGW")]
        DecommissionFromGW,

        /// <summary>
        /// ResinPumps and WastePump are followed by GeneralInformation, PrintheadsCategory and
        /// Cartridge.
        /// </summary>
        [Description("Resin Pumps")]
        ResinPumps,

        [Description("Waste Pump")]
        WastePump,

        [Description("General Information")]
        GeneralInformation,

        /// <summary>
        /// PrintheadsCategory shows "Printheads" as one word, while the PrintHeads member shows
        /// "Print Heads".
        /// </summary>
        [Description("Printheads")]
        PrintheadsCategory,

        [Description("Cartridge")]
        Cartridge,

        /// <summary>
        /// Japanese, Korean and ChineseSimplified are the only members that list
        /// EnvSettingsLanguage. Each text is the language name in English, with ChineseSimplified
        /// written as one word.
        /// </summary>
        [Description("Japanese")]
        [ScreenNames("EnvSettingsLanguage")]
        Japanese,

        [Description("Korean")]
        [ScreenNames("EnvSettingsLanguage")]
        Korean,

        [Description("ChineseSimplified")]
        [ScreenNames("EnvSettingsLanguage")]
        ChineseSimplified,

        [Description("Print Heads Voltages")]
        PrintHeadsVoltages,

        [Description("Threshold:")]
        Threshold,

        /// <summary>
        /// RemoteSessionDescription holds one long sentence ending in a colon.
        /// </summary>
        [Description("Start remote session with Session Key or with the available Representative from the list:")]
        RemoteSessionDescription,

        [Description("Remote Session Status:")]
        RemoteSessionStatusHeader,

        /// <summary>
        /// Every RemoteSessionStatus text starts with "RemSessionStatusName " followed by the
        /// wording. The name's last part does not always match that wording: AuthenticationError
        /// shows a certificate message and ConnectionError shows "No internet connection".
        /// </summary>
        [Description("RemSessionStatusName Ready")]
        RemoteSessionStatusReady,

        [Description("RemSessionStatusName Failed due to a timeout")]
        RemoteSessionStatusTimeout,

        [Description("RemSessionStatusName Error")]
        RemoteSessionStatusError,

        [Description("RemSessionStatusName Initializing Session")]
        RemoteSessionStatusInitializingSession,

        [Description("RemSessionStatusName Representative not available")]
        RemoteSessionStatusRepresentativeNotAvailable,

        [Description("RemSessionStatusName Invalid Session Key")]
        RemoteSessionStatusInvalidSessionKey,

        /// <summary>
        /// Text about an invalid remote certificate, under a name ending in AuthenticationError.
        /// </summary>
        [Description("RemSessionStatusName The remote certificate is invalid")]
        RemoteSessionStatusAuthenticationError,

        [Description("RemSessionStatusName No internet connection")]
        RemoteSessionStatusConnectionError,

        [Description("RemSessionStatusName Downloads folder not found")]
        RemoteSessionStatusDownloadsFolderNotFound,

        /// <summary>
        /// StartRemoteSessionButton and SessionKeyHeader label the remote session controls.
        /// </summary>
        [Description("Start Remote Session")]
        StartRemoteSessionButton,

        [Description("Session Key:")]
        SessionKeyHeader,

        /// <summary>
        /// The board labels run from DaughterBoardType to ExpansionBoard. DaughterBoard's text is
        /// "Main Boards Daughter Board".
        /// </summary>
        [Description("Daughter Board Type")]
        DaughterBoardType,

        [Description("Daughter Board Version")]
        DaughterBoardVersion,

        [Description("Main Boards Daughter Board")]
        DaughterBoard,

        [Description("Head Board")]
        HeadBoard,

        [Description("Material Board")]
        MaterialBoard,

        [Description("Expansion Board")]
        ExpansionBoard,

        /// <summary>
        /// BuildTimeVersion, PartIdMainboard and SerialNumberMainboard are main board identity
        /// labels.
        /// </summary>
        [Description("Build Time Version")]
        BuildTimeVersion,

        [Description("Part Id Mainboard")]
        PartIdMainboard,

        [Description("Serial Number Mainboard")]
        SerialNumberMainboard,

        /// <summary>
        /// The three Connection Mask labels are consecutive. TMB and DTB appear in capitals only in
        /// the texts.
        /// </summary>
        [Description("Print Heads Connection Mask")]
        PrintHeadsConnectionMask,

        [Description("TMB Connection Mask")]
        TmbConnectionMask,

        [Description("DTB Connection Mask")]
        DtbConnectionMask,

        [Description("Please Wait")]
        PleaseWait,
        
        /// <summary>
        /// PrinterConnectivityStatus through UnhealthyGateway label gateway connection states, and
        /// the state texts start at Online.
        /// </summary>
        [Description("Printer Connectivity Status")]
        PrinterConnectivityStatus,

        [Description("Gateway Timestamp")]
        GatewayTimestamp,
        
        [Description("Printer Connection Status")]
        PrinterConnectionStatus,

        [Description("Online")]
        Online,

        [Description("Gateway Unavailable")]
        GatewayUnavailable,

        [Description("Disconnected from Gateway")]
        DisconnectedFromGateway,

        [Description("Gateway Not Connected to Cloud")]
        GatewayNotConnectedToCloud,

        [Description("Unhealthy Gateway")]
        UnhealthyGateway,

        /// <summary>
        /// MiniBootLoaderVersion through ExpansionBoardVersion are more version labels, separate
        /// from the earlier hardware configuration group.
        /// </summary>
        [Description("Mini Boot Loader Version")]
        MiniBootLoaderVersion,

        [Description("Boot Loader Version")]
        BootLoaderVersion,

        [Description("Expansion Board Hardware Revision")]
        ExpansionBoardHardwareRevision,

        [Description("Material Board Hardware Version")]
        MaterialBoardHardwareVersion,

        [Description("Expansion Board Version")]
        ExpansionBoardVersion,

        [Description("Channel Details")]
        ChannelDetails,

        [Description("Consumption remaining until end of transition")]
        ConsumptionRemainingUntilEndOfTransition,

        /// <summary>
        /// The text is a fixed sentence naming the topics of a disclaimer. It is not the disclaimer
        /// itself.
        /// </summary>
        [Description("Disclaimer text on MP, Tint, Transparency and biomechanical accuracy.")]
        DisclaimerText,

        /// <summary>
        /// The two bay consumption labels are consecutive, upper then lower.
        /// </summary>
        [Description("Consumption remaining for Upper bay")]
        ConsumptionRemainingForUpperBay,

        /// <summary>
        /// ConsumptionRemainingForLowerBay is the last member and has no trailing comma. A new
        /// member appended after it needs a comma added here, and appending is the only place where
        /// existing values stay the same.
        /// </summary>
        [Description("Consumption remaining for Lower bay")]
        ConsumptionRemainingForLowerBay
    }
}
