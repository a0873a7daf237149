using System.ComponentModel;

namespace Common.Business.Operations
{
    /// <summary>
    /// Primitive Operation Enums
    /// </summary>
    public enum OperationPrimitive
    {
        /// <summary>
        /// If you see this something is wrong!!
        /// </summary>
        [Description("If you see this something is wrong!!")]
        None,

        /// <summary>
        /// Save data to zip file
        /// </summary>
        [Description("Save data to zip file")]
        SaveDataToZipFile,

        /// <summary>
        /// Prevents resume of the top level sequence
        /// </summary>
        [Description("Prevents resume of the top level sequence")]
        PreventResume,

        

        /// <summary>
        /// Check if Headboard  is connected to Mainboard
        /// </summary>
        [Description("Check if Headboard  is connected to Mainboard")]
        BitCheckHeadboardConnectionToMainboard,

        /// <summary>
        /// Activate fan by Id
        /// </summary>
        [Description("Activate fan by Id")]
        EnvironmentFansOnOffById,

        /// <summary>
        /// Check Fan speed in BIT
        /// </summary>
        [Description("Check Fan speed in BIT")]
        BitCheckFanSpeed,

        /// <summary>
        /// Execute sequences based on the user's selections
        /// </summary>
        [Description("Execute sequences based on the user's selections")]
        LoopFromList,

        /// <summary>
        /// Turn on/off Preheater Flushing Required flag
        /// </summary>
        [Description("Turn on/off Preheater Flushing Required flag")]
        PreheaterFlushingOnOff,

        /// <summary>
        /// Find max temperature between all heaters and set it as a set point for all heaters
        /// </summary>
        [Description("Find max temperature between all heaters and set it as a set point for all heaters")]
        HeatersOnMaxTemp,

        /// <summary>
        /// Sampling values and status to compare later on
        /// </summary>
        [Description("Sampling values and status to compare later on")]
        BitSample,

        /// <summary>
        /// Setting heater state
        /// </summary>
        [Description("Setting heater state")]
        SetHeaterState,

        /// <summary>
        /// Turns the heater on and off by id
        /// </summary>
        [Description("Turns the heater on and off by id")]
        EnableHeater,

        /// <summary>
        /// Capture current heater temperature
        /// </summary>
        [Description("Capture current heater temperature")]
        CaptureCurrentHeaterTemperature,

        /// <summary>
        /// Set BIT Id in Diagnostic Manager
        /// </summary>
        [Description("Set BIT Id in Diagnostic Manager")]
        SetBitId,

        /// <summary>
        ///  Performs Built In Test
        /// </summary>
        [Description("Performs Built In Test")]
        Bit,

        /// <summary>
        /// Update Fw Parameters From Db
        /// </summary>
        [Description("Update Fw Parameters From Db")]
        UpdateFwParametersFromDb,



        /// <summary>
        /// Move platter z axis in Tray Height Adjustment
        /// </summary>
        [Description("Move platter z axis in Tray Height Adjustment")]
        MovePlatterAxisInTrayHeightAdjustment,

        /// <summary>
        /// Unlock platter theta
        /// </summary>
        [Description("Unlock platter theta")]
        DisablePlatterTheta,
        
        /// <summary>
        /// Unlock roller
        /// </summary>
        [Description("Unlock roller")]
        DisableRoller,

        /// <summary>
        /// Tray Height Adjustment
        /// </summary>
        [Description("Tray Height Adjustment")]
        TrayHeightAdjustment,

        /// <summary>
        /// Selective Set Headboard Vpp
        /// </summary>
        [Description("Selective Set Headboard Vpp")]
        SelectiveSetHeadboardVpp,

        /// <summary>
        /// This primitive calibrates the block flood sensor.
        /// </summary>
        [Description("This primitive calibrates the block flood sensor")]
        BlockFloodSensorCalibration,

        /// <summary>
        /// Bofa Enable
        /// </summary>
        [Description("Bofa Enable")]
        BofaEnable,

        /// <summary>
        /// Set active cartridge per channel
        /// </summary>
        [Description("Set active cartridge per channel")]
        SetActiveCartridge,

        /// <summary>
        /// CleansersMrwSuccessful
        /// </summary>
        [Description("CleansersMrwSuccessful")]
        CleansersMrwSuccessful,

