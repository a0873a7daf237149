/*
 * Holds one configuration object per operation primitive and brings a configuration up to date
 * through a chain of versioned steps. The class passes its current Version, 1.120, to the
 * VersionedConfiguration base. GetMigrations supplies the steps, each with a from-version, a
 * to-version and an action that assigns default objects to the properties added or reshaped at
 * that version. GetConfiguration is the read path: it maps an OperationPrimitive value to its
 * property and returns whatever object that property holds at the time. Both paths work on the
 * same settable properties, so an object a step has assigned is the one a later GetConfiguration
 * call returns.
 */
using System;
using System.Collections.Generic;
using Common.Business.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;
using Common.Services;
using Common.Services.Errors;

namespace Common.Business.Configuration.Primitives
{
    public sealed class PrimitivesConfiguration : VersionedConfiguration, IPrimitivesConfiguration
    {
        #region Private Fields

        /// <summary>
        /// Current schema version handed to the base constructor, equal to the to-version of the
        /// last step in GetMigrations (1.119 to 1.120). System.Version compares the minor part as a
        /// whole integer, so 1.120 sorts after 1.13 and 1.99, and new Version(1, 10) is larger than
        /// new Version(1, 1) rather than equal to it. The minor numbers here are step counters, not
        /// decimal fractions.
        /// </summary>
        private static readonly Version Version = new Version(1, 120);

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Passes Version to the base. This constructor assigns no primitive property itself, so
        /// every property stays null here until a migration action or a caller using the public
        /// setters fills it.
        /// </summary>
        public PrimitivesConfiguration() : base(Version)
        {
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Returns the upgrade chain as a new array on every call, in ascending order. Each step's
        /// from-version is the previous step's to-version, running from 0.0 to 1.120 with no gap or
        /// overlap. Each action writes the properties of this instance directly. An assignment
        /// builds a new object, so the previous object and every value in it are replaced, not
        /// merged. Steps with empty actions change nothing but still carry the chain one minor
        /// number forward.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations() => new[]
        {
            new ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
            new ConfigMigration(new Version(1, 0), new Version(1, 1), () => { }),
            new ConfigMigration(new Version(1, 1), new Version(1, 2), () =>
            {
                // First step that fills anything: three axis init objects, each with a one-minute
                // timeout, plus default SetBlockAutofill and PressVac. The 1.3 to 1.4 step
                // rebuilds the same three init objects, and later steps rebuild SetBlockAutofill
                // and PressVac, so a configuration that passes all of these steps keeps only the
                // latest objects.
                InitPlatterAxis = new InitPlatterAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
                InitPrintheadAxis = new InitPrintheadAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
                InitUvAxis = new InitUvAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
                SetBlockAutofill = new SetBlockAutofillConfiguration();
                PressVac = new PressVacConfiguration();
            }),
            new ConfigMigration(new Version(1, 2), new Version(1, 3), () =>
            {
                // FireAll first appears here with only a 1 ms Duration. The 1.5 to 1.6 and 1.11 to
                // 1.12 steps each replace it whole, so a configuration that passes all three steps
                // ends with a 200 ms Duration.
                FireAll = new FireAllConfiguration
                {
                    Duration = TimeSpan.FromMilliseconds(1)
                };
            }),
            new ConfigMigration(new Version(1, 3), new Version(1, 4), () =>
            {
                // Rebuilds the three init axes from the 1.1 to 1.2 step with the same one-minute
                // timeout and adds the service station axis. Because new objects are assigned, any
                // timeout changed on the earlier objects is lost at this step.
                InitPlatterAxis = new InitPlatterAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
                InitUvAxis = new InitUvAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
                InitPrintheadAxis = new InitPrintheadAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
                InitServiceStationAxis = new InitServiceStationAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
                // Each move configuration gets a two-minute timeout and its own Speed literal. The
                // four speeds are independent values and none is derived from another.
                MovePlatterAxis = new MovePlatterAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(2.0),
                    Speed = 7680
                };
                MoveUvAxis = new MoveUvAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(2.0),
                    Speed = 410450
                };
                MovePrintheadAxis = new MovePrintheadAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(2.0),
                    Speed = 228600
                };
                MoveServiceStationAxis = new MoveServiceStationAxisConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(2.0),
                    Speed = 10000
                };
                // TimeSpan.FromMinutes(1.5) is 90 seconds, thirty seconds longer than the
                // MaintMoveToSs and MaintWipe timeouts set just below.
                InitMaint = new InitMaintConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.5)
                };
                MaintMoveToSs = new MaintMoveToSsConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
                MaintWipe = new MaintWipeConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
                // AlongWasteCure gets a 14-second Duration and a DutyCycle of 100. This is the
                // only step in the chain that assigns it, so later steps leave these values alone.
                AlongWasteCure = new AlongWasteCureConfiguration
                {
                    Duration = TimeSpan.FromSeconds(14),
                    DutyCycle = 100
                };
            }),
            new ConfigMigration(new Version(1, 4), new Version(1, 5), () =>
            {
                // The only step that creates ErrorSimulator. Its Error is constructed from the
                // integer 0 exactly as written.
                ErrorSimulator = new ErrorSimulatorConfiguration
                {
                    Error = new Error(0)
                };
            }),
            new ConfigMigration(new Version(1, 5), new Version(1, 6), () =>
            {
                // Replaces the 1.2 to 1.3 FireAll whole. FrequencyHz, NumFires and a 200 ms
                // Duration are set, and the earlier 1 ms Duration is not carried over. NumFires is
                // -1 here and again in the 1.11 to 1.12 object.
                FireAll = new FireAllConfiguration
                {
                    FrequencyHz = 38000,
                    NumFires = -1,
                    Duration = TimeSpan.FromMilliseconds(200)
                };
            }),
            new ConfigMigration(new Version(1, 6), new Version(1, 7), () =>
            {
                // Assigns a fresh default SetBlockAutofill, discarding the one from the 1.1 to 1.2
                // step and any values set on it since.
                SetBlockAutofill = new SetBlockAutofillConfiguration();
            }),
            new ConfigMigration(new Version(1, 7), new Version(1, 8), () =>
            {
                // Replaces the default PressVac from the 1.1 to 1.2 step with one whose Enable is
                // true.
                PressVac = new PressVacConfiguration { Enable = true };
            }),
            new ConfigMigration(new Version(1, 8), new Version(1, 9), () => { }),
            new ConfigMigration(new Version(1, 9), new Version(1, 10), () =>
            {
                // The only assignment of Comment, whose setter is private. No code in this class
                // reads the value back.
                Comment = "WC_Parameters_Version_2.1";
            }),
            new ConfigMigration(new Version(1, 10), new Version(1, 11), () => { }),
            new ConfigMigration(new Version(1, 11), new Version(1, 12), () =>
            {
                // The write defaults to address 0x00 with value 0xAAAA. The read below uses 00000,
                // which C# reads as decimal zero because it has no leading-zero octal literals, so
                // both start at the same address.
                WriteHeadboardReg = new WriteHeadboardRegConfiguration
                {
                    Address = 0x00,
                    Value = 0xAAAA
                };
                // ReadHeadboardReg is created only in this step and is never rebuilt afterwards.
                ReadHeadboardReg = new ReadHeadboardRegConfiguration
                {
                    Address = 00000
                };
                // SetHeadboardVpp targets head 0 with Volts 26. The 1.13 to 1.14 step rebuilds it
                // with the same two values and adds a 60-second Timeout.
                SetHeadboardVpp = new SetHeadboardVppConfiguration
                {
                    Head = 0,
                    Volts = 26f
                };
                // Only NumPulses (1), Fall1TenNs (670) and StatesDelayTenNs (18) are non-zero.
                // Every other timing field is written as 0 explicitly, so the result does not
                // depend on the constructor's defaults.
                SetHeadboardWaveform = new SetHeadboardWaveformConfiguration
                {
                    Head = 0,
                    NumPulses = 1,
                    Fall1TenNs = 670,
                    Dwell1TenNs = 0,
                    Delay1TenNs = 0,
                    Width2TenNs = 0,
                    Mn2TenNs = 0,
                    Hin2TenNs = 0,
                    StatesDelayTenNs = 18
                };
                // Third and last FireAll in the chain. It keeps the frequency, fire count and 200
                // ms duration of the 1.5 to 1.6 object and now sets both OddChannels and
                // EvenChannels to true.
                FireAll = new FireAllConfiguration
                {
                    OddChannels = true,
                    EvenChannels = true,
                    FrequencyHz = 38000,
                    NumFires = -1,
                    Duration = TimeSpan.FromMilliseconds(200)
                };
                // RaiseErrorOperation is built with its parameterless constructor, and no later
                // step touches it.
                RaiseErrorOperation = new RaiseErrorOperationConfiguration();
            }),
            new ConfigMigration(new Version(1, 12), new Version(1, 13), () =>
            {
                // HeatersOnOff starts with State Off and both setpoints at 65000. The 1.29 to 1.30
                // step assigns an object with the same three values, which resets any setpoint
                // changed between the two steps.
                HeatersOnOff = new HeatersOnOffConfiguration
                {
                    State = HeaterState.Off,
                    BlockSetpointMillidegC = 65000,
                    PreheatSetpointMillidegC = 65000
                };
                // First AirBlast object. The very next step replaces it with one that also has a
                // Timeout, so a configuration passing both steps ends with the 1.13 to 1.14
                // object.
                AirBlast = new AirBlastConfiguration
                {
                    PressureMilliPsi = 5000,
                    BuildSpeed = 32000,
                    BuildTimeout = TimeSpan.FromMilliseconds(60000),
                    PurgeTime = TimeSpan.FromMilliseconds(3000),
                    PurgeSpeed = 0,
                    RecoverSpeed = 32000
                };
            }),
            new ConfigMigration(new Version(1, 13), new Version(1, 14), () =>
            {
                // This replaces the AirBlast object from the 1.12 to 1.13 step, so the pressure,
                // speed and time values are listed again and Timeout (90 s) is added.
                AirBlast = new AirBlastConfiguration
                {
                    PressureMilliPsi = 5000,
                    BuildSpeed = 32000,
                    BuildTimeout = TimeSpan.FromMilliseconds(60000),
                    PurgeTime = TimeSpan.FromMilliseconds(3000),
                    PurgeSpeed = 0,
                    RecoverSpeed = 32000,
                    Timeout = TimeSpan.FromMilliseconds(90000)
                };
                // Same head and volts as the 1.11 to 1.12 object, now with a Timeout.
                // FromMilliseconds(60000) is one minute.
                SetHeadboardVpp = new SetHeadboardVppConfiguration
                {
                    Head = 0,
                    Volts = 26f,
                    Timeout = TimeSpan.FromMilliseconds(60000)
                };
                // LockUnlockDoor gets the same one-minute (60000 ms) timeout used by the other
                // objects in this step.
                LockUnlockDoor = new LockUnlockDoorConfiguration
                {
                    Timeout = TimeSpan.FromMilliseconds(60000)
                };
                // SetMainUvIntensity starts with Intensity 100, and no later step changes it.
                SetMainUvIntensity = new SetMainUvIntensityConfiguration
                {
                    Intensity = 100
                };
                // Level sensing starts in the Off state of MdsLevelSenseState.
                SetLevelSenseState = new SetLevelSenseStateConfiguration
                {
                    State = MdsLevelSenseState.Off
                };
                // The four axis disable objects and StatusAction are created with parameterless
                // constructors, all in this one step.
                DisablePlatterAxis = new DisablePlatterAxisConfiguration();
                DisablePrintheadAxis = new DisablePrintheadAxisConfiguration();
                DisableServiceStationAxis = new DisableServiceStationAxisConfiguration();
                DisableUvAxis = new DisableUvAxisConfiguration();
                StatusAction = new StatusActionConfiguration();
            }),
            new ConfigMigration(new Version(1, 14), new Version(1, 15), () => { }),
            new ConfigMigration(new Version(1, 15), new Version(1, 16), () => { }),
            new ConfigMigration(new Version(1, 16), new Version(1, 17), () =>
            {
                // ClearErrorState is created with ClearOfflineErrors set to true, and nothing
                // later in the chain replaces it.
                ClearErrorState = new ClearErrorStateConfiguration
                {
                    ClearOfflineErrors = true
                };
            }),
            new ConfigMigration(new Version(1, 17), new Version(1, 18), () =>
            {
                // Default SetParameter. The 1.46 to 1.47 step replaces it with an explicit Mode
                // and a null ParameterList.
                SetParameter = new SetParameterConfiguration();
            }),
            new ConfigMigration(new Version(1, 18), new Version(1, 19), () =>
            {
                // The property is named RunRoller but holds an IRollerConfiguration, so the
                // property and class names differ. GetConfiguration maps
                // OperationPrimitive.RunRoller to it.
                RunRoller = new RollerConfiguration();
            }),
            new ConfigMigration(new Version(1, 19), new Version(1, 20), () =>
            {
                // UpdateFromParameter is created once here with its parameterless constructor.
                UpdateFromParameter = new UpdateFromParameterConfiguration();
            }),
            new ConfigMigration(new Version(1, 20), new Version(1, 21), () =>
            {
                // Two primitives are added in one step. Only PowerDown gets a Timeout: 120000 ms,
                // which is two minutes.
                WriteHeadboardDriverReg = new WriteHeadboardDriverRegConfiguration();
                PowerDown = new PowerDownConfiguration { Timeout = TimeSpan.FromMilliseconds(120000) };
            }),
            new ConfigMigration(new Version(1, 21), new Version(1, 22), () =>
            {
                // SaveStatusToParameter is created once here with default values.
                SaveStatusToParameter = new SaveStatusToParameterConfiguration();
            }),
            new ConfigMigration(new Version(1, 22), new Version(1, 23), () =>
            {
                // Both calibration objects get a one-minute (60000 ms) timeout. Parentheses plus
                // an initializer behave the same as an initializer alone.
                VacuumCalibration = new VacuumCalibrationConfiguration()
                { 
                    Timeout = TimeSpan.FromMilliseconds(60000)
                };
                PressureCalibration = new PressureCalibrationConfiguration()
                {
                     Timeout = TimeSpan.FromMilliseconds(60000)
                };
            }),
            new ConfigMigration(new Version(1, 23), new Version(1, 24), () => { }),
            new ConfigMigration(new Version(1, 24), new Version(1, 25), () =>
            {
                // SetFirmwareState starts with State set to PrinterStatus.Running.
                SetFirmwareState = new SetFirmwareStateConfiguration { State = PrinterStatus.Running };
            }),
            new ConfigMigration(new Version(1, 25), new Version(1, 26), () => { }),
            new ConfigMigration(new Version(1, 26), new Version(1, 27), () =>
            {
                // Both wipe-in objects get a one-minute timeout, matching MaintMoveToSs and
                // MaintWipe from the 1.3 to 1.4 step.
                MaintMoveToWipeIn = new MaintMoveToWipeInConfiguration { Timeout = TimeSpan.FromMinutes(1.0) };
                MaintWipeIn = new MaintWipeInConfiguration { Timeout = TimeSpan.FromMinutes(1.0) };
            }),
            new ConfigMigration(new Version(1, 27), new Version(1, 28), () => { }),
            new ConfigMigration(new Version(1, 28), new Version(1, 29), () =>
            {
                // RunPrintJob is created with defaults, and no later step rebuilds it.
                RunPrintJob = new RunPrintJobConfiguration();
            }),
            new ConfigMigration(new Version(1, 29), new Version(1, 30), () =>
            {
                // Rebuilds HeatersOnOff with exactly the 1.12 to 1.13 values. A configuration
                // passing through here gets its heater state and both setpoints reset to Off and
                // 65000.
                HeatersOnOff = new HeatersOnOffConfiguration
                {
                    State = HeaterState.Off,
                    BlockSetpointMillidegC = 65000,
                    PreheatSetpointMillidegC = 65000,
                };
            }),
            new ConfigMigration(new Version(1, 30), new Version(1, 31), () =>
                {
                    // EnterValue is created with defaults in a step of its own.
                    EnterValue = new EnterValueConfiguration();
                }),
            // Version added for EnvironmentFansOnOff
            new ConfigMigration(new Version(1, 31), new Version(1, 32), () =>
            {
                // Default object. EnvironmentFansOnOffById, added in the 1.116 to 1.117 step, is a
                // separate property and does not replace this one.
                EnvironmentFansOnOff = new EnvironmentFansOnOffConfiguration();
            }),
            new ConfigMigration(new Version(1, 32), new Version(1, 33), () =>
            {
                // PumpMove is created once here with its parameterless constructor.
                PumpMove = new PumpMoveConfiguration();
            }),
            // Version added for Loops
            new ConfigMigration(new Version(1, 33), new Version(1, 34), () =>
            {
                // ExitLoop starts with Iterations set to -1, and no later step changes it.
                ExitLoop = new ExitLoopConfiguration { Iterations = -1 };
            }),
            new ConfigMigration(new Version(1, 34), new Version(1, 35), () =>
            {
                // ReadWritePrintheadData is created once with defaults.
                ReadWritePrintheadData = new ReadWritePrintheadDataConfiguration();
            }),
            new ConfigMigration(new Version(1, 35), new Version(1, 36), () =>
            {
                // MaskAlert is created once with defaults.
                MaskAlert = new MaskAlertConfiguration();
            }),
            new ConfigMigration(new Version(1, 36), new Version(1, 37), () => { }),
            new ConfigMigration(new Version(1, 37), new Version(1, 38), () =>
            {
                // EmptyHead timing: build 3 s, dwell 2 s, and an overall Timeout of 120000 ms (two
                // minutes), with 10 purge cycles.
                EmptyHead = new EmptyHeadConfiguration
                {
                    BuildDuration = TimeSpan.FromMilliseconds(3000),
                    DwellDuration = TimeSpan.FromMilliseconds(2000),
                    Timeout = TimeSpan.FromMilliseconds(120000),
                    PurgeCycles = 10
                };
            }),
            new ConfigMigration(new Version(1, 38), new Version(1, 39), () =>
            {
                // RecoverPrintJob gets a two-minute timeout, the same length as PowerDown and
                // EmptyHead.
                RecoverPrintJob = new RecoverPrintJobConfiguration { Timeout = TimeSpan.FromMinutes(2) };
            }),
            new ConfigMigration(new Version(1, 39), new Version(1, 40), () =>
            {
                // ParameterDominationOperation is created once here with defaults.
                ParameterDominationOperation = new ParameterDominationOperationConfiguration();
            }),
            new ConfigMigration(new Version(1, 40), new Version(1, 41), () =>
            {
                // Both cancel thresholds start at 6. Later CancelOn steps use 3 for filling
                // timeouts, 4 for theta stalls and 6 for theta encoder errors.
                CancelOnRollerKnock = new CancelOnRollerKnockConfiguration
                {
                    MaxRollerKnocks = 6
                };
                CancelOnTravelIdMismatch = new CancelOnTravelIdMismatchConfiguration
                {
                    MaxTravelIdMismatches = 6
                };
            }),
            new ConfigMigration(new Version(1, 41), new Version(1, 42), () =>
            {
                // CalibrateCartridge gets a one-minute timeout with CalibrateLevelSensors set to
                // true.
                CalibrateCartridge = new CalibrateCartridgeConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0),
                    CalibrateLevelSensors = true
                };
            }),
            new ConfigMigration(new Version(1, 42), new Version(1, 43), () =>
            {
                // ClearActiveErrors gets a one-minute timeout, separate from ClearErrorState
                // created in the 1.16 to 1.17 step.
                ClearActiveErrors = new ClearActiveErrorsConfiguration
                {
                    Timeout = TimeSpan.FromMinutes(1.0)
                };
            }),
            new ConfigMigration(new Version(1, 43), new Version(1, 44), () =>
            {
                // PrimitiveDuration sets only MaximumDuration, thirty minutes, and no Timeout.
                PrimitiveDuration = new PrimitiveDurationConfiguration
                {
                    MaximumDuration = TimeSpan.FromMinutes(30.0)
                };
            }),
            new ConfigMigration(new Version(1, 44), new Version(1, 45), () =>
            {
                // Position compensation starts with IsRead and SendToPrinter true and
                // BackupOnStartUp false, for Axis.Theta, with a one-minute timeout.
                ReadWritePositionCompensation = new ReadWritePositionCompensationConfiguration
                {
                    Timeout = TimeSpan.FromMilliseconds(60000),
                    IsRead = true,
                    SendToPrinter = true,
                    Axis = Axis.Theta,
                    BackupOnStartUp = false,
                };
            }),
            // Version added for GenericTrueFalse
            new ConfigMigration(new Version(1, 45), new Version(1, 46), () =>
            {
                // This step exists only to add GenericTrueFalse with its defaults.
                GenericTrueFalse = new GenericTrueFalseConfiguration();
            }),

            new ConfigMigration(new Version(1, 46), new Version(1, 47), () =>
            {
                // Replaces the 1.17 to 1.18 SetParameter with Mode ConfigureParameterOneByOne.
                // ParameterList is written as null explicitly, so the step does not depend on what
                // the constructor leaves there.
                SetParameter = new SetParameterConfiguration
                {
                    Mode = SetParameterMode.ConfigureParameterOneByOne,
                    ParameterList = null
                };
            }),
            new ConfigMigration(new Version(1, 47), new Version(1, 48), () => { }),

            new ConfigMigration(new Version(1, 48), new Version(1, 49), () =>
            {
                // CancelOnFillingTimeout starts with a limit of 3, the lowest of the CancelOn
                // thresholds.
                CancelOnFillingTimeout = new CancelOnFillingTimeoutConfiguration()
                {
                    MaxFillingTimeouts = 3
                };
            }),
            new ConfigMigration(new Version(1, 49), new Version(1, 50), () =>
            {
                // CancelOnThetaStall starts with a limit of 4.
                CancelOnThetaStall = new CancelOnThetaStallConfiguration()
                {
                    MaxThetaStalls = 4
                };
            }),
            new ConfigMigration(new Version(1, 50), new Version(1, 51), () =>
            {
                // HowMain is the property that GetConfiguration returns for
                // OperationPrimitive.HOWMain; the two are spelled with different capitals.
                HowMain = new HowMainConfiguration();
            }),
            new ConfigMigration(new Version(1, 51), new Version(1, 52), () =>
            {
                // This step adds PromptToContinue and also brings AirBlast forward, keeping an
                // existing object instead of replacing it.
                PromptToContinue = new PromptToContinueConfiguration();

                // When AirBlast is null, a full object is built with the same seven values as the
                // 1.13 to 1.14 step. Otherwise the existing object is kept and only its
                // SchemaVersion is taken from a freshly constructed AirBlastConfiguration.
                if (AirBlast == null)
                {
                    AirBlast = new AirBlastConfiguration
                    {
                        PressureMilliPsi = 5000,
                        BuildSpeed = 32000,
                        BuildTimeout = TimeSpan.FromMilliseconds(60000),
                        PurgeTime = TimeSpan.FromMilliseconds(3000),
                        PurgeSpeed = 0,
                        RecoverSpeed = 32000,
                        Timeout = TimeSpan.FromMilliseconds(90000)
                    };
                }
                else
                {
                    // backward compatibility
                    AirBlast.SchemaVersion = new AirBlastConfiguration().SchemaVersion;
                }

                // These three assignments come after the branch, so they apply to both the newly
                // built and the kept object, and AirBlast is never null at this point. For
                // example, a kept object with an edited BuildSpeed keeps that speed and gains
                // 1000, 1500 and 100 in these fields.
                AirBlast.Block2AtmosTimeoutMs = 1000;
                AirBlast.AirBlastRecoverMilliPsi = 1500;
                AirBlast.AirBlastRecover2SwitchTimeoutMs = 100;

                // AirBlastFinalize gets the same 90000 ms (90 second) timeout as AirBlast.
                AirBlastFinalize = new AirBlastFinalizeConfiguration
                {
                    Timeout = TimeSpan.FromMilliseconds(90000)
                };
            }),
            new ConfigMigration(new Version(1, 52), new Version(1, 53), () =>
            {
                // GeoCalibration is created with defaults. IsGeoCalibFileExist, added in the 1.80
                // to 1.81 step, is a separate property.
                GeoCalibration = new GeoCalibrationConfiguration();
            }),
            new ConfigMigration(new Version(1, 53), new Version(1, 54), () =>
            {
                // Two wet-waste primitives are added together with defaults.
                IsWetWasteEnabled = new IsWetWasteEnabledConfiguration();
                WetWastePump = new WetWastePumpConfiguration();
            }),
            new ConfigMigration(new Version(1, 54), new Version(1, 55), () =>
            {
                // IgnoreError is created once with defaults.
                IgnoreError = new IgnoreErrorConfiguration();
            }),
            new ConfigMigration(new Version(1, 55), new Version(1, 56), () =>
            {
                // SaveExpectedMaterial is created once with defaults.
                SaveExpectedMaterial = new SaveExpectedMaterialConfiguration();
            }),
            new ConfigMigration(new Version(1, 56), new Version(1, 57), () =>
            {
                // RecoverWizard is created once with defaults.
                RecoverWizard = new RecoverWizardConfiguration();
            }),
            new ConfigMigration(new Version(1, 57), new Version(1, 58), () => { }),
            new ConfigMigration(new Version(1, 58), new Version(1, 59), () =>
            {
                // DatabaseMigration is created once with defaults. It is a primitive configuration
                // and is not part of this chain's mechanism.
                DatabaseMigration = new DatabaseMigrationConfiguration();
            }),
            new ConfigMigration(new Version(1, 59), new Version(1, 60), () => { }),
            new ConfigMigration(new Version(1, 60), new Version(1, 61), () =>
            {
                // CheckMissingNozzles is created once with defaults.
                CheckMissingNozzles = new CheckMissingNozzlesConfiguration();
            }),
            new ConfigMigration(new Version(1, 61), new Version(1, 62), () =>
            {
                // SetErrorPopupable is created once with defaults.
                SetErrorPopupable = new SetErrorPopupableConfiguration();
            }),
            new ConfigMigration(new Version(1, 62), new Version(1, 63), () =>
            {
            }),
            new ConfigMigration(new Version(1, 63), new Version(1, 64), () =>
            {
                // EnableStop is created once with defaults.
                EnableStop = new EnableStopConfiguration();
            }),
            new ConfigMigration(new Version(1, 64), new Version(1, 65), () =>
            {
                // BlockStatus is created once with defaults.
                BlockStatus = new BlockStatusConfiguration();
            }),
            new ConfigMigration(new Version(1, 65), new Version(1, 66), () =>
            {
                // SetIsLastOperation is created once with defaults.
                SetIsLastOperation = new SetIsLastOperationConfiguration();
            }),
            new ConfigMigration(new Version(1, 66), new Version(1, 67), () =>
            {
                // CancelAllJobs is created once with defaults.
                CancelAllJobs = new CancelAllJobsConfiguration();
            }),
            new ConfigMigration(new Version(1, 67), new Version(1, 68), () =>
            {
                // CancelOnThetaEncoderError starts with a limit of 6, the same as the roller-knock
                // and travel-id thresholds.
                CancelOnThetaEncoderError = new CancelOnThetaEncoderErrorConfiguration()
                {
                    MaxThetaEncoderErrors = 6
                };
            }),
            new ConfigMigration(new Version(1, 68), new Version(1, 69), () =>
            {
                // ResetCounters is created once with defaults.
                ResetCounters = new ResetCountersConfiguration();
            }),
            new ConfigMigration(new Version(1, 69), new Version(1, 70), () =>
            {
                // CacheTableOperation is created once with defaults.
                CacheTableOperation = new CacheTableOperationConfiguration();
            }),
            new ConfigMigration(new Version(1, 70), new Version(1, 71), () =>
            {
                // WiperCalibration is created once with defaults.
                WiperCalibration = new WiperCalibrationConfiguration();
            }),
             new ConfigMigration(new Version(1, 71), new Version(1, 72), () =>
             {
                 // From here on every step is a single parameterless construction unless it lists
                 // several properties. The extra indentation of these lines does not change their
                 // meaning.
                 ServiceStationLed = new ServiceStationLedConfiguration();
             }),
             new ConfigMigration(new Version(1, 72), new Version(1, 73), () =>
             {
                 // ResetMainboard is created once with defaults.
                 ResetMainboard = new ResetMainboardConfiguration();
             }),
             new ConfigMigration(new Version(1, 73), new Version(1, 74), () =>
             {
                 // SelectCartridgesAndWasteContainer is created once with defaults.
                 SelectCartridgesAndWasteContainer = new SelectCartridgesAndWasteContainerConfiguration();
             }),
             new ConfigMigration(new Version(1, 74), new Version(1, 75), () =>
             {
                 // LoadCellCalibration comes one step before its companion check,
                 // IsLoadCellCalibrationEnabledToContinue.
                 LoadCellCalibration = new LoadCellCalibrationConfiguration();
             }),
             new ConfigMigration(new Version(1, 75), new Version(1, 76), () =>
             {
                 // IsLoadCellCalibrationEnabledToContinue is created once with defaults.
                 IsLoadCellCalibrationEnabledToContinue = new IsLoadCellCalibrationEnabledToContinueConfiguration();
             }),
             new ConfigMigration(new Version(1, 76), new Version(1, 77), () =>
             {
                 // EnvironmentSettings is created once with defaults.
                 EnvironmentSettings = new EnvironmentSettingsConfiguration();
             }),
             new ConfigMigration(new Version(1, 77), new Version(1, 78), () =>
                 {
                     // Two primitives are added in one step, both with parameterless constructors.
                     MoveMaterialPump = new MoveMaterialPumpConfiguration();
                     MaterialManagerHowSuccess = new MaterialManagerHowSuccessConfiguration();
                 }
                ),
            new ConfigMigration(new Version(1, 78), new Version(1, 79), () =>
                {
                    // Three primitives are added in one step. Their configuration objects are
                    // independent of one another.
                    HaspFile = new HaspFileConfiguration();
                    StartMrwPrint = new StartMrwPrintConfiguration();
                    MrwSelectMaterials = new MrwSelectMaterialsConfiguration();
                }
            ),
            new ConfigMigration(new Version(1, 79), new Version(1, 80), () =>
                {
                    // SaveMrwStatusSnapShot is created once with defaults.
                    SaveMrwStatusSnapShot = new SaveMrwStatusSnapShotConfiguration();
                }

                ),
             new ConfigMigration(new Version(1, 80), new Version(1, 81), () =>
                {
                    // IsGeoCalibFileExist is created once with defaults.
                    IsGeoCalibFileExist = new IsGeoCalibFileExistConfiguration();
                }

                ),
             new ConfigMigration(new Version(1, 81), new Version(1, 82), () =>
                 {
                     // IsParameterValid is created once with defaults.
                     IsParameterValid = new IsParameterValidConfiguration();
                 }

                ),
             new ConfigMigration(new Version(1, 82), new Version(1, 83), () =>
                 {
                     // InitialPrinterSetup is created once with defaults.
                     InitialPrinterSetup = new InitialPrinterSetupConfiguration();
                 }

             ),
             new ConfigMigration(new Version(1, 83), new Version(1, 84), () =>
                 {
                     // PostPrintUvScanning is created once with defaults.
                     PostPrintUvScanning = new PostPrintUvScanningConfiguration();
                 }
             ),
             new ConfigMigration(new Version(1, 84), new Version(1, 85), () =>
                 {
                     // WetHOWMain is a different property from HowMain and is reached through
                     // OperationPrimitive.WetHOWMain.
                     WetHOWMain = new WetHOWMainConfiguration();
                 }
             ),
             new ConfigMigration(new Version(1, 85), new Version(1, 86), () =>
                 {
                     // TimerOperation is created once with defaults.
                     TimerOperation = new TimerOperationConfiguration();
                 }
             ),
            new ConfigMigration(new Version(1, 86), new Version(1, 87), () =>
                {
                    // WetHOWSetHeadboardVpp is separate from SetHeadboardVpp and
                    // SelectiveSetHeadboardVpp. Creating it here does not touch their head and
                    // volt values.
                    WetHOWSetHeadboardVpp = new WetHOWSetHeadboardVppConfiguration();
                }
            ),

             new ConfigMigration(new Version(1, 87), new Version(1, 88), () =>
                 {
                     // WetHOWFireAll is separate from FireAll, so the channel and duration
                     // settings of FireAll do not carry over to it.
                     WetHOWFireAll = new WetHOWFireAllConfiguration();
                 }
             ),

             new ConfigMigration(new Version(1, 88), new Version(1, 89), () =>
                 {
                     // MoveThetaAxis is created with defaults and, unlike the four older move
                     // objects from the 1.3 to 1.4 step, gets no timeout or speed here.
                     MoveThetaAxis = new MoveThetaAxisConfiguration();
                 }
             ),
             new ConfigMigration(new Version(1, 89), new Version(1, 90), () =>
                 {
                     // ExportC2VFile is added one step before LoadV2CFile.
                     ExportC2VFile = new ExportC2VFileConfiguration();

                 }
             ),
             new ConfigMigration(new Version(1, 90), new Version(1, 91), () =>
                 {
                     // LoadV2CFile is created once with defaults.
                     LoadV2CFile = new LoadV2CFileConfiguration();
                 }
             ),
             new ConfigMigration(new Version(1, 91), new Version(1, 92), () =>
                 {
                     // UsbDriveAvailable is created once with defaults.
                     UsbDriveAvailable = new UsbDriveAvailableConfiguration();
                 }
             ),
             new ConfigMigration(new Version(1, 92), new Version(1, 93), () =>
                 {
                     // FileExists is created once with defaults.
                     FileExists = new FileExistsConfiguration();
                 }
             ),
             new ConfigMigration(new Version(1, 93), new Version(1, 94), () =>
                 {
                     // Two primitives are added together in this step, each with a parameterless
                     // constructor.
                     CheckMachineRestrictions = new CheckMachineRestrictionsConfiguration();
                     CleanGCJobQueue = new CleanGCJobQueueConfiguration();
                 }
             ),
             new ConfigMigration(new Version(1, 94), new Version(1, 95), () =>
                 {
                     // LaunchInstallerCommand is created once with defaults.
                     LaunchInstallerCommand = new LaunchInstallerCommandConfiguration();
                 }
             ),
             new ConfigMigration(new Version(1, 95), new Version(1, 96), () =>
                 {
                     // DisableActiveBay is created once with defaults.
                     DisableActiveBay = new DisableActiveBayConfiguration();
                 }
             ),
            new ConfigMigration(new Version(1, 96), new Version(1, 97), () =>
             {
                 // CleansersMrwSuccessful is created once with defaults.
                 CleansersMrwSuccessful = new CleansersMrwSuccessfulConfiguration();
             }),
            new ConfigMigration(new Version(1, 97), new Version(1, 98), () =>
             {
                 // BofaEnable is created once with defaults.
                 BofaEnable = new BofaEnableConfiguration();
             }),
            new ConfigMigration(new Version(1, 98), new Version(1, 99), () =>
             {
                 // BlockFloodSensorCalibration is created once with defaults.
                 BlockFloodSensorCalibration = new BlockFloodSensorCalibrationConfiguration();
             }),
            new ConfigMigration(new Version(1, 99), new Version(1, 100), () =>
             {
                 // SelectiveSetHeadboardVpp starts from its own defaults, not from the head 0 and
                 // 26 volt values of SetHeadboardVpp.
                 SelectiveSetHeadboardVpp = new SelectiveSetHeadboardVppConfiguration();
             }),
            new ConfigMigration(new Version(1, 100), new Version(1, 101), () =>
             {
                 // SetActiveCartridge is created once with defaults.
                 SetActiveCartridge = new SetActiveCartridgeConfiguration();
             }),
             new ConfigMigration(new Version(1, 101), new Version(1, 102), () =>
             {
                 // TrayHeightAdjustment is added here. Its platter move configuration follows
                 // three steps later as a separate property.
                 TrayHeightAdjustment = new TrayHeightAdjustmentConfiguration();
             }),
            new ConfigMigration(new Version(1, 102), new Version(1, 103), () =>
             {
                 // DisableRoller is created once with defaults.
                 DisableRoller = new DisableRollerConfiguration();
             }),
             new ConfigMigration(new Version(1, 103), new Version(1, 104), () =>
             {
                 // DisablePlatterTheta is separate from DisablePlatterAxis, created in the 1.13 to
                 // 1.14 step.
                 DisablePlatterTheta = new DisablePlatterThetaConfiguration();
             }),
             new ConfigMigration(new Version(1, 104), new Version(1, 105), () =>
             {
                 // This move object is distinct from MovePlatterAxis, so its defaults do not
                 // inherit the two-minute timeout or speed set there.
                 MovePlatterAxisInTrayHeightAdjustment = new MovePlatterAxisInTrayHeightAdjustmentConfiguration();
             }),
             new ConfigMigration(new Version(1, 105), new Version(1, 106), () =>
             {
                 // UpdateFwParametersFromDb is created once with defaults.
                 UpdateFwParametersFromDb = new UpdateFwParametersFromDbConfiguration();
             }),
             new ConfigMigration(new Version(1, 106), new Version(1, 107), () =>
             {
                 // Bit is a full property name here. Later steps add SetBitId, BitSample and two
                 // BitCheck primitives as separate properties.
                 Bit = new BitConfiguration();
             }),
             new ConfigMigration(new Version(1, 107), new Version(1, 108), () =>
             {
                 // SetBitId is created once with defaults.
                 SetBitId = new SetBitIdConfiguration();
             }),
             new ConfigMigration(new Version(1, 108), new Version(1, 109), () =>
             {
                 // CaptureCurrentHeaterTemperature is created once with defaults.
                 CaptureCurrentHeaterTemperature = new CaptureCurrentHeaterTemperatureConfiguration();
             }),
             new ConfigMigration(new Version(1, 109), new Version(1, 110), () =>
             {
                 // EnableHeater is created once with defaults.
                 EnableHeater = new EnableHeaterConfiguration();
             }),
             new ConfigMigration(new Version(1, 110), new Version(1, 111), () =>
             {
                 // SetHeaterState is separate from HeatersOnOff and does not share its Off state
                 // or setpoints.
                 SetHeaterState = new SetHeaterStateConfiguration();
             }),
             new ConfigMigration(new Version(1, 111), new Version(1, 112), () =>
             {
                 // BitSample is created once with defaults.
                 BitSample = new BitSampleConfiguration();
             }),
             new ConfigMigration(new Version(1, 112), new Version(1, 113), () =>
             {
                 // HeatersOnMaxTemp is created once with defaults.
                 HeatersOnMaxTemp = new HeatersOnMaxTempConfiguration();
             }),
             new ConfigMigration(new Version(1, 113), new Version(1, 114), () =>
             {
                 // PreheaterFlushingOnOff is created once with defaults.
                 PreheaterFlushingOnOff = new PreheaterFlushingOnOffConfiguration();
             }),
             new ConfigMigration(new Version(1, 114), new Version(1, 115), () =>
             {
                 // BitCheckHeadboardConnectionToMainboard is created once with defaults.
                 BitCheckHeadboardConnectionToMainboard = new BitCheckHeadboardConnectionToMainboardConfiguration();
             }),
             new ConfigMigration(new Version(1, 115), new Version(1, 116), () =>
             {
                 // BitCheckFanSpeed is created once with defaults.
                 BitCheckFanSpeed = new BitCheckFanSpeedConfiguration();
             }),
             new ConfigMigration(new Version(1, 116), new Version(1, 117), () =>
             {
                 // EnvironmentFansOnOffById is added as its own property next to the older
                 // EnvironmentFansOnOff.
                 EnvironmentFansOnOffById = new EnvironmentFansOnOffByIdConfiguration();
             }),
             new ConfigMigration(new Version(1, 117), new Version(1, 118), () =>
             {
                 // LoopFromList is created once with defaults and is independent of ExitLoop's
                 // Iterations value.
                 LoopFromList = new LoopFromListConfiguration();
             }),
            new ConfigMigration(new Version(1, 118), new Version(1, 119), () =>
            {
                // PreventResume is created once with defaults.
                PreventResume = new PreventResumeConfiguration();
            }),
            new ConfigMigration(new Version(1, 119), new Version(1, 120), () =>
            {
                // Last step. Its to-version, 1.120, is the value of Version, and keeping the two
                // equal means a step appended after this one starts at 1.120 and Version moves to
                // its new to-version.
                SaveDataToZipFile = new SaveDataToZipFileConfiguration();
            }),
        };

        #endregion Protected Methods

        #region Public Properties

        /// <summary>
        /// Read-only from outside the class. The 1.9 to 1.10 step is the only assignment.
        /// </summary>
        public string Comment { get; private set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Looks up a primitive's configuration with a switch that has one case per handled enum
        /// value, so the order of the cases does not affect the result. It returns the property's
        /// current content: null if nothing has assigned that property yet, otherwise the very
        /// object the property holds, so changes made through the returned reference show through
        /// the property too. A value with no case, including an integer cast to OperationPrimitive
        /// outside its named members, reaches default and throws.
        /// </summary>
        public IOperationConfiguration GetConfiguration(OperationPrimitive primitive)
        {
            switch (primitive)
            {
                // InitPlatterAxis comes first. After it the cases run roughly newest primitive
                // first and then the older ones, an ordering that does not affect the result.
                case OperationPrimitive.InitPlatterAxis: return InitPlatterAxis;

                // SaveDataToZipFile is the primitive added by the last migration step, 1.119 to
                // 1.120.
                case OperationPrimitive.SaveDataToZipFile: return SaveDataToZipFile;

                case OperationPrimitive.PreventResume: return PreventResume;

                case OperationPrimitive.BitCheckHeadboardConnectionToMainboard: return BitCheckHeadboardConnectionToMainboard;

                case OperationPrimitive.EnvironmentFansOnOffById: return EnvironmentFansOnOffById;

                case OperationPrimitive.BitCheckFanSpeed: return BitCheckFanSpeed;

                case OperationPrimitive.LoopFromList: return LoopFromList;

                case OperationPrimitive.PreheaterFlushingOnOff: return PreheaterFlushingOnOff;

                case OperationPrimitive.HeatersOnMaxTemp: return HeatersOnMaxTemp;

                case OperationPrimitive.BitSample: return BitSample;

                case OperationPrimitive.SetHeaterState: return SetHeaterState;

                case OperationPrimitive.EnableHeater: return EnableHeater;

                case OperationPrimitive.CaptureCurrentHeaterTemperature: return CaptureCurrentHeaterTemperature;

                case OperationPrimitive.SetBitId: return SetBitId;

                case OperationPrimitive.Bit: return Bit;

                case OperationPrimitive.UpdateFwParametersFromDb: return UpdateFwParametersFromDb;

                // The return sits on its own line only because of the name's length; it behaves
                // like every other case.
                case OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment:
                     return MovePlatterAxisInTrayHeightAdjustment;

                case OperationPrimitive.DisablePlatterTheta: return DisablePlatterTheta;

                case OperationPrimitive.DisableRoller: return DisableRoller;

                case OperationPrimitive.TrayHeightAdjustment: return TrayHeightAdjustment;

                case OperationPrimitive.SelectiveSetHeadboardVpp: return SelectiveSetHeadboardVpp;

                case OperationPrimitive.BlockFloodSensorCalibration: return BlockFloodSensorCalibration;

                case OperationPrimitive.BofaEnable: return BofaEnable;

                case OperationPrimitive.SetActiveCartridge: return SetActiveCartridge;

                case OperationPrimitive.CleansersMrwSuccessful: return CleansersMrwSuccessful;

                case OperationPrimitive.CheckMachineRestrictions: return CheckMachineRestrictions;

                case OperationPrimitive.DisableActiveBay: return DisableActiveBay;

                case OperationPrimitive.FileExists: return FileExists;

                case OperationPrimitive.UsbDriveAvailable: return UsbDriveAvailable;

                case OperationPrimitive.LoadV2CFile: return LoadV2CFile;

                case OperationPrimitive.ExportC2VFile: return ExportC2VFile;

                case OperationPrimitive.LaunchInstallerCommand: return LaunchInstallerCommand;

                case OperationPrimitive.CleanGCJobQueue: return CleanGCJobQueue;

                // MoveThetaAxis returns the object from the 1.88 to 1.89 step, not MoveThetaAbs,
                // which has its own case further down.
                case OperationPrimitive.MoveThetaAxis: return MoveThetaAxis;

                case OperationPrimitive.WetHOWFireAll: return WetHOWFireAll;

                case OperationPrimitive.WetHOWSetHeadboardVpp: return WetHOWSetHeadboardVpp;

                case OperationPrimitive.PostPrintUvScanning: return PostPrintUvScanning;

                case OperationPrimitive.InitialPrinterSetup: return InitialPrinterSetup;

                case OperationPrimitive.IsParameterValid: return IsParameterValid;

                case OperationPrimitive.TimerOperation: return TimerOperation;

                case OperationPrimitive.WetHOWMain: return WetHOWMain;

                case OperationPrimitive.IsGeoCalibFileExist: return IsGeoCalibFileExist;

                case OperationPrimitive.SaveMrwStatusSnapShot: return SaveMrwStatusSnapShot;

                case OperationPrimitive.MoveMaterialPump: return MoveMaterialPump;

                // HaspFile, StartMrwPrint and MrwSelectMaterials were all created in the same 1.78
                // to 1.79 step.
                case OperationPrimitive.HaspFile: return HaspFile;

                case OperationPrimitive.StartMrwPrint: return StartMrwPrint;

                case OperationPrimitive.MrwSelectMaterials: return MrwSelectMaterials;

                case OperationPrimitive.MaterialManagerHowSuccess: return MaterialManagerHowSuccess;

                case OperationPrimitive.EnvironmentSettings: return EnvironmentSettings;

                case OperationPrimitive.ServiceStationLed: return ServiceStationLed;

                case OperationPrimitive.WiperCalibration: return WiperCalibration;

                case OperationPrimitive.CacheTableOperation: return CacheTableOperation;

                case OperationPrimitive.ResetMainboard: return ResetMainboard;

                case OperationPrimitive.IsLoadCellCalibrationEnabledToContinue: return IsLoadCellCalibrationEnabledToContinue;

                case OperationPrimitive.LoadCellCalibration: return LoadCellCalibration;

                case OperationPrimitive.SelectCartridgesAndWasteContainer: return SelectCartridgesAndWasteContainer;

                case OperationPrimitive.ResetCounters: return ResetCounters;

                case OperationPrimitive.CancelAllJobs: return CancelAllJobs;

                // The older axis, maintenance and waste primitives from the 1.1 to 1.4 steps are
                // grouped from here on.
                case OperationPrimitive.InitPrintheadAxis: return InitPrintheadAxis;

                case OperationPrimitive.InitUvAxis: return InitUvAxis;

                case OperationPrimitive.InitServiceStationAxis: return InitServiceStationAxis;

                case OperationPrimitive.MovePlatterAxis: return MovePlatterAxis;

                case OperationPrimitive.MoveUvAxis: return MoveUvAxis;

                case OperationPrimitive.MovePrintheadAxis: return MovePrintheadAxis;

                case OperationPrimitive.MoveServiceStationAxis: return MoveServiceStationAxis;

                case OperationPrimitive.InitMaint: return InitMaint;

                case OperationPrimitive.MaintMoveToSs: return MaintMoveToSs;

                case OperationPrimitive.MaintWipe: return MaintWipe;

                case OperationPrimitive.Purge: return Purge;

                // Returns whichever of the three FireAll objects was assigned last on this
                // instance.
                case OperationPrimitive.FireAll: return FireAll;

                case OperationPrimitive.RunRoller: return RunRoller;

                case OperationPrimitive.AlongWasteCure: return AlongWasteCure;

                case OperationPrimitive.FreezeWaste: return FreezeWaste;

                case OperationPrimitive.RetractMaterial: return RetractMaterial;

                case OperationPrimitive.SetBlockAutofill: return SetBlockAutofill;

                case OperationPrimitive.PressVac: return PressVac;

                case OperationPrimitive.ErrorSimulator: return ErrorSimulator;

                // The returned AirBlast is either the 1.13 to 1.14 object with the 1.51 to 1.52
                // fields added, or one that step built fresh because AirBlast was null.
                case OperationPrimitive.AirBlast: return AirBlast;

                case OperationPrimitive.WriteHeadboardReg: return WriteHeadboardReg;

                case OperationPrimitive.ReadHeadboardReg: return ReadHeadboardReg;

                case OperationPrimitive.WriteHeadboardDriverReg: return WriteHeadboardDriverReg;

                case OperationPrimitive.PowerDown: return PowerDown;

                // Returns the 1.13 to 1.14 SetHeadboardVpp if that step ran, which is the version
                // that carries a Timeout.
                case OperationPrimitive.SetHeadboardVpp: return SetHeadboardVpp;

                case OperationPrimitive.SetHeadboardWaveform: return SetHeadboardWaveform;

                case OperationPrimitive.RaiseErrorOperation: return RaiseErrorOperation;

                // Returns the HeatersOnOff from the 1.29 to 1.30 step if that step ran.
                case OperationPrimitive.HeatersOnOff: return HeatersOnOff;

                case OperationPrimitive.LockUnlockDoor: return LockUnlockDoor;

                case OperationPrimitive.SetMainUvIntensity: return SetMainUvIntensity;

                case OperationPrimitive.SetLevelSenseState: return SetLevelSenseState;

                case OperationPrimitive.DisablePlatterAxis: return DisablePlatterAxis;

                case OperationPrimitive.DisablePrintheadAxis: return DisablePrintheadAxis;

                case OperationPrimitive.DisableServiceStationAxis: return DisableServiceStationAxis;

                case OperationPrimitive.DisableUvAxis: return DisableUvAxis;

                case OperationPrimitive.StatusAction: return StatusAction;

                case OperationPrimitive.ParameterAction: return ParameterAction;

                case OperationPrimitive.ClearErrorState: return ClearErrorState;

                // Returns the SetParameter whose Mode was set by the 1.46 to 1.47 step if that
                // step ran.
                case OperationPrimitive.SetParameter: return SetParameter;

                case OperationPrimitive.UpdateFromParameter: return UpdateFromParameter;

                case OperationPrimitive.SaveStatusToParameter: return SaveStatusToParameter;

                case OperationPrimitive.VacuumCalibration: return VacuumCalibration;

                case OperationPrimitive.PressureCalibration: return PressureCalibration;

                case OperationPrimitive.SetFirmwareState: return SetFirmwareState;

                case OperationPrimitive.MaintMoveToWipeIn: return MaintMoveToWipeIn;

                case OperationPrimitive.MaintWipeIn: return MaintWipeIn;

                case OperationPrimitive.RunPrintJob: return RunPrintJob;

                case OperationPrimitive.EnterValue: return EnterValue;

                case OperationPrimitive.EnvironmentFansOnOff: return EnvironmentFansOnOff;

                case OperationPrimitive.PumpMove: return PumpMove;

                case OperationPrimitive.ExitLoop: return ExitLoop;

                case OperationPrimitive.ReadWritePrintheadData: return ReadWritePrintheadData;

                case OperationPrimitive.MaskAlert: return MaskAlert;

                case OperationPrimitive.EmptyHead: return EmptyHead;

                case OperationPrimitive.RecoverPrintJob: return RecoverPrintJob;

                case OperationPrimitive.ParameterDominationOperation: return ParameterDominationOperation;

                case OperationPrimitive.CancelOnRollerKnock: return CancelOnRollerKnock;

                case OperationPrimitive.CancelOnTravelIdMismatch: return CancelOnTravelIdMismatch;

                case OperationPrimitive.CalibrateCartridge: return CalibrateCartridge;

                case OperationPrimitive.ClearActiveErrors: return ClearActiveErrors;

                case OperationPrimitive.PrimitiveDuration: return PrimitiveDuration;

                case OperationPrimitive.ReadWritePositionCompensation: return ReadWritePositionCompensation;

                case OperationPrimitive.AirBlastFinalize: return AirBlastFinalize;

                case OperationPrimitive.HRWMain: return HRWMain;

                case OperationPrimitive.GenericTrueFalse: return GenericTrueFalse;

                case OperationPrimitive.CancelOnFillingTimeout: return CancelOnFillingTimeout;

                case OperationPrimitive.CancelOnThetaStall: return CancelOnThetaStall;

                // The enum member is HOWMain and the property is HowMain; this case links the two
                // spellings.
                case OperationPrimitive.HOWMain: return HowMain;

                case OperationPrimitive.PromptToContinue: return PromptToContinue;

                case OperationPrimitive.GeoCalibration: return GeoCalibration;

                case OperationPrimitive.IsWetWasteEnabled: return IsWetWasteEnabled;

                case OperationPrimitive.WetWastePump: return WetWastePump;

                case OperationPrimitive.IgnoreError: return IgnoreError;

                case OperationPrimitive.SaveExpectedMaterial: return SaveExpectedMaterial;

                case OperationPrimitive.RecoverWizard: return RecoverWizard;

                case OperationPrimitive.DatabaseMigration: return DatabaseMigration;

                case OperationPrimitive.CheckMissingNozzles: return CheckMissingNozzles;

                case OperationPrimitive.SetErrorPopupable: return SetErrorPopupable;

                case OperationPrimitive.MoveThetaAbs: return MoveThetaAbs;

                case OperationPrimitive.EnableStop: return EnableStop;

                case OperationPrimitive.BlockStatus: return BlockStatus;

                case OperationPrimitive.SetIsLastOperation: return SetIsLastOperation;

                // Last case; CancelOnThetaEncoderError is one of four CancelOn primitives, each
                // with its own limit property.
                case OperationPrimitive.CancelOnThetaEncoderError: return CancelOnThetaEncoderError;

                // Thrown with no arguments, so the exception carries only its default message. An
                // OperationPrimitive value gets a configuration only once it has a case above.
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Assigned by both the 1.1 to 1.2 and 1.3 to 1.4 steps. The second assignment replaces the
        /// first object.
        /// </summary>
        public IInitPlatterAxisConfiguration InitPlatterAxis { get; set; }

        /// <summary>
        /// Created by the final migration step, 1.119 to 1.120.
        /// </summary>
        public ISaveDataToZipFileConfiguration SaveDataToZipFile { get; set; }
        public IPreventResumeConfiguration PreventResume { get; set; }
        /// <summary>
        /// Created by the 1.114 to 1.115 step.
        /// </summary>
        public IBitCheckHeadboardConnectionToMainboardConfiguration BitCheckHeadboardConnectionToMainboard { get; set; }
        /// <summary>
        /// Created by the 1.116 to 1.117 step. It is separate from EnvironmentFansOnOff.
        /// </summary>
        public IEnvironmentFansOnOffByIdConfiguration EnvironmentFansOnOffById { get; set; }
        public IBitCheckFanSpeedConfiguration BitCheckFanSpeed { get; set; }
        public ILoopFromListConfiguration LoopFromList { get; set; }
        public IPreheaterFlushingOnOffConfiguration PreheaterFlushingOnOff { get; set; }
        public IHeatersOnMaxTempConfiguration HeatersOnMaxTemp { get; set; }
        public IBitSampleConfiguration BitSample { get; set; }
        public ISetHeaterStateConfiguration SetHeaterState { get; set; }
        public IEnableHeaterConfiguration EnableHeater { get; set; }
        public ICaptureCurrentHeaterTemperatureConfiguration CaptureCurrentHeaterTemperature { get; set; }
        public ISetBitIdConfiguration SetBitId { get; set; }
        /// <summary>
        /// Created by the 1.106 to 1.107 step.
        /// </summary>
        public IBitConfiguration Bit { get; set; }
        public IUpdateFwParametersFromDbConfiguration UpdateFwParametersFromDb { get; set; }
        /// <summary>
        /// Created by the 1.104 to 1.105 step. It is separate from MovePlatterAxis.
        /// </summary>
        public IMovePlatterAxisInTrayHeightAdjustmentConfiguration MovePlatterAxisInTrayHeightAdjustment { get; set; }
        public IDisablePlatterThetaConfiguration DisablePlatterTheta { get; set; }
        public IDisableRollerConfiguration DisableRoller { get; set; }
        public ITrayHeightAdjustmentConfiguration TrayHeightAdjustment { get; set; }
        /// <summary>
        /// Created by the 1.99 to 1.100 step.
        /// </summary>
        public ISelectiveSetHeadboardVppConfiguration SelectiveSetHeadboardVpp { get; set; }
        public IBlockFloodSensorCalibrationConfiguration BlockFloodSensorCalibration { get; set; }
        public IBofaEnableConfiguration BofaEnable { get; set; }
        public ISetActiveCartridgeConfiguration SetActiveCartridge { get; set; }
        public ICleansersMrwSuccessfulConfiguration CleansersMrwSuccessful { get; set; }
        public ISendMrwMessageConfiguration SendMrwMessage { get; set; }
        public IDisableActiveBayConfiguration DisableActiveBay { get; set; }
        /// <summary>
        /// Created together with CleanGCJobQueue in the 1.93 to 1.94 step.
        /// </summary>
        public ICheckMachineRestrictionsConfiguration CheckMachineRestrictions { get; set; }
        public IFileExistsConfiguration FileExists { get; set; }
        public IUsbDriveAvailableConfiguration UsbDriveAvailable { get; set; }
        public ILoadV2CFileConfiguration LoadV2CFile { get; set; }
        public IExportC2VFileConfiguration ExportC2VFile { get; set; }
        public ILaunchInstallerCommandConfiguration LaunchInstallerCommand { get; set; }
        public ICleanGCJobQueueConfiguration CleanGCJobQueue { get; set; }
        /// <summary>
        /// Created by the 1.88 to 1.89 step.
        /// </summary>
        public IMoveThetaAxisConfiguration MoveThetaAxis { get; set; }
        public IWetHOWFireAllConfiguration WetHOWFireAll { get; set; }
        public IWetHOWSetHeadboardVppConfiguration WetHOWSetHeadboardVpp { get; set; }
        public IPostPrintUvScanningConfiguration PostPrintUvScanning { get; set; }
        public IInitialPrinterSetupConfiguration InitialPrinterSetup { get; set; }
        public IIsParameterValidConfiguration IsParameterValid { get; set; }
        public ITimerOperationConfiguration TimerOperation { get; set; }
        /// <summary>
        /// Created by the 1.84 to 1.85 step.
        /// </summary>
        public IWetHOWMainConfiguration WetHOWMain { get; set; }
        public IIsGeoCalibFileExistConfiguration IsGeoCalibFileExist { get; set; }

        /// <summary>
        /// Created by the 1.79 to 1.80 step.
        /// </summary>
        public ISaveMrwStatusSnapShotConfiguration SaveMrwStatusSnapShot { get; set; }
        public IMoveMaterialPumpConfiguration MoveMaterialPump { get; set; }
        public IHaspFileConfiguration HaspFile { get; set; }
        public IStartMrwPrintConfiguration StartMrwPrint { get; set; }
        public IMrwSelectMaterialsConfiguration MrwSelectMaterials { get; set; }
        public IMaterialManagerHowSuccessConfiguration MaterialManagerHowSuccess { get; set; }
        public IEnvironmentSettingsConfiguration EnvironmentSettings { get; set; }
        /// <summary>
        /// Created by the 1.71 to 1.72 step.
        /// </summary>
        public IServiceStationLedConfiguration ServiceStationLed { get; set; }
        public IWiperCalibrationConfiguration WiperCalibration { get; set; }
        public ICacheTableOperationConfiguration CacheTableOperation { get; set; }
        public IResetMainboardConfiguration ResetMainboard { get; set; }
        public IIsLoadCellCalibrationEnabledToContinueConfiguration IsLoadCellCalibrationEnabledToContinue { get; set; }
        public ILoadCellCalibrationConfiguration LoadCellCalibration { get; set; }
        
        /// <summary>
        /// Created by the 1.73 to 1.74 step.
        /// </summary>
        public ISelectCartridgesAndWasteContainerConfiguration SelectCartridgesAndWasteContainer { get; set; }

        public IResetCountersConfiguration ResetCounters { get; set; }

        public ICancelAllJobsConfiguration CancelAllJobs { get; set; }

        /// <summary>
        /// Like InitPrintheadAxis below, assigned in both the 1.1 to 1.2 and 1.3 to 1.4 steps, each
        /// time with a one-minute timeout.
        /// </summary>
        public IInitUvAxisConfiguration InitUvAxis { get; set; }
        public IInitPrintheadAxisConfiguration InitPrintheadAxis { get; set; }
        /// <summary>
        /// Created only by the 1.3 to 1.4 step, unlike the other three init axes.
        /// </summary>
        public IInitServiceStationAxisConfiguration InitServiceStationAxis { get; set; }
        /// <summary>
        /// The four move properties from here are all set in the 1.3 to 1.4 step with two-minute
        /// timeouts and separate Speed values.
        /// </summary>
        public IMovePlatterAxisConfiguration MovePlatterAxis { get; set; }
        public IMoveUvAxisConfiguration MoveUvAxis { get; set; }
        public IMovePrintheadAxisConfiguration MovePrintheadAxis { get; set; }
        public IMoveServiceStationAxisConfiguration MoveServiceStationAxis { get; set; }
        /// <summary>
        /// Set in the 1.3 to 1.4 step with a 90-second timeout.
        /// </summary>
        public IInitMaintConfiguration InitMaint { get; set; }
        public IMaintMoveToSsConfiguration MaintMoveToSs { get; set; }
        public IMaintWipeConfiguration MaintWipe { get; set; }
        public IPurgeConfiguration Purge { get; set; }
        /// <summary>
        /// Assigned by three steps: 1.2 to 1.3, 1.5 to 1.6 and 1.11 to 1.12. Each assignment
        /// replaces the whole object.
        /// </summary>
        public IFireAllConfiguration FireAll { get; set; }
        /// <summary>
        /// The property name and the interface name differ; the 1.18 to 1.19 step assigns it.
        /// </summary>
        public IRollerConfiguration RunRoller { get; set; }
        public IAlongWasteCureConfiguration AlongWasteCure { get; set; }
        public IFreezeWasteConfiguration FreezeWaste { get; set; }
        public IRetractMaterialConfiguration RetractMaterial { get; set; }
        /// <summary>
        /// Assigned by the 1.1 to 1.2 and 1.6 to 1.7 steps, both with defaults.
        /// </summary>
        public ISetBlockAutofillConfiguration SetBlockAutofill { get; set; }
        /// <summary>
        /// Assigned by the 1.1 to 1.2 step with defaults and by the 1.7 to 1.8 step with Enable
        /// true.
        /// </summary>
        public IPressVacConfiguration PressVac { get; set; }
        public IErrorSimulatorConfiguration ErrorSimulator { get; set; }
        /// <summary>
        /// Assigned by the 1.12 to 1.13 and 1.13 to 1.14 steps. The 1.51 to 1.52 step then either
        /// keeps it and adds three fields, or builds it if null.
        /// </summary>
        public IAirBlastConfiguration AirBlast { get; set; }
        public IWriteHeadboardRegConfiguration WriteHeadboardReg { get; set; }
        /// <summary>
        /// Created together with PowerDown in the 1.20 to 1.21 step.
        /// </summary>
        public IWriteHeadboardDriverRegConfiguration WriteHeadboardDriverReg { get; set; }
        public IPowerDownConfiguration PowerDown { get; set; }
        public IReadHeadboardRegConfiguration ReadHeadboardReg { get; set; }
        /// <summary>
        /// Assigned by the 1.11 to 1.12 step and again, with a Timeout, by the 1.13 to 1.14 step.
        /// </summary>
        public ISetHeadboardVppConfiguration SetHeadboardVpp { get; set; }
        public ISetHeadboardWaveformConfiguration SetHeadboardWaveform { get; set; }
        public IRaiseErrorOperationConfiguration RaiseErrorOperation { get; set; }
        /// <summary>
        /// Assigned by the 1.12 to 1.13 and 1.29 to 1.30 steps with identical values.
        /// </summary>
        public IHeatersOnOffConfiguration HeatersOnOff { get; set; }
        public ILockUnlockDoorConfiguration LockUnlockDoor { get; set; }
        public ISetMainUvIntensityConfiguration SetMainUvIntensity { get; set; }
        public ISetLevelSenseStateConfiguration SetLevelSenseState { get; set; }
        /// <summary>
        /// The four Disable axis properties are all created in the 1.13 to 1.14 step.
        /// </summary>
        public IDisablePlatterAxisConfiguration DisablePlatterAxis { get; set; }
        public IDisablePrintheadAxisConfiguration DisablePrintheadAxis { get; set; }
        public IDisableServiceStationAxisConfiguration DisableServiceStationAxis { get; set; }
        public IDisableUvAxisConfiguration DisableUvAxis { get; set; }
        public IStatusActionConfiguration StatusAction { get; set; }
        public IParameterActionConfiguration ParameterAction { get; set; }
        public IClearErrorStateConfiguration ClearErrorState { get; set; }
        /// <summary>
        /// Assigned by the 1.17 to 1.18 step with defaults and replaced by the 1.46 to 1.47 step.
        /// </summary>
        public ISetParameterConfiguration SetParameter { get; set; }
        public IUpdateFromParameterConfiguration UpdateFromParameter { get; set; }
        public ISaveStatusToParameterConfiguration SaveStatusToParameter { get; set; }
        /// <summary>
        /// Created together with PressureCalibration in the 1.22 to 1.23 step, both with one-minute
        /// timeouts.
        /// </summary>
        public IVacuumCalibrationConfiguration VacuumCalibration { get; set; }
        public IPressureCalibrationConfiguration PressureCalibration { get; set; }
        public ISetFirmwareStateConfiguration SetFirmwareState { get; set; }
        /// <summary>
        /// Created together with MaintWipeIn in the 1.26 to 1.27 step.
        /// </summary>
        public IMaintMoveToWipeInConfiguration MaintMoveToWipeIn { get; set; }
        public IMaintWipeInConfiguration MaintWipeIn { get; set; }
        public IRunPrintJobConfiguration RunPrintJob { get; set; }
        public IEnterValueConfiguration EnterValue { get; set; }
        public IEnvironmentFansOnOffConfiguration EnvironmentFansOnOff { get; set; }
        public IPumpMoveConfiguration PumpMove { get; set; }
        /// <summary>
        /// Created by the 1.33 to 1.34 step with Iterations set to -1.
        /// </summary>
        public IExitLoopConfiguration ExitLoop { get; set; }
        public IReadWritePrintheadDataConfiguration ReadWritePrintheadData { get; set; }
        public IMaskAlertConfiguration MaskAlert { get; set; }
        /// <summary>
        /// Created by the 1.37 to 1.38 step with explicit build, dwell and timeout values.
        /// </summary>
        public IEmptyHeadConfiguration EmptyHead { get; set; }
        public IRecoverPrintJobConfiguration RecoverPrintJob { get; set; }
        public IParameterDominationOperationConfiguration ParameterDominationOperation { get; set; }
        /// <summary>
        /// Created together with CancelOnTravelIdMismatch in the 1.40 to 1.41 step, both with a
        /// limit of 6.
        /// </summary>
        public ICancelOnRollerKnockConfiguration CancelOnRollerKnock { get; set; }
        public ICancelOnTravelIdMismatchConfiguration CancelOnTravelIdMismatch { get; set; }
        public ICalibrateCartridgeConfiguration CalibrateCartridge { get; set; }
        public IClearActiveErrorsConfiguration ClearActiveErrors { get; set; }
        /// <summary>
        /// Created by the 1.43 to 1.44 step with a thirty-minute MaximumDuration.
        /// </summary>
        public IPrimitiveDurationConfiguration PrimitiveDuration { get; set; }
        public IReadWritePositionCompensationConfiguration ReadWritePositionCompensation { get; set; }
        /// <summary>
        /// Created by the 1.51 to 1.52 step, the same step that brings AirBlast forward.
        /// </summary>
        public IAirBlastFinalizeConfiguration AirBlastFinalize { get; set; }
        public IHRWMainConfiguration HRWMain { get; set; }
        public IGenericTrueFalseConfiguration GenericTrueFalse { get; set; }
        /// <summary>
        /// Created by the 1.48 to 1.49 step with a limit of 3.
        /// </summary>
        public ICancelOnFillingTimeoutConfiguration CancelOnFillingTimeout { get; set; }
        public ICancelOnThetaStallConfiguration CancelOnThetaStall { get; set; }
        /// <summary>
        /// Created by the 1.50 to 1.51 step and returned for OperationPrimitive.HOWMain.
        /// </summary>
        public IHowMainConfiguration HowMain { get; set; }
        public IPromptUserConfiguration PromptUser { get; set; }
        /// <summary>
        /// Created by the 1.51 to 1.52 step.
        /// </summary>
        public IPromptToContinueConfiguration PromptToContinue { get; set; }
        public IGeoCalibrationConfiguration GeoCalibration { get; set; }
        /// <summary>
        /// Created together with WetWastePump in the 1.53 to 1.54 step.
        /// </summary>
        public IIsWetWasteEnabledConfiguration IsWetWasteEnabled { get; set; }
        public IWetWastePumpConfiguration WetWastePump { get; set; }

        public IIgnoreErrorConfiguration IgnoreError { get; set; }
        public ISaveExpectedMaterialConfiguration SaveExpectedMaterial { get; set; }

        public IRecoverWizardConfiguration RecoverWizard { get; set; }

        /// <summary>
        /// Created by the 1.58 to 1.59 step.
        /// </summary>
        public IDatabaseMigrationConfiguration DatabaseMigration { get; set; }

        public ICheckMissingNozzlesConfiguration CheckMissingNozzles { get; set; }
        /// <summary>
        /// Created by the 1.61 to 1.62 step.
        /// </summary>
        public ISetErrorPopupableConfiguration SetErrorPopupable { get; set; }

        public IMoveThetaAbsConfiguration MoveThetaAbs { get; set; }
        /// <summary>
        /// EnableStop, BlockStatus and SetIsLastOperation come from three consecutive steps, 1.63
        /// to 1.66.
        /// </summary>
        public IEnableStopConfiguration EnableStop { get; set; }
        public IBlockStatusConfiguration BlockStatus { get; set; }
        public ISetIsLastOperationConfiguration SetIsLastOperation { get; set; }
        /// <summary>
        /// Created by the 1.67 to 1.68 step with MaxThetaEncoderErrors set to 6, and returned by
        /// the last case of GetConfiguration.
        /// </summary>
        public ICancelOnThetaEncoderErrorConfiguration CancelOnThetaEncoderError
        {
            get;
            set;
        }
        #endregion Public Methods
    }
}