        /// <summary>
        /// Disables the currently active bay
        /// </summary>
        [Description("Disables the currently active bay")]
        DisableActiveBay,
        
        /// <summary>
        /// Exports C2V file to pre-determined folder.
        /// </summary>
        [Description("Exports C2V file to pre-determined folder.")]
        ExportC2VFile,

        /// <summary>
        /// Launching SW Installer 
        /// </summary>
        [Description("Launching SW Installer ")]
        LaunchInstallerCommand,

        /// <summary>
        /// Clean Gc Job Queue
        /// </summary>
        [Description("Cleans all jobs from GC Job Queue")]
        CleanGCJobQueue,
       
        /// <summary>
        /// Move theta axis at specified speed/Stop theta axis
        /// </summary>
        [Description("Move theta axis at specified speed/Stop theta axis")]
        MoveThetaAxis,

        /// <summary>
        /// WetHOW - Fire all the printhead nozzles
        /// </summary>
        [Description("WetHOW - Fire all the printhead nozzles")]
        WetHOWFireAll,

        /// <summary>
        /// WetHOW - Set the Vpp for a printhead
        /// </summary>
        [Description("WetHOW - Set the Vpp for a printhead")]
        WetHOWSetHeadboardVpp,

        /// <summary>
        /// Timer Operation
        /// </summary>
        [Description("Timer Operation")]
        TimerOperation,

        /// <summary>
        /// all WetHOW operations included in this primitive
        /// </summary>
        [Description("all WetHOW operations included in this primitive")]
        WetHOWMain,

        /// <summary>
        /// Post Print Uv Scanning
        /// </summary>
        [Description("Post Print Uv Scanning")]
        PostPrintUvScanning,

        /// <summary>
        /// Manages Initial Printer Setup wizard progress
        /// </summary>
        [Description("Manages Initial Printer Setup wizard progress")]
        InitialPrinterSetup,

        /// <summary>
        /// Write To Db Before Shut Down 
        /// </summary>
        [Description("Write To Db Before Shut Down")]
        SaveMrwStatusSnapShot,

        /// <summary>
        /// Hasp RW File Operation
        /// </summary>
        [Description("Hasp RW File Operation")]
        HaspFile,

        /// <summary>
        /// Move material pump
        /// </summary>
        [Description("Moves material pump")]
        MoveMaterialPump,

        /// <summary>
        /// StartMrwPrint
        /// </summary>
        [Description("Replace materials by printing a special local job")]
        StartMrwPrint,

        /// <summary>
        /// MrwSelectMaterials
        /// </summary>
        [Description("Mrw Select Materials")]
        MrwSelectMaterials,

        /// <summary>
        /// MrwHowSuccess
        /// </summary>
        [Description("The channels are out of MRW's HOW state")]
        MaterialManagerHowSuccess,

        
        /// <summary>
        /// Environment Settings
        /// </summary>
        [Description("Defines environment settings of the printer")]
        EnvironmentSettings,

        /// <summary>
        /// Wiper Calibration
        /// </summary>
        [Description("Wiper calibration operations")]
        WiperCalibration,


        /// <summary>
        /// Cache table operation
        /// </summary>
        [Description("Cache table operation")]
        CacheTableOperation,


        /// <summary>
        /// Reset Mainboard
        /// </summary>
        [Description("Reset Mainboard")]
        ResetMainboard,

        /// <summary>
        /// Reset counters 
        /// </summary>
        [Description("Reset counters ")]
        ResetCounters,

        /// <summary>
        /// Cancel Print job and Maintenance job (if any)
        /// </summary>
        [Description("Cancel Print job and Maintenance job (if any)")]
        CancelAllJobs,

        /// <summary>
        /// Load Cell Calibration Wizard
        /// </summary>
        [Description("Load Cell Calibration Wizard")]
        LoadCellCalibration,

        /// <summary>
        /// Allows to select cartridges and waste container
        /// </summary>
        [Description("Allows to select cartridges and waste container")]
        SelectCartridgesAndWasteContainer,

        /// <summary>
        /// Initialize/Home the Platter (Z) Axis
        /// </summary>
        [Description("Initialize/Home the Platter (Z) Axis")]
        InitPlatterAxis,

        /// <summary>
        /// Initialize/Home the UV Lamp Axis
        /// </summary>
        [Description("Initialize/Home the UV Lamp Axis")]
        InitUvAxis,

        /// <summary>
        /// Initialize/Home the Printhead Axis
        /// </summary>
        [Description("Initialize/Home the Printhead Axis")]
        InitPrintheadAxis,

        /// <summary>
        /// Initialize/Home the Service Station wiper Axis
        /// </summary>
        [Description("Initialize/Home the Service Station wiper Axis")]
        InitServiceStationAxis,

        /// <summary>
        /// Move the Platter (Z) Axis
        /// </summary>
        [Description("Move the Platter (Z) Axis")]
        MovePlatterAxis,

        /// <summary>
        /// Move the UV Axis
        /// </summary>
        [Description("Move the UV Axis")]
        MoveUvAxis,

        /// <summary>
        /// Move the Printhead Axis
        /// </summary>
        [Description("Move the Printhead Axis")]
        MovePrintheadAxis,

        /// <summary>
        /// Move the Service Station Axis
        /// </summary>
        [Description("Move the Service Station Axis")]
        MoveServiceStationAxis,

        /// <summary>
        /// Initialize the Printhead and Service Station Axes
        /// </summary>
        [Description("Initialize the Printhead and Service Station Axes")]
        InitMaint,

        /// <summary>
        /// Move the printhead to the service station position
        /// </summary>
        [Description("Move the printhead to the service station position")]
        MaintMoveToSs,

        /// <summary>
        /// Wipe the printheads moving out from the service station
        /// </summary>
        [Description("Wipe the printheads moving out from the service station")]
        MaintWipe,

        /// <summary>
        /// Perform an air purge
        /// </summary>
        [Description("Perform an air purge")]
        Purge,

        /// <summary>
        /// Empty the head
        /// </summary>
        [Description("Empty the head")]
        EmptyHead,

        /// <summary>
        /// Fire all the printhead nozzles
        /// </summary>
        [Description("Fire all the printhead nozzles")]
        FireAll,

        /// <summary>
        /// Enable/Disable the pressvac system
        /// </summary>
        [Description("Enable/Disable the pressvac system")]
        PressVac,

        /// <summary>
        /// Enable/Disable automatic refilling of the printheads
        /// </summary>
        [Description("Enable/Disable automatic refilling of the printheads")]
        SetBlockAutofill,

        /// <summary>
        /// Start/Stop spinning the roller
        /// </summary>
        [Description("Start/Stop spinning the roller")]
        RunRoller,

        /// <summary>
        /// Turn on the waste curing LEDs that are on the sides of the waste container
        /// </summary>
        [Description("Turn on the waste curing LEDs that are on the sides of the waste container")]
        AlongWasteCure,

        /// <summary>
        /// Turn on the waste curing LEDs that are on the top of the waste container
        /// </summary>
        [Description("Turn on the waste curing LEDs that are on the top of the waste container")]
        FreezeWaste,

        /// <summary>
        /// Retract material back into the cartridges (spin the pumps backwards)
        /// </summary>
        [Description("Retract material back into the cartridges (spin the pumps backwards)")]
        RetractMaterial,

        /// <summary>
        /// Simulate an error
        /// </summary>
        [Description("Simulate an error")]
        ErrorSimulator,

        /// <summary>
        /// Perform an Air Blast purge - first step
        /// </summary>
        [Description("Perform an Air Blast purge - first step")]
        AirBlast,

        /// <summary>
        /// Write a value to a headboard register
        /// </summary>
        [Description("Write a value to a headboard register")]
        WriteHeadboardReg,

        /// <summary>
        /// Read a value from a headboard register
        /// </summary>
        [Description("Read a value from a headboard register")]
        ReadHeadboardReg,

        /// <summary>
        /// Set the Vpp for a printhead
        /// </summary>
        [Description("Set the Vpp for a printhead")]
        SetHeadboardVpp,

        /// <summary>
        /// Set the firing waveform for a printhead
        /// </summary>
        [Description("Set the firing waveform for a printhead")]
        SetHeadboardWaveform,

        /// <summary>
        /// Raise an error operation
        /// </summary>
        [Description("Raise an error operation")]
        RaiseErrorOperation,

        /// <summary>
        /// Turn the heaters on or off
        /// </summary>
        [Description("Turn the heaters on or off")]
        HeatersOnOff,

        /// <summary>
        /// Lock/Unlock the printers door
        /// </summary>
        [Description("Lock/Unlock the printers door")]
        LockUnlockDoor,

        /// <summary>
        /// Set the intensity of the UV lamp
        /// </summary>
        [Description("Set the intensity of the UV lamp")]
        SetMainUvIntensity,

        /// <summary>
        /// Set the state that the firmware's level sense (print block refilling) control loop is in
        /// </summary>
        [Description("Set the state that the firmware's level sense (print block refilling) control loop is in")]
        SetLevelSenseState,

        /// <summary>
        /// Disable the platter (Z) axis, will need to run InitPlatterAxis before moving motor again
        /// </summary>
        [Description("Disable the platter (Z) axis, will need to run InitPlatterAxis before moving motor again")]
        DisablePlatterAxis,

        /// <summary>
        /// Disable the printhead axis, will need to run InitPrintheadAxis before moving motor again
        /// </summary>
        [Description("Disable the printhead axis, will need to run InitPrintheadAxis before moving motor again")]
        DisablePrintheadAxis,

        /// <summary>
        /// Disable the service station axis, will need to run InitServiceStationAxis before moving motor again
        /// </summary>
        [Description("Disable the service station axis, will need to run InitServiceStationAxis before moving motor again")]
        DisableServiceStationAxis,

        /// <summary>
        /// Disable the UV axis, will need to run InitUvAxis before moving motor again
        /// </summary>
        [Description("Disable the UV axis, will need to run InitUvAxis before moving motor again")]
        DisableUvAxis,

        /// <summary>
        /// Clear any errors
        /// </summary>
        [Description("Clear any errors")]
        ClearErrorState,

        /// <summary>
        /// Write a value to one of the headboard's PCIe registers
        /// </summary>
        [Description("Write a value to one of the headboard's PCIe registers")]
        WriteHeadboardDriverReg,

        /// <summary>
        /// Power down the printer
        /// </summary>
        [Description("Power down the printer")]
        PowerDown,

        /// <summary>
        /// Calibrate the vacuum (low pressure) sensor
        /// </summary>
        [Description("Calibrate the vacuum (low pressure) sensor")]
        VacuumCalibration,

        /// <summary>
        /// Calibrate the high pressure sensor
        /// </summary>
        [Description("Calibrate the high pressure sensor")]
        PressureCalibration,

        /// <summary>
        /// Set the state of the firmware's main state machine
        /// </summary>
        [Description("Set the state of the firmware's main state machine")]
        SetFirmwareState,

        /// <summary>
        /// Read a value from one of the headboard's PCIe registers
        /// </summary>
        [Description("Read a value from one of the headboard's PCIe registers")]
        ReadWritePrintheadData,

        /// <summary>
        /// Move the printheads to the 'wipe in' position
        /// </summary>
        [Description("Move the printheads to the 'wipe in' position")]
        MaintMoveToWipeIn,

        /// <summary>
        /// Wipe the printheads moving back into the service station
        /// </summary>
        [Description("Wipe the printheads moving back into the service station")]
        MaintWipeIn,

        /// <summary>
        /// Print an internal print job
        /// </summary>
        [Description("Print an internal print job")]
        RunPrintJob,

        /// <summary>
        /// Turn the printers cooling fans on/off
        /// </summary>
        [Description("Turn the printers cooling fans on/off")]
        EnvironmentFansOnOff,

        /// <summary>
        /// Move one of the material pumps
        /// </summary>
        [Description("Move one of the material pumps")]
        PumpMove,

        /// <summary>
        /// Masks an error alert
        /// </summary>
        [Description("Masks an error alert")]
        MaskAlert,

        /// <summary>
        /// Cancels print job if too many travel ID mismatches occur
        /// </summary>
        [Description("Cancels print job if too many travel ID mismatches occur")]
        CancelOnTravelIdMismatch,
       
        /// <summary>
        /// Configure parameters for print job
        /// </summary>
        [Description("Configure parameters for a the incoming print job")]
        ParameterDominationOperation,

        /// <summary>
        /// Cancels print job if too many roller knocks occur
        /// </summary>
        [Description("Cancels print job if too many roller knocks occur")]
        CancelOnRollerKnock,

        /// <summary>
        /// Calibrates cartridge level and needle sensors
        /// </summary>
        [Description("Calibrates cartridge level and needle sensors")]
        CalibrateCartridge,

        /// <summary>
        /// Clears all active firmware errors in one asynch operation
        /// </summary>
        [Description("Clears all active firmware errors in one asynch operation")]
        ClearActiveErrors,

        /// <summary>
        /// Read or Write position compensation tables for R-axis or Z-axis
        /// </summary>
        [Description("Read or Write position compensation tables for R-axis or Z-axis")]
        ReadWritePositionCompensation,

        /// <summary>
        /// Perform an Air Blast purge - final step
        /// </summary>
        [Description("Perform an Air Blast purge - final step")]
        AirBlastFinalize,

        /// <summary>
        /// Cancels print job if too many filling timeout errors occur
        /// </summary>
        [Description("Cancels print job if too many filling timeout errors occur")]
        CancelOnFillingTimeout,

        /// <summary>
        /// Cancels print job if too many Theta stalls occur
        /// </summary>
        [Description("Cancels print job if too many Theta stalls occur")]
        CancelOnThetaStall,

        /// <summary>
        /// all HOW operations included in this primitive, supports dataSharing
        /// </summary>
        [Description("all HOW operations included in this primitive, supports dataSharing")]
        HOWMain,

        /// <summary>
        /// Geometrical calibration wizard
        /// </summary>
        [Description("Geometrical calibration wizard")]
        GeoCalibration,

        /// <summary>
        /// Wet Waste pump primitive
        /// </summary>
        [Description("Wet Waste pump primitive")]
        WetWastePump,

        /// <summary>
        /// Ignore error
        /// </summary>
        [Description("Ignore error")]
        IgnoreError,

        /// <summary>
        /// Save expected material
        /// </summary>
        [Description("Save expected material")]
        SaveExpectedMaterial,

        /// <summary>
        /// all HRW operations included in this primitive
        /// </summary>
        [Description("all HRW operations included in this primitive")]
        HRWMain,

        /// <summary>
        /// Enable Stop
        /// </summary>
        [Description("Enable Stop")]
        EnableStop,

        /// <summary>
        /// Database migration
        /// </summary>
        [Description("Database migration")]
        DatabaseMigration,

        /// <summary>
        /// Check Missing Nozzles
        /// </summary>
        [Description("Check Missing Nozzles")]
        CheckMissingNozzles,

        /// <summary>
        /// Set To Error To Be Popupable
        /// </summary>
        [Description("Set to error to be Popupable")]
        SetErrorPopupable,

        /// <summary>
        /// Move theta axis at specified speed and for specified time from index.
        /// </summary>
        [Description("Move theta axis at specified speed and for specified time from index.")]
        MoveThetaAbs,

        /// <summary>
        /// Indication of the block status
        /// </summary>
        [Description("Indication of the block status")]
        BlockStatus,

        /// <summary>
        /// Updates Last Operation status to be send to QT
        /// </summary>
        [Description("Updates Last Operation status to be send to QT")]
        SetIsLastOperation,

        /// <summary>
        /// Cancels print job if too many Theta encoder errors occur
        /// </summary>
        [Description("Cancels print job if too many Theta encoder errors occur")]
        CancelOnThetaEncoderError,

        /// <summary>
        /// Service Station Led On/Off
        /// </summary>
        [Description("Service Station Led On/Off")]
        ServiceStationLed,

        /// <summary>
        /// Send Message to MRW Manager
        /// </summary>
        [Description("Send Message to MRW Manager")]
        SendMrwMessage,

        /// <summary>
        /// If you see this something is wrong!!
        /// </summary>
        [Description("If you see this something is wrong!!")]
        Conditional,

        /// <summary>
        /// Checks if any of the selected machine restrictions exist
        /// </summary>
        [Description("Checks if any of the selected machine restrictions exist")]
        CheckMachineRestrictions,

        /// <summary>
        /// Loads V2C file into the dongle.
        /// </summary>
        [Description("Loads V2C file into the dongle.")]
        LoadV2CFile,

        /// <summary>
        /// Checks if a file specified by filepath exists.
        /// </summary>
        [Description("Checks if a file specified by filepath exists.")]
        FileExists,

        /// <summary>
        /// Checks if a USB drive is plugged in to the machine.
        /// </summary>
        [Description("Checks if a USB drive is plugged in to the machine.")]
        UsbDriveAvailable,

        /// <summary>
        /// Is Parameter Valid?
        /// </summary>
        [Description("Is parameter value valid?")]
        IsParameterValid,

        /// <summary>
        /// Geo Calibration File Added by GC
        /// </summary>
        [Description("Geo Calibration File Added by GC")]
        IsGeoCalibFileExist,

        /// <summary>
        /// Checks LCC conditions depending on the wizards stage
        /// </summary>
        [Description("Checks conditions for Load Cell Calibration wizard depending on the wizard stage")]
        IsLoadCellCalibrationEnabledToContinue,

        /// <summary>
        /// Prompt to Continue
        /// </summary>
        [Description("Prompt the user to continue")]
        PromptToContinue,

        /// <summary>
        /// Prompt Yes or No
        /// </summary>
        [Description("Prompt the user to select yes or no")]
        PromptYesNo,

        /// <summary>
        /// Prompt User
        /// </summary>
        [Description("If you see this something is wrong!!")]
        PromptUser,

        /// <summary>
        /// Repeat
        /// </summary>
        [Description("Repeat a portion of a sequence a specified number of times")]
        Repeat,

        /// <summary>
        /// Wait
        /// </summary>
        [Description("Wait for a specified time interval in milliseconds")]
        Wait,

        /// <summary>
        /// Select from list
        /// </summary>
        [Description("Select a branch from a list")]
        SelectFromList,

        /// <summary>
        /// Enter Value
        /// </summary>
        [Description("Enter a value")]
        EnterValue,

        /// <summary>
        /// Embedded sequence
        /// </summary>
        [Description("Run another sequence as a subroutine")]
        EmbeddedSequence,

        /// <summary>
        /// In Job Branch
        /// </summary>
        [Description("Select which branch of a maintenance sequence to perform")]
        InJobBranch,

        /// <summary>
        /// Status Action
        /// </summary>
        [Description("Perform an action based on the value of one or more printer status elements")]
        StatusAction,

        /// <summary>
        /// Set Parameter
        /// </summary>
        [Description("Set a printer parameter to a database or designer value, or update the database with a user value")]
        SetParameter,

        /// <summary>
        /// Update From Parameter
        /// </summary>
        [Description("Change primitive property values to parameter values at runtime")]
        UpdateFromParameter,

        /// <summary>
        /// Save Status To Parameter
        /// </summary>
        [Description("Update a parameter value with a new value calculated from a printer status element")]
        SaveStatusToParameter,

        /// <summary>
        /// Select Channels
        /// </summary>
        [Description("Select which material channels to operate on")]
        SelectChannels,

        /// <summary>
        /// Select Printheads
        /// </summary>
        [Description("Select which printheads to operate on")]
        SelectPrintheads,

        /// <summary>
        /// Exit Loop
        /// </summary>
        [Description("Exit a loop in a sequence when a condition is met")]
        ExitLoop,

        /// <summary>
        /// Recover Print job
        /// </summary>
        [Description("Notify in case there is a failed print job")]
        RecoverPrintJob,

        /// <summary>
        /// Primitive Duration
        /// </summary>
        [Description("Select a branch based on the time spent in an earlier primitive")]
        PrimitiveDuration,

        /// <summary>
        /// Generic display True/False operation
        /// </summary>
        [Description("Select a branch based on a value read from the Shared Data interface")]
        GenericTrueFalse,

        /// <summary>
        /// Checks if waste door is closed, cartridge in place, waste is not full and waste cartridge is ready
        /// </summary>
        [Description("Checks if waste door is closed, cartridge in place, waste is not full and waste cartridge is ready")]
        IsWetWasteEnabled,

        /// <summary>
        /// Recover wizard
        /// </summary>
        [Description("Notify in case there is an uncompleted wizard")]
        RecoverWizard,

        /// <summary>
        /// Parameter Action
        /// </summary>
        [Description("Perform an action based on the value of one or more Parameters")]
        ParameterAction,
    }
}
