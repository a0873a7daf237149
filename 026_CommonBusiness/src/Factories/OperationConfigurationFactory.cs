/*
 * Builds the configuration objects that describe operation sequences and the individual steps
 * inside them. Sequence configurations are chosen by an OperationSequenceType switch, or by
 * overload when an interval or error-recovery data is supplied. Step configurations come from one
 * of two routes. Some come from switches keyed on OperationPrimitive. Others come from one
 * dedicated Create method per step kind, which forwards its arguments to that kind's constructor.
 * The only state is the primitives configuration injected at construction; apart from the
 * PrimitivesConfiguration property, only GetConfiguration reads it. Beyond the constructor null
 * check and the primitive switches, no argument is validated here, so value ranges and links
 * between step indices pass through exactly as given.
 */
using System;
using System.Collections.Generic;
using Common.Business.Configuration.Logical;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives;
using Common.Business.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.Hardware;
using Common.Services;
using Common.Services.Errors;

namespace Common.Business.Factories
{
    /// <summary>
    /// Holds no mutable state of its own, so after construction the public methods can be called in
    /// any order and any number of times. Each call that constructs returns a fresh object rather
    /// than a cached one.
    /// </summary>
    public class OperationConfigurationFactory : IOperationConfigurationFactory
    {
        /// <summary>
        /// Readonly, so it is assigned only in the constructor. It is protected, so a derived
        /// factory can read it as well. Within this class it is read only by GetConfiguration and
        /// the PrimitivesConfiguration property.
        /// </summary>
        protected readonly IPrimitivesConfiguration _primitivesConfiguration;

        /// <summary>
        /// The dependency is mandatory. Rejecting null here lets GetConfiguration call through the
        /// field later without a null check of its own.
        /// </summary>
        public OperationConfigurationFactory(IPrimitivesConfiguration primitivesConfiguration)
        {
            if (primitivesConfiguration == null)
                throw new ArgumentNullException(nameof(primitivesConfiguration));

            // Kept as the same reference the caller passed in, with no wrapping, so this factory
            // and its creator share one primitives configuration instance.
            _primitivesConfiguration = primitivesConfiguration;
        }

        /// <summary>
        /// Hands out the injected instance itself, so callers that need the primitives
        /// configuration directly work with the very object this factory delegates to.
        /// </summary>
        public IPrimitivesConfiguration PrimitivesConfiguration => _primitivesConfiguration;

        /// <summary>
        /// Picks a sequence configuration class by sequenceType and passes the remaining seven
        /// arguments unchanged to its constructor. For example, Startup yields a
        /// StartupSequenceConfiguration holding the given name, guid and operation list. Sequences
        /// that need an interval or error-recovery data are not built here; they use the two
        /// overloads below.
        /// </summary>
        public IOperationSequenceConfiguration CreateSequenceConfiguration(string sequenceName, Guid guid, string description, bool inUse, uint alert, uint retries, IList<IOperationConfiguration> operationSequence, 
            OperationSequenceType sequenceType)
        {
            // Every case passes the same seven arguments in the same order, so adding a sequence
            // type only needs a new case with the matching class.
            switch (sequenceType)
            {
                case OperationSequenceType.PrePrint:
                    return new PrePrintSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, operationSequence);

                case OperationSequenceType.PostPrint:
                    return new PostPrintSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, operationSequence);

                // Maintenance has no dedicated class in this switch and falls back to the general
                // OperationSequenceConfiguration. Each of the other eight types maps to its own
                // class.
                case OperationSequenceType.Maintenance:
                    return new OperationSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, operationSequence);

                case OperationSequenceType.Shutdown:
                    return new ShutdownSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, operationSequence);

                case OperationSequenceType.Startup:
                    return new StartupSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, operationSequence);

                case OperationSequenceType.ReadyToPrint:
                    return new ReadyToPrintSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, operationSequence);

                case OperationSequenceType.Service:
                    return new ServiceSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, operationSequence);

                case OperationSequenceType.Wizard:
                    return new WizardSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, operationSequence);

                case OperationSequenceType.Bit:
                    return new BitSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, operationSequence);

                // Reached by any value without a case, including values outside the enum. For
                // example, (OperationSequenceType)99 throws with the message "Invalid sequence
                // type: 99", because an undefined enum value formats as its number.
                default:
                    throw new InvalidOperationException($"Invalid sequence type: {sequenceType}");
            }
        }

        /// <summary>
        /// This overload is selected whenever an interval is supplied, and it always produces an
        /// in-job maintenance sequence. Its result does not depend on any sequence type. The
        /// interval is passed through unchecked, so a zero or negative TimeSpan reaches the
        /// constructor as given.
        /// </summary>
        public IOperationSequenceConfiguration CreateSequenceConfiguration(string sequenceName, Guid guid, string description, bool inUse, uint alert, uint retries, TimeSpan interval, IList<IOperationConfiguration> operationSequence)
        {
            // The interval is placed between retries and the operation list, matching this
            // overload's own parameter order.
            return new InJobMaintenanceSequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, interval, operationSequence);
        }

        /// <summary>
        /// Builds an error-recovery sequence, which additionally carries the error codes and
        /// application states plus an error counter. errorCodes and states are not enumerated here.
        /// A deferred query is handed over unevaluated, so any cost or exception from enumerating
        /// it appears later, wherever the configuration reads it.
        /// </summary>
        public IOperationSequenceConfiguration CreateSequenceConfiguration(string sequenceName, Guid guid, string description, bool inUse, uint alert, uint retries, IEnumerable<uint> errorCodes, IEnumerable<ApplicationState> states, IList<IOperationConfiguration> operationSequence, int errorCounter)
        {
            // The operation list stays ahead of errorCounter, matching the parameter order. Keep
            // that mapping when either signature changes, because the compiler cannot flag a swap
            // between parameters of different roles but compatible types.
            return new ErrorRecoverySequenceConfiguration(sequenceName, guid, description, inUse, alert, retries, errorCodes, states, operationSequence, errorCounter);
        }

        /// <summary>
        /// This is the one lookup that delegates instead of constructing. Whether its result is a
        /// new object or a shared one is decided by the injected primitives configuration, not by
        /// this factory.
        /// </summary>
        public IOperationConfiguration GetConfiguration(OperationPrimitive primitive)
        {
            return _primitivesConfiguration.GetConfiguration(primitive);
        }

        /// <summary>
        /// Produces a parameterless configuration for the logical and prompt-style primitives. Each
        /// call creates a new instance, so two calls with the same primitive yield two independent
        /// objects. Callers fill in details afterwards or use the dedicated Create methods for
        /// fully populated instances.
        /// </summary>
        public IOperationConfiguration GetLogicalConfiguration(OperationPrimitive primitive)
        {
            // The primitive name and the class name do not always match. Search by the enum member
            // when tracing a mapping.
            switch (primitive)
            {
                case OperationPrimitive.Conditional:
                    return new ConditionalConfiguration();

                case OperationPrimitive.PromptYesNo:
                    return new PromptYesNoConfiguration();

                case OperationPrimitive.PromptToContinue:
                    return new PromptToContinueConfiguration();

                case OperationPrimitive.RecoverWizard:
                    return new RecoverWizardConfiguration();

                case OperationPrimitive.Repeat:
                    return new RepeatConfiguration();

                case OperationPrimitive.Wait:
                    return new WaitConfiguration();

                // SelectFromList maps to SelectionConfiguration, the same class
                // CreateSelectionConfiguration builds with labels.
                case OperationPrimitive.SelectFromList:
                    return new SelectionConfiguration();

                case OperationPrimitive.EnterValue:
                    return new EnterValueConfiguration();

                case OperationPrimitive.EmbeddedSequence:
                    return new EmbeddedSequenceConfiguration();

                // InJobBranch maps to EmbeddedSequenceBranchConfiguration, so a search for an
                // "InJobBranch" class finds nothing.
                case OperationPrimitive.InJobBranch:
                    return new EmbeddedSequenceBranchConfiguration();

                case OperationPrimitive.StatusAction:
                    return new StatusActionConfiguration();

                case OperationPrimitive.ParameterAction:
                    return new ParameterActionConfiguration();

                case OperationPrimitive.SetParameter:
                    return new SetParameterConfiguration();

                case OperationPrimitive.UpdateFromParameter:
                    return new UpdateFromParameterConfiguration();

                case OperationPrimitive.SaveStatusToParameter:
                    return new SaveStatusToParameterConfiguration();

                case OperationPrimitive.SelectChannels:
                    return new SelectChannelsConfiguration();

                case OperationPrimitive.SelectPrintheads:
                    return new SelectPrintheadsConfiguration();

                case OperationPrimitive.ReadWritePrintheadData:
                    return new ReadWritePrintheadDataConfiguration();

                case OperationPrimitive.ExitLoop:
                    return new ExitLoopConfiguration();

                case OperationPrimitive.RecoverPrintJob:
                    return new RecoverPrintJobConfiguration();

                // Here the enum member and the class share the longer name
                // ParameterDominationOperation. The dedicated factory method further down is named
                // CreateParameterDominationConfiguration.
                case OperationPrimitive.ParameterDominationOperation:
                    return new ParameterDominationOperationConfiguration();

                case OperationPrimitive.PrimitiveDuration:
                    return new PrimitiveDurationConfiguration();

                case OperationPrimitive.GenericTrueFalse:
                    return new GenericTrueFalseConfiguration();

                case OperationPrimitive.IsWetWasteEnabled:
                    return new IsWetWasteEnabledConfiguration();

                case OperationPrimitive.IsLoadCellCalibrationEnabledToContinue:
                    return new IsLoadCellCalibrationEnabledToContinueConfiguration();

                case OperationPrimitive.IsGeoCalibFileExist:
                    return new IsGeoCalibFileExistConfiguration();

                case OperationPrimitive.IsParameterValid:
                    return new IsParameterValidConfiguration();

                case OperationPrimitive.UsbDriveAvailable:
                    return new UsbDriveAvailableConfiguration();

                case OperationPrimitive.FileExists:
                    return new FileExistsConfiguration();

                // Any primitive not listed throws, including HOWMain and WetWastePump, which
                // CreateDefaultConfiguration does accept. The exception is created with no
                // parameter name or message, so a log shows only that an argument was out of
                // range.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns a parameterless default for thirteen primitives and null for every other value
        /// instead of throwing, so callers must test the result. Eleven of the thirteen are also
        /// accepted by GetLogicalConfiguration; HOWMain and WetWastePump appear only here. For
        /// example, Conditional gives null here but a ConditionalConfiguration from
        /// GetLogicalConfiguration.
        /// </summary>
        public IOperationConfiguration CreateDefaultConfiguration(OperationPrimitive primitive)
        {
            // The switch has no default branch, so any unmatched primitive drops out of it to the
            // null return below.
            switch (primitive)
            {
                case OperationPrimitive.StatusAction:
                    return new StatusActionConfiguration();

                case OperationPrimitive.ParameterAction:
                    return new ParameterActionConfiguration();

                case OperationPrimitive.ExitLoop:
                    return new ExitLoopConfiguration();

                case OperationPrimitive.PrimitiveDuration:
                    return new PrimitiveDurationConfiguration();

                case OperationPrimitive.GenericTrueFalse:
                    return new GenericTrueFalseConfiguration();

                // The enum member is spelled HOWMain while the class is HowMainConfiguration.
                // CreateHOWMainConfiguration builds the same class with all of its settings filled
                // in.
                case OperationPrimitive.HOWMain:
                    return new HowMainConfiguration();

                case OperationPrimitive.IsWetWasteEnabled:
                    return new IsWetWasteEnabledConfiguration();

                case OperationPrimitive.WetWastePump:
                    return new WetWastePumpConfiguration();

                case OperationPrimitive.IsLoadCellCalibrationEnabledToContinue:
                    return new IsLoadCellCalibrationEnabledToContinueConfiguration();

                case OperationPrimitive.IsGeoCalibFileExist:
                    return new IsGeoCalibFileExistConfiguration();

                case OperationPrimitive.IsParameterValid:
                    return new IsParameterValidConfiguration();

                case OperationPrimitive.UsbDriveAvailable:
                    return new UsbDriveAvailableConfiguration();

                case OperationPrimitive.FileExists:
                    return new FileExistsConfiguration();
            }

            // Signals "no default available" instead of raising an exception. A caller that
            // dereferences the result without a check fails with a NullReferenceException away
            // from this point.
            return null;
        }

        #region InitAxis and Configuration

        /// <summary>
        /// Chooses one of four axis-initialisation configurations; all of them share the alias,
        /// both ids and the timeout. operationId and nextOperationId occupy the same positions that
        /// other methods call index and nextOperationIndex.
        /// </summary>
        public IOperationConfiguration CreateInitAxisPrimitiveConfiguration(OperationPrimitive primitive, string alias, int operationId, int nextOperationId, TimeSpan timeout)
        {
            switch (primitive)
            {
                case OperationPrimitive.InitPlatterAxis:
                    return new InitPlatterAxisConfiguration(alias, operationId, nextOperationId, timeout);

                case OperationPrimitive.InitPrintheadAxis:
                    return new InitPrintheadAxisConfiguration(alias, operationId, nextOperationId, timeout);

                case OperationPrimitive.InitUvAxis:
                    return new InitUvAxisConfiguration(alias, operationId, nextOperationId, timeout);

                case OperationPrimitive.InitServiceStationAxis:
                    return new InitServiceStationAxisConfiguration(alias, operationId, nextOperationId, timeout);

                // Guards against primitives from other families. For example, passing
                // MovePlatterAxis throws ArgumentException with "MovePlatterAxis is not a init
                // axis primitive". The init family has no theta axis, unlike the move and disable
                // families.
                default:
                    throw new ArgumentException($"{primitive} is not a init axis primitive");
            }
        }
        #endregion

        #region MoveAxis and Configuration

        /// <summary>
        /// Chooses one of five move configurations and forwards all seven values unchanged. Both a
        /// fixed position and positionFromParameter are stored; the factory does not choose between
        /// them. The speed and position ranges are not checked here.
        /// </summary>
        public IOperationConfiguration CreateMoveAxisConfiguration(OperationPrimitive primitive, string alias, int index, int nextOperationIndex, TimeSpan timeout, float position, int speed,
            bool positionFromParameter)
        {
            switch (primitive)
            {
                case OperationPrimitive.MoveUvAxis:
                    return new MoveUvAxisConfiguration(alias, index, nextOperationIndex, timeout, position, speed, positionFromParameter);

                case OperationPrimitive.MovePlatterAxis:
                    return new MovePlatterAxisConfiguration(alias, index, nextOperationIndex, timeout, position, speed, positionFromParameter);

                case OperationPrimitive.MovePrintheadAxis:
                    return new MovePrintheadAxisConfiguration(alias, index, nextOperationIndex, timeout, position, speed, positionFromParameter);

                case OperationPrimitive.MoveServiceStationAxis:
                    return new MoveServiceStationAxisConfiguration(alias, index, nextOperationIndex, timeout, position, speed, positionFromParameter);

                case OperationPrimitive.MoveThetaAxis:
                    return new MoveThetaAxisConfiguration(alias, index, nextOperationIndex, timeout, position, speed, positionFromParameter);

                // A primitive outside the five move members ends here. For example, InitUvAxis
                // throws ArgumentException with "InitUvAxis is not a move axis primitive".
                default:
                    throw new ArgumentException($"{primitive} is not a move axis primitive");
            }
        }
        #endregion

        /// <summary>
        /// Takes only the common step fields and a timeout. It has no primitive switch, because the
        /// method name fixes the configuration class.
        /// </summary>
        public IOperationConfiguration CreateInitMaintConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new InitMaintConfiguration(alias, index, nextOperationIndex, timeout);
        }

        #region Oiginal     
        /// <summary>
        /// Same four-argument shape as CreateInitMaintConfiguration. Because the shapes are
        /// identical, calling the wrong one still compiles, and only the resulting class differs.
        /// </summary>
        public IOperationConfiguration CreateMaintMoveToSsConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new MaintMoveToSsConfiguration(alias, index, nextOperationIndex, timeout);
        }

        /// <summary>
        /// Identical signature to the neighbouring maintenance methods. The method chosen is the
        /// only thing deciding the configuration class.
        /// </summary>
        public IOperationConfiguration CreateMaintMoveToWipeInConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new MaintMoveToWipeInConfiguration(alias, index, nextOperationIndex, timeout);
        }

        /// <summary>
        /// Adds a speed to the common fields. The int is forwarded without a range check, so zero
        /// or negative values reach the constructor.
        /// </summary>
        public IOperationConfiguration CreateMaintWipeConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speed)
        {
            return new MaintWipeConfiguration(alias, index, nextOperationIndex, timeout, speed);
        }

        /// <summary>
        /// Same shape as CreateMaintWipeConfiguration, including the speed. Only the produced class
        /// differs.
        /// </summary>
        public IOperationConfiguration CreateMaintWipeInConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speed)
        {
            return new MaintWipeInConfiguration(alias, index, nextOperationIndex, timeout, speed);
        }

        /// <summary>
        /// Besides the two durations, this takes the concrete PurgeSequenceConfiguration class
        /// rather than an interface. A null for it is forwarded unchecked.
        /// </summary>
        public IOperationConfiguration CreatePurgeConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, TimeSpan buildDuration, TimeSpan dwellDuration, PurgeSequenceConfiguration purgeSequenceConfiguration)
        {
            return new PurgeConfiguration(alias, index, nextOperationIndex, timeout, buildDuration, dwellDuration, purgeSequenceConfiguration);
        }
        #endregion

        #region FireAll and Configuration
        /// <summary>
        /// Both oddChannels and evenChannels may be false; that combination is not rejected here.
        /// frequenceHz, numFires and duration are forwarded in the same order without any
        /// consistency check between them.
        /// </summary>
        public IOperationConfiguration CreateFireAllConfiguration(string alias, int index, int nextOperationIndex, bool oddChannels, bool evenChannels, int frequenceHz, int numFires, TimeSpan duration, bool useErrorModuleId, TimeSpan timeout)
        {
            return new FireAllConfiguration(alias, index, nextOperationIndex, oddChannels, evenChannels, frequenceHz, numFires, duration, useErrorModuleId, timeout);
        }
        #endregion

        #region SetBlockAutofill and Configuration

        /// <summary>
        /// Shares the odd/even channel flags and useErrorModuleId with the FireAll method but has
        /// no timing parameters.
        /// </summary>
        public IOperationConfiguration CreateSetBlockAutofillConfiguration(string alias, int index, int nextOperationIndex, bool oddChannels, bool evenChannels, bool useErrorModuleId)
        {
            return new SetBlockAutofillConfiguration(alias, index, nextOperationIndex, oddChannels, evenChannels, useErrorModuleId);
        }

        #endregion

        #region PressVac and Configuration
        /// <summary>
        /// The only settings beyond the common step fields are an enable flag; no timeout is taken.
        /// </summary>
        public IOperationConfiguration CreatePressVacConfiguration(string alias, int index, int nextOperationIndex, bool enable)
        {
            return new PressVacConfiguration(alias, index, nextOperationIndex, enable);
        }
        #endregion

        #region RunRoller and Configuration
        /// <summary>
        /// The argument order changes on the way to the constructor. Here timeout comes before rps
        /// and runTime, but in the constructor call it follows them. Because timeout and runTime
        /// are both TimeSpan, any edit to either signature must keep this mapping by hand, since a
        /// swap would still compile.
        /// </summary>
        public IOperationConfiguration CreateRunRollerConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, float rps, TimeSpan runTime, bool on, bool variable)
        {
            return new RollerConfiguration(alias, index, nextOperationIndex, rps, runTime, timeout, on, variable);
        }
        #endregion

        #region AlongWaste and Condiguration
        /// <summary>
        /// Same signature as CreateFreezeWasteConfiguration: an LED duty value and a duration. The
        /// choice of method alone decides which class results.
        /// </summary>
        public IOperationConfiguration CreateAlongWasteCureConfiguration(string alias, int index, int nextOperationIndex, int ledDuty, TimeSpan duration)
        {
            return new AlongWasteCureConfiguration(alias, index, nextOperationIndex, ledDuty, duration);
        }
        #endregion

        #region FreezeWaste and Configuration
        /// <summary>
        /// Takes the same ledDuty and duration pair as the along-waste cure, and neither value is
        /// range-checked.
        /// </summary>
        public IOperationConfiguration CreateFreezeWasteConfiguration(string alias, int index, int nextOperationIndex, int ledDuty, TimeSpan duration)
        {
            return new FreezeWasteConfiguration(alias, index, nextOperationIndex, ledDuty, duration);
        }
        #endregion

        #region RetractMaterial and Configuration
        /// <summary>
        /// channel and numSteps arrive in that order but are passed to the constructor as numSteps
        /// then channel. Both are int, so the compiler cannot catch a swap if either signature is
        /// edited.
        /// </summary>
        public IOperationConfiguration CreateRetractMaterialConfiguration(string alias, int index, int nextOperationIndex, int channel, int numSteps)
        {
            return new RetractMaterialConfiguration(alias, index, nextOperationIndex, numSteps, channel);
        }
        #endregion

        #region ErrorSimulator and Configuration

        /// <summary>
        /// Unlike most step builders this takes no alias. The Error object and repeat count are
        /// stored as given, with no check for null or a non-positive count.
        /// </summary>
        public IOperationConfiguration CreateErrorSimulatorConfiguration(int index, int nextOperationIndex, Error error, int repeats)
        {
            return new ErrorSimulatorConfiguration(index, nextOperationIndex, error, repeats);
        }
        #endregion

        #region AirBlast and Configuration

        /// <summary>
        /// The last three parameters are optional, and callers that omit them get 1000, 1500 and
        /// 100. C# compiles default values into each call site, so changing them here only reaches
        /// callers once they are recompiled.
        /// </summary>
        public IOperationConfiguration CreateAirBlastConfiguration(
            string alias,
            int index,
            int nextOperationIndex,
            int pressureMilliPsi,
            int buildSpeed,
            TimeSpan buildTimeout,
            TimeSpan purgeTime,
            int purgeSpeed,
            int recoverSpeed,
            TimeSpan timeout,
            uint block2AtmosTimeoutMs = 1000u,
            uint airBlastRecoverMilliPsi = 1500u,
            uint airBlastRecover2SwitchTimeoutMs = 100u)
        {
            // Every value, including the three optional ones, is forwarded positionally in the
            // same order as this method's parameters.
            return new AirBlastConfiguration(
                alias,
                index,
                nextOperationIndex,
                pressureMilliPsi,
                buildSpeed,
                buildTimeout,
                purgeTime,
                purgeSpeed,
                recoverSpeed,
                timeout,
                block2AtmosTimeoutMs,
                airBlastRecoverMilliPsi,
                airBlastRecover2SwitchTimeoutMs);
        }

        #endregion

        #region WriteHeadboardReg and Configuration
        /// <summary>
        /// Takes the same alias, index, next index, address and value as the driver-register
        /// variant below. Only the produced class differs, so the two methods are easy to confuse.
        /// </summary>
        public IOperationConfiguration CreateWriteHeadboardRegConfiguration(string alias, int index, int nextOperationIndex, uint address, uint value)
        {
            return new WriteHeadboardRegConfiguration(alias, index, nextOperationIndex, address, value);
        }

        /// <summary>
        /// Same unsigned address and value as CreateWriteHeadboardRegConfiguration. Choosing this
        /// method yields the driver-register configuration instead.
        /// </summary>
        public IOperationConfiguration CreateWriteHeadboardDriverRegConfiguration(string alias, int index, int nextOperationIndex, uint address, uint value)
        {
            return new WriteHeadboardDriverRegConfiguration(alias, index, nextOperationIndex, address, value);
        }

        #endregion

        #region PowerDown and Configuration
        /// <summary>
        /// The three flags isRestart, commitCache and movePhToSs are forwarded independently.
        /// Conflicting combinations are not filtered here.
        /// </summary>
        public IOperationConfiguration CreatePowerDownConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, bool isRestart, bool commitCache, bool movePhToSs)
        {
            return new PowerDownConfiguration(alias, index, nextOperationIndex, timeout, isRestart, commitCache, movePhToSs);
        }
        #endregion

        #region ReadHeadboardReg and Configuration
        /// <summary>
        /// The register address here is a signed int, whereas the write methods above take uint.
        /// </summary>
        public IOperationConfiguration CreateReadHeadboardRegConfiguration(string alias, int index, int nextOperationIndex, int address)
        {
            return new ReadHeadboardRegConfiguration(alias, index, nextOperationIndex, address);
        }
        #endregion

        #region HeadboardDropSize and Configuration
        /// <summary>
        /// Sets a per-head voltage as a float. Neither the head index nor the voltage is bounded
        /// here.
        /// </summary>
        public IOperationConfiguration CreateSetHeadboardVppConfiguration(string alias, int index, int nextOperationIndex, int head, float volts, TimeSpan timeout)
        {
            return new SetHeadboardVppConfiguration(alias, index, nextOperationIndex, head, volts, timeout);
        }

        /// <summary>
        /// All seven timing values are plain ints forwarded by position. A transposed pair still
        /// compiles, so keep the parameter order and the constructor call in step.
        /// </summary>
        public IOperationConfiguration CreateSetHeadboardWaveformConfiguration(string alias, int index, int nextOperationIndex,
            int head, int numPulse, int fall1TenNs, int dwell1TenNs, int delay1TenNs, int width2TenNs, int mn2TenNs,
            int hin2TenNs, int statesDelayTenNs)
        {
            return new SetHeadboardWaveformConfiguration(alias, index, nextOperationIndex, head, numPulse, fall1TenNs, dwell1TenNs, delay1TenNs, width2TenNs, mn2TenNs, hin2TenNs, statesDelayTenNs);
        }

        #endregion

        #region - RaiseErrrorOperation -
        /// <summary>
        /// Stores the error code with a RaiseErrorType. Whether the code is known is not checked at
        /// this point.
        /// </summary>
        public IOperationConfiguration CreateRaiseErrorOperationConfiguration(string alias, int index, int nextOperationIndex, uint errorCode, RaiseErrorType raiseErrorType)
        {
            return new RaiseErrorOperationConfiguration(alias, index, nextOperationIndex, errorCode, raiseErrorType);
        }
        #endregion

        #region HeatersOnOff and Configuration

        /// <summary>
        /// Both setpoints are ints named in millidegrees and are passed without any range check,
        /// whatever HeaterState is chosen.
        /// </summary>
        public IOperationConfiguration CreateHeatersOnOffConfiguration(string alias, int index, int nextOperationIndex, HeaterState state, int blockSetpointMillidegC, int preheaterSetpointMillidegC)
        {
            return new HeatersOnOffConfiguration(alias, index, nextOperationIndex, state, blockSetpointMillidegC, preheaterSetpointMillidegC);
        }
        #endregion

        #region LockUnlockDoor and Configuration

        /// <summary>
        /// lockDoor chooses between locking and unlocking within one configuration class, so a
        /// single step type covers both directions.
        /// </summary>
        public IOperationConfiguration CreateLockUnlockDoorConfiguration(string alias, int index, int nextOperationIndex, bool lockDoor, TimeSpan timeout)
        {
            return new LockUnlockDoorConfiguration(alias, index, nextOperationIndex, lockDoor, timeout);
        }

        #endregion

        #region SetMainUvIntensity and Configuration
        /// <summary>
        /// Forwards the intensity value unchanged. Any bounds must be enforced by whatever consumes
        /// the configuration, since none are enforced here.
        /// </summary>
        public IOperationConfiguration CreateSetMainUvIntensityConfiguration(string alias, int index, int nextOperationIndex, int intensity)
        {
            return new SetMainUvIntensityConfiguration(alias, index, nextOperationIndex, intensity);
        }
        #endregion

        #region SetLevelSenseState and Configuration
        /// <summary>
        /// Carries only the MdsLevelSenseState value beyond the common step fields.
        /// </summary>
        public IOperationConfiguration CreateSetLevelSenseStateConfiguration(string alias, int index, int nextOperationIndex, MdsLevelSenseState state)
        {
            return new SetLevelSenseStateConfiguration(alias, index, nextOperationIndex, state);
        }
        #endregion

        #region DisableAxis and Configuration

        /// <summary>
        /// Chooses one of six disable configurations, none of which takes a timeout. Roller and
        /// platter theta are included, although the init switch above has neither.
        /// </summary>
        public IOperationConfiguration CreateDisableAxisConfiguration(OperationPrimitive primitive, string alias, int operationId, int nextOperationId)
        {
            switch (primitive)
            {
                case OperationPrimitive.DisablePlatterAxis:
                    return new DisablePlatterAxisConfiguration(alias, operationId, nextOperationId);

                case OperationPrimitive.DisablePrintheadAxis:
                    return new DisablePrintheadAxisConfiguration(alias, operationId, nextOperationId);

                case OperationPrimitive.DisableServiceStationAxis:
                    return new DisableServiceStationAxisConfiguration(alias, operationId, nextOperationId);

                case OperationPrimitive.DisableUvAxis:
                    return new DisableUvAxisConfiguration(alias, operationId, nextOperationId);

                case OperationPrimitive.DisableRoller:
                    return new DisableRollerConfiguration(alias, operationId, nextOperationId);

                case OperationPrimitive.DisablePlatterTheta:
                    return new DisablePlatterThetaConfiguration(alias, operationId, nextOperationId);

                // For example, InitPlatterAxis passed here throws ArgumentException with
                // "InitPlatterAxis is not a disable axis primitive".
                default:
                    throw new ArgumentException($"{primitive} is not a disable axis primitive");
            }
        }

        #endregion

        #region ClearErrorState and Configuration

        /// <summary>
        /// The three clear flags are stored separately. The factory does not resolve overlaps such
        /// as clearAnyError together with one of the narrower flags.
        /// </summary>
        public IOperationConfiguration CreateClearErrorStateConfiguration(string alias, int index, int nextOperationIndex, bool clearAnyError, bool clearOfflineErrors, bool clearActiveErrors)
        {
            return new ClearErrorStateConfiguration(alias, index, nextOperationIndex, clearAnyError, clearOfflineErrors, clearActiveErrors);
        }

        #endregion

        #region VacuumCalibration and Configuration

        /// <summary>
        /// Same alias, indices and timeout as the pressure calibration. The method name alone
        /// selects vacuum.
        /// </summary>
        public IOperationConfiguration CreateVacuumCalibrationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new VacuumCalibrationConfiguration(alias, index, nextOperationIndex, timeout);
        }

        #endregion

        #region PressureCalibration and Configuration

        /// <summary>
        /// Mirrors CreateVacuumCalibrationConfiguration argument for argument. Only the produced
        /// class differs.
        /// </summary>
        public IOperationConfiguration CreatePressureCalibrationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new PressureCalibrationConfiguration(alias, index, nextOperationIndex, timeout);
        }
        #endregion

        #region SetFirmwareState and Configuration

        /// <summary>
        /// Stores the target PrinterStatus as given. No check that the state is reachable happens
        /// here.
        /// </summary>
        public IOperationConfiguration CreateSetFirmwareStateConfiguration(string alias, int index, int nextOperationIndex, PrinterStatus state)
        {
            return new SetFirmwareStateConfiguration(alias, index, nextOperationIndex, state);
        }
        #endregion

        #region EnvironmentFansOnOff and Configuration

        /// <summary>
        /// Selects fans by zone. CreateEnvironmentFansOnOffByIdConfiguration takes a fan id in the
        /// same position instead. dutyCycle is not range-checked in either method.
        /// </summary>
        public IOperationConfiguration CreateEnvironmentFansOnOffConfiguration(string alias, int index, int nextOperationIndex, EnvironmentControlState state, int zone, int dutyCycle)
        {
            return new EnvironmentFansOnOffConfiguration(alias, index, nextOperationIndex, state, zone, dutyCycle);
        }
        #endregion

        #region PumpMove and Configuration
        /// <summary>
        /// pump and steps are both int and are forwarded in that order. A negative step count is
        /// not rejected here.
        /// </summary>
        public IOperationConfiguration CreatePumpMoveConfiguration(string alias, int index, int nextOperationIndex, int pump, int steps, TimeSpan timeout)
        {
            return new PumpMoveConfiguration(alias, index, nextOperationIndex, pump, steps, timeout);
        }
        #endregion

        #region CalibrateCartridge and Configuration
        /// <summary>
        /// calibrateLevelSensors is forwarded as an option on the same configuration rather than
        /// producing a separate step type.
        /// </summary>
        public IOperationConfiguration CreateCalibrateCartridgeConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, bool calibrateLevelSensors)
        {
            return new CalibrateCartridgeConfiguration(alias, index, nextOperationIndex, timeout, calibrateLevelSensors);
        }
        #endregion

        #region ClearActiveErrors and Configuration
        /// <summary>
        /// Takes only a timeout. Unlike CreateClearErrorStateConfiguration, there are no flags
        /// choosing which errors to clear.
        /// </summary>
        public IOperationConfiguration CreateClearActiveErrorsConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new ClearActiveErrorsConfiguration(alias, index, nextOperationIndex, timeout);
        }
        #endregion

        #region AirBlastFinalize and Configuration
        /// <summary>
        /// Same four-argument shape as several maintenance builders. The method name alone picks
        /// the air-blast finalize class.
        /// </summary>
        public IOperationConfiguration CreateAirBlastFinalizeConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new AirBlastFinalizeConfiguration(alias, index, nextOperationIndex, timeout);
        }
        #endregion

        #region HRW and Configuration
        /// <summary>
        /// Only the HRWStage value distinguishes one configuration from another. The same class
        /// serves every stage.
        /// </summary>
        public IOperationConfiguration CreateHRWMainConfiguration(string alias, int index, int nextOperationIndex, HRWStage headsReplaceStage)
        {
            return new HRWMainConfiguration(alias, index, nextOperationIndex, headsReplaceStage);
        }

        /// <summary>
        /// Pairs a timeout with an EnableStopStageId. The stage value is stored without validation.
        /// </summary>
        public IOperationConfiguration CreateEnableStopConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, EnableStopStageId enableStopStage)
        {
            return new EnableStopConfiguration(alias, index, nextOperationIndex, timeout, enableStopStage);
        }

        /// <summary>
        /// Stage-driven like the other HRW builders, plus a timeout.
        /// </summary>
        public IOperationConfiguration CreateCheckMissingNozzlesConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, CheckMissingNozzlesStage missingNozzlesStage)
        {
            return new CheckMissingNozzlesConfiguration(alias, index, nextOperationIndex, timeout, missingNozzlesStage);
        }
        #endregion

        #region HOW
        /// <summary>
        /// Stores both a write flag and the two Type objects. A null writeType or readType is
        /// forwarded without a check. sourceSequencePrimitive is a plain string and is not resolved
        /// against any primitive here.
        /// </summary>
        public IOperationConfiguration CreateHOWMainConfiguration(string alias, int index, int nextOperationIndex, HowStage stage, bool write, string sourceSequencePrimitive, Type writeType, Type readType, bool mustGetData)
        {
            return new HowMainConfiguration(alias, index, nextOperationIndex, stage, write, sourceSequencePrimitive, writeType, readType, mustGetData);
        }
        /// <summary>
        /// Shares the write, source and Type parameters with the HOW and database-migration
        /// builders, but has no stage and adds exportParameters and ignorePath.
        /// </summary>
        public IOperationConfiguration CreateGeoCalibrationConfiguration(string alias, int index, int nextOperationIndex, bool write, string sourceSequencePrimitive, Type writeType, Type readType, bool mustGetData, bool exportParameters, bool ignorePath)
        {
            return new GeoCalibrationConfiguration(alias, index, nextOperationIndex, write, sourceSequencePrimitive, writeType, readType, mustGetData, exportParameters, ignorePath);
        }
        #endregion

        #region IgnoreError and Configuration
        /// <summary>
        /// Stores an IgnoreErrorType with an error code. The code is not checked against known
        /// errors.
        /// </summary>
        public IOperationConfiguration CreateIgnoreErrorConfiguration(string alias, int index, int nextOperationIndex, IgnoreErrorType ignoreErrorType, uint errorCode)
        {
            return new IgnoreErrorConfiguration(alias, index, nextOperationIndex, ignoreErrorType, errorCode);
        }
        #endregion

        #region SaveExpectedMaterial and Configuration
        /// <summary>
        /// Both flags are forwarded as given. setCleansersInAllExpectedMaterials is independent of
        /// useErrorModuleId at this level.
        /// </summary>
        public IOperationConfiguration CreateSaveExpectedMaterialConfiguration(string alias, int index, int nextOperationIndex, bool useErrorModuleId, bool setCleansersInAllExpectedMaterials)
        {
            return new SaveExpectedMaterialConfiguration(alias, index, nextOperationIndex, useErrorModuleId, setCleansersInAllExpectedMaterials);
        }
        #endregion

        #region SetErrorPopupable and Configuration
        /// <summary>
        /// The two flags are stored independently, so errorPopupable false with
        /// turnOffPopupForEnabledChannel true is accepted as is.
        /// </summary>
        public IOperationConfiguration CreateSetErrorPopupableConfiguration(string alias, int index, int nextOperationIndex, bool errorPopupable, bool turnOffPopupForEnabledChannel)
        {
            return new SetErrorPopupableConfiguration(alias, index, nextOperationIndex, errorPopupable, turnOffPopupForEnabledChannel);
        }
        #endregion

        #region DatabaseMigration and Configuration
        /// <summary>
        /// Same parameter list as CreateHOWMainConfiguration without the stage. The same null-Type
        /// and string-source pass-through applies.
        /// </summary>
        public IOperationConfiguration CreateDatabaseMigrationConfiguration(string alias, int index, int nextOperationIndex, bool write, string sourceSequencePrimitive, Type writeType, Type readType, bool mustGetData)
        {
            return new DatabaseMigrationConfiguration(alias, index, nextOperationIndex, write, sourceSequencePrimitive, writeType, readType, mustGetData);
        }
        #endregion

        #region LogicalPrimitives

        /// <summary>
        /// A branching step: trueIndex and falseIndex replace the single next index. The
        /// restrictions value comes first, ahead of the alias.
        /// </summary>
        public IOperationConfiguration CreateCheckMachineRestrictionsConfiguration(Restrictions restrictions, string alias, int id, int trueIndex, int falseIndex, string title, string prompt)
        {
            return new CheckMachineRestrictionsConfiguration(restrictions, alias, id, trueIndex, falseIndex, title, prompt);
        }

        /// <summary>
        /// Builds a populated FileExistsConfiguration, whereas GetLogicalConfiguration and
        /// CreateDefaultConfiguration return an empty one. The path and drive flag come before the
        /// alias.
        /// </summary>
        public IOperationConfiguration CreateFileExistsConfiguration(bool onUsbDrive, string filePath, string alias, int id, int trueIndex, int falseIndex, string title, string prompt)
        {
            return new FileExistsConfiguration(onUsbDrive, filePath, alias, id, trueIndex, falseIndex, title, prompt);
        }

        /// <summary>
        /// Branching like the other checks, with trueIndex and falseIndex. No path is involved,
        /// unlike the FileExists builder.
        /// </summary>
        public IOperationConfiguration CreateUsbDriveAvailableConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt)
        {
            return new UsbDriveAvailableConfiguration(alias, id, trueIndex, falseIndex, title, prompt);
        }

        /// <summary>
        /// Fixes the primitive to Conditional, so callers cannot create a conditional tagged with
        /// another primitive through this method. The ok and not-ok ids become its two branches.
        /// </summary>
        public IOperationConfiguration CreateConditionalConfiguration(string alias, int id, int okOperationId, int notOkOperationId, string title, string prompt)
        {
            return new ConditionalConfiguration(OperationPrimitive.Conditional, alias, id, okOperationId, notOkOperationId, title, prompt);
        }

        /// <summary>
        /// Branches on the operator's answer through yesOperationId and noOperationId. The timeout
        /// and the dynamic-argument flag are forwarded unchanged.
        /// </summary>
        public IOperationConfiguration CreatePromptYesNoConfiguration(string alias, int id, int yesOperationId, int noOperationId, string title, string prompt, bool generateDynamicArguments, TimeSpan timeout)
        {
            return new PromptYesNoConfiguration(alias, id, yesOperationId, noOperationId, title, prompt, generateDynamicArguments, timeout);
        }

        /// <summary>
        /// The primitive is fixed to PromptToContinue and prepended to the constructor arguments.
        /// Unlike the yes/no prompt, this takes a single next id and has no title.
        /// </summary>
        public IOperationConfiguration CreatePromptToContinueConfiguration(string alias, int id, int nextOperationId, string prompt, bool readDisplayDataFromDb, bool generateDynamicArguments, PromptToContinueBlockingType blockingType, TimeSpan timeout)
        {
            return new PromptToContinueConfiguration(OperationPrimitive.PromptToContinue, alias, id, nextOperationId, prompt, readDisplayDataFromDb, generateDynamicArguments, blockingType, timeout);
        }

        /// <summary>
        /// Takes the same prompt, blocking type and timeout as a prompt-to-continue, but no
        /// primitive is passed and there are no database or dynamic-argument flags.
        /// </summary>
        public IOperationConfiguration CreateRecoverWizardConfiguration(string alias, int id, int nextOperationId, string prompt, PromptToContinueBlockingType blockingType, TimeSpan timeout)
        {
            return new RecoverWizardConfiguration(alias, id, nextOperationId, prompt, blockingType, timeout);
        }

        /// <summary>
        /// Stores both numRepeats and the useParameter/parameter pair without choosing between
        /// them. repeatOperationId is a second target in addition to nextOperationId.
        /// </summary>
        public IOperationConfiguration CreateRepeatConfiguration(string alias, int id, int nextOperationId, int repeatOperationId, int numRepeats, bool useParameter, ParameterIDs parameter, bool isUpdateProgress)
        {
            return new RepeatConfiguration(alias, id, nextOperationId, repeatOperationId, numRepeats, useParameter, parameter, isUpdateProgress);
        }

        /// <summary>
        /// Accepts only the Wait primitive, which is then passed on as the primitive itself. The
        /// action is always WaitAction.None, so this method cannot produce a wait with any other
        /// action.
        /// </summary>
        public IOperationConfiguration CreateWaitConfiguration(OperationPrimitive primitive, string alias, int id, int nextOperationId, string prompt, TimeSpan timeout, bool useParameter, ParameterIDs parameter)
        {
            switch (primitive)
            {
                // Here primitive equals Wait, so forwarding it is the same as passing Wait
                // explicitly.
                case OperationPrimitive.Wait:
                    return new WaitConfiguration(primitive, alias, id, nextOperationId, prompt, WaitAction.None, timeout, useParameter, parameter);

                // Any other primitive, for example Repeat, throws an ArgumentOutOfRangeException
                // with no message.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Takes no next id. Each label is paired with an int, and the list is passed through
        /// unchanged; it is not checked for null, emptiness or duplicates.
        /// </summary>
        public IOperationConfiguration CreateSelectionConfiguration(string alias, int id, IList<KeyValuePair<string, int>> labels, TimeSpan timeout)
        {
            return new SelectionConfiguration(alias, id, labels, timeout);
        }

        /// <summary>
        /// propertyMap is a list of three-string tuples stored as given. The strings are not
        /// interpreted or validated here.
        /// </summary>
        public IOperationConfiguration CreateEnterValueConfiguration(string alias, int id, int nextOperationId, IList<Tuple<string, string, string>> propertyMap, TimeSpan timeout)
        {
            return new EnterValueConfiguration(alias, id, nextOperationId, propertyMap, timeout);
        }

        /// <summary>
        /// Both sequenceName and hostSequenceName are plain strings. This factory does not check
        /// that they name existing sequences.
        /// </summary>
        public IOperationConfiguration CreateEmbeddedSequenceConfiguration(string alias, int id, int nextOperationId, string sequenceName, string hostSequenceName)
        {
            return new EmbeddedSequenceConfiguration(alias, id, nextOperationId, sequenceName, hostSequenceName);
        }

        /// <summary>
        /// Takes neither a next index nor a timeout. Each tuple of one string and two ints is
        /// forwarded unchanged in the sequences list.
        /// </summary>
        public IOperationConfiguration CreateEmbeddedSequenceBranchConfiguration(string alias, int index, IList<Tuple<string, int, int>> sequences)
        {
            return new EmbeddedSequenceBranchConfiguration(alias, index, sequences);
        }

        /// <summary>
        /// Passes three lists: rules, math expressions and extended expressions. Any of them may be
        /// null or empty as far as this method is concerned, and their order is kept.
        /// </summary>
        public IOperationConfiguration CreateStatusActionConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IList<Tuple<string, ActionItem, object, Type, LogicItem>> rule, IList<Tuple<string, string, MathOperation, object, Type>> expressions, IList<Tuple<string, string, ExtendedOperation, string, Type>> extendedExpression, bool useErrorModuleId)
        {
            return new StatusActionConfiguration(alias, id, trueIndex, falseIndex, title, prompt, rule, expressions, extendedExpression, useErrorModuleId);
        }

        /// <summary>
        /// Rules here key on ParameterIDs rather than strings. bypassCache is forwarded as a
        /// separate flag.
        /// </summary>
        public IOperationConfiguration CreateParameterActionConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IList<Tuple<ParameterIDs, ActionItem, object, LogicItem>> rule, bool bypassCache)
        {
            return new ParameterActionConfiguration(alias, id, trueIndex, falseIndex, title, prompt, rule, bypassCache);
        }

        /// <summary>
        /// Each entry is a seven-item tuple with five bools at fixed positions, so a caller that
        /// misorders them still compiles. mode and isSetFwCounters apply to the whole list.
        /// </summary>
        public IOperationConfiguration CreateSetParameterConfiguration(string alias, int id, int nextOperationId, IList<Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>> parameterList, SetParameterMode mode, bool isSetFwCounters, bool bypassCache)
        {
            return new SetParameterConfiguration(alias, id, nextOperationId, parameterList, mode, isSetFwCounters, bypassCache);
        }

        /// <summary>
        /// Each tuple pairs two strings with a ParameterIDs. The list is forwarded as given without
        /// checks.
        /// </summary>
        public IOperationConfiguration CreateUpdateFromParameterConfiguration(string alias, int id, int nextOperationId, IList<Tuple<string, string, ParameterIDs>> parameterList)
        {
            return new UpdateFromParameterConfiguration(alias, id, nextOperationId, parameterList);
        }

        /// <summary>
        /// Each tuple holds a parameter, a math operation, an operand and two flags, stored in the
        /// list's original order.
        /// </summary>
        public IOperationConfiguration CreateSaveStatusToParameterConfiguration(string alias, int id, int nextOperationId, IList<Tuple<ParameterIDs, MathOperation, object, bool, bool>> parameterList)
        {
            return new SaveStatusToParameterConfiguration(alias, id, nextOperationId, parameterList);
        }
        /// <summary>
        /// The argument order differs from most builders here: prompt and selectSingle come first,
        /// and timeout sits before id. This order is kept unchanged in the constructor call.
        /// </summary>
        public IOperationConfiguration CreateSelectChannelsConfiguration(string prompt, bool selectSingle, string alias, TimeSpan timeout, int id, int nextOperationId)
        {
            return new SelectChannelsConfiguration(prompt, selectSingle, alias, timeout, id, nextOperationId);
        }
        /// <summary>
        /// Same parameter order as CreateSelectChannelsConfiguration. Only the produced class
        /// differs.
        /// </summary>
        public IOperationConfiguration CreateSelectPrintheadsConfiguration(string prompt, bool selectSingle, string alias, TimeSpan timeout, int id, int nextOperationId)
        {
            return new SelectPrintheadsConfiguration(prompt, selectSingle, alias, timeout, id, nextOperationId);
        }

        #endregion

        #region Misc Primitives

        /// <summary>
        /// The three flags come before alias and the indices. Read and write may both be true or
        /// both false; nothing here forbids either.
        /// </summary>
        public IOperationConfiguration CreateReadWritePrintheadDataConfiguration(bool readPrinthead, bool writePrinthead, bool savePrintheadSerialNumbersToDB, string alias, int index, int nextOperationIndex)
        {
            return new ReadWritePrintheadDataConfiguration(readPrinthead, writePrinthead, savePrintheadSerialNumbersToDB, alias, index, nextOperationIndex);
        }

        /// <summary>
        /// The print job is identified by a ParameterIDs value, and sequenceName is a string that
        /// is not resolved here.
        /// </summary>
        public IOperationConfiguration CreateRunPrintJobConfiguration(string alias, int index, int nextOperationIndex, ParameterIDs printJob, string sequenceName)
        {
            return new RunPrintJobConfiguration(alias, index, nextOperationIndex, printJob, sequenceName);
        }

        /// <summary>
        /// A branching step with true and false targets. iterations, timeout, wastePumpTimeout,
        /// errorCode and bypassFatalError are all forwarded unchanged.
        /// </summary>
        public IOperationConfiguration CreateExitLoopConfiguration(string alias, int id, int trueOperationId, int falseOperationId, TimeSpan timeout, int iterations, bool wastePumpTimeout, uint errorCode, bool bypassFatalError)
        {
            return new ExitLoopConfiguration(alias, id, trueOperationId, falseOperationId, timeout, iterations, wastePumpTimeout, errorCode, bypassFatalError);
        }

        /// <summary>
        /// Takes only the common step fields; there is nothing else to configure.
        /// </summary>
        public IOperationConfiguration CreateMaskAlertConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new MaskAlertConfiguration(alias, index, nextOperationIndex);
        }

        /// <summary>
        /// Shares buildDuration and dwellDuration with the purge builder, but takes a cycle count
        /// and a delay instead of a purge sequence configuration.
        /// </summary>
        public IOperationConfiguration CreateEmptyHeadConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int purgeCycles, TimeSpan buildDuration, TimeSpan dwellDuration, TimeSpan delay)
        {
            return new EmptyHeadConfiguration(alias, index, nextOperationIndex, timeout, purgeCycles, buildDuration, dwellDuration, delay);
        }

        /// <summary>
        /// Same parameters as CreateRecoverWizardConfiguration, in the same order. Only the
        /// produced class differs.
        /// </summary>
        public IOperationConfiguration CreateRecoverPrintJobConfiguration(string alias, int id, int nextOperationId, string prompt, PromptToContinueBlockingType blockingType, 
            TimeSpan timeout)
        {
            return new RecoverPrintJobConfiguration(alias, id, nextOperationId, prompt, blockingType, timeout);
        }

        /// <summary>
        /// One of a family of "cancel on" builders that each take a single int threshold. A zero or
        /// negative threshold is not rejected here.
        /// </summary>
        public IOperationConfiguration CreateCancelOnTravelIdMismatchConfiguration(string alias, int index, int nextOperationIndex, int maxTravelIdMismatches)
        {
            return new CancelOnTravelIdMismatchConfiguration(alias, index, nextOperationIndex, maxTravelIdMismatches);
        }

        /// <summary>
        /// The method name drops the word "Operation", but the class it builds is
        /// ParameterDominationOperationConfiguration, the same class GetLogicalConfiguration
        /// returns for that primitive.
        /// </summary>
        public IOperationConfiguration CreateParameterDominationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new ParameterDominationOperationConfiguration(alias, index, nextOperationIndex, timeout);
        }

        /// <summary>
        /// Carries only the useErrorModuleId flag beyond the common step fields.
        /// </summary>
        public IOperationConfiguration CreateDisableActiveBayConfiguration(string alias, int index, int nextOperationIndex, bool useErrorModuleId)
        {
            return new DisableActiveBayConfiguration(alias, index, nextOperationIndex, useErrorModuleId);
        }

        /// <summary>
        /// Takes only the common step fields.
        /// </summary>
        public IOperationConfiguration CreateCleansersMrwSuccessfulConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new CleansersMrwSuccessfulConfiguration(alias, index, nextOperationIndex);
        }

        /// <summary>
        /// Of the three message flags only isSendMrwHowSuccessful defaults to true. A caller
        /// passing just the first three arguments therefore configures that message alone. As with
        /// any C# default, the values are fixed at each call site when it is compiled.
        /// </summary>
        public IOperationConfiguration CreateSendMrwMessageConfiguration(string alias, int index, int nextOperationIndex,
            bool isSendCleansersMrwSuccessful = false, bool isSendMrwHowSuccessful = true, bool isSendMrwPurgeStarted = false)
        {
            return new SendMrwMessageConfiguration(alias, index, nextOperationIndex, isSendCleansersMrwSuccessful, isSendMrwHowSuccessful, isSendMrwPurgeStarted);
        }

        /// <summary>
        /// Same single-threshold shape as the other cancel-on builders; here the threshold is a
        /// maximum number of roller knocks.
        /// </summary>
        public IOperationConfiguration CreateCancelOnRollerKnockConfiguration(string alias, int index, int nextOperationIndex, int maxRollerKnocks)
        {
            return new CancelOnRollerKnockConfiguration(alias, index, nextOperationIndex, maxRollerKnocks);
        }

        /// <summary>
        /// A branching step with true and false targets. The primitives list pairs
        /// OperationPrimitive values with strings and is stored without checks.
        /// </summary>
        public IOperationConfiguration CreatePrimitiveDurationConfiguration(string alias, int id, int trueOperationId, int falseOperationId, TimeSpan maximumDuration, IList<Tuple<OperationPrimitive, string>> primitives)
        {
            return new PrimitiveDurationConfiguration(alias, id, trueOperationId, falseOperationId, maximumDuration, primitives);
        }

        /// <summary>
        /// The Axis parameter is written with its namespace, which keeps it bound to
        /// Common.Services.Axis even if another imported namespace also declares an Axis.
        /// </summary>
        public IOperationConfiguration CreateReadWritePositionCompensationConfiguration(string alias, int index, int nextOperationIndex, bool isRead, bool sendToPrinter, Common.Services.Axis axis, TimeSpan timeout, bool backupOnStartUp)
        {
            return new ReadWritePositionCompensationConfiguration(alias, index, nextOperationIndex, isRead, sendToPrinter, axis, timeout, backupOnStartUp);
        }

        /// <summary>
        /// Reuses the rule tuple shape of the status-action builder and adds a string source and a
        /// Type to read. None of them is checked here.
        /// </summary>
        public IOperationConfiguration CreateGenericTrueFalseConfiguration(string alias, int index, int trueIndex, int falseIndex, string title, string prompt, IList<Tuple<string, ActionItem, object, Type, LogicItem>> rule, string sourceSequencePrimitive, Type readType)
        {
            return new GenericTrueFalseConfiguration(alias, index, trueIndex, falseIndex, title, prompt, rule, sourceSequencePrimitive, readType);
        }

        /// <summary>
        /// Single-threshold cancel builder counting filling timeouts.
        /// </summary>
        public IOperationConfiguration CreateCancelOnFillingTimeoutConfiguration(string alias, int index, int nextOperationIndex, int maxFillingTimeouts)
        {
            return new CancelOnFillingTimeoutConfiguration(alias, index, nextOperationIndex, maxFillingTimeouts);
        }

        /// <summary>
        /// Single-threshold cancel builder counting theta stalls.
        /// </summary>
        public IOperationConfiguration CreateCancelOnThetaStallConfiguration(string alias, int index, int nextOperationIndex, int maxThetaStalls)
        {
            return new CancelOnThetaStallConfiguration(alias, index, nextOperationIndex, maxThetaStalls);
        }

        /// <summary>
        /// A branching check with true and false targets, title and prompt, and no further
        /// settings.
        /// </summary>
        public IOperationConfiguration CreateIsWetWasteEnabledConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt)
        {
            return new IsWetWasteEnabledConfiguration(alias, id, trueIndex, falseIndex, title, prompt);
        }

        /// <summary>
        /// Same branching shape as CreateIsWetWasteEnabledConfiguration, plus a wizard stage value.
        /// </summary>
        public IOperationConfiguration CreateIsLoadCellCalibrationEnabledToContinueConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IsLoadCellCalibEnabledToContinueStage wizardStage)
        {
            return new IsLoadCellCalibrationEnabledToContinueConfiguration(alias, id, trueIndex, falseIndex, title, prompt, wizardStage);
        }

        /// <summary>
        /// Branching with a wizard stage. The stage parameter's type is spelled
        /// IsGeoCaliFileExistStage, unlike the class name.
        /// </summary>
        public IOperationConfiguration CreateIsGeoCalibFileExistConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IsGeoCaliFileExistStage wizardStage)
        {
            return new IsGeoCalibFileExistConfiguration(alias, id, trueIndex, falseIndex, title, prompt, wizardStage);
        }

        /// <summary>
        /// Carries two separate timeouts, timeout and pumpTimeout, both forwarded unchanged. The id
        /// parameters are named id and nextId here.
        /// </summary>
        public IOperationConfiguration CreateWetWastePumpConfiguration(string alias, int id, int nextId, WetWastePumpState state, WetWastePumpSpeed speed, bool enableDutyCycle, TimeSpan timeout, WetWastePumpId pumpId, TimeSpan pumpTimeout)
        {
            return new WetWastePumpConfiguration(alias, id, nextId, state, speed, enableDutyCycle, timeout, pumpId, pumpTimeout);
        }

        /// <summary>
        /// Speed and delay are plain ints forwarded by position after the timeout. Neither is
        /// range-checked.
        /// </summary>
        public IOperationConfiguration CreateMoveThetaAbsConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speedUrps, int delayMs)
        {
            return new MoveThetaAbsConfiguration(alias, index, nextOperationIndex, timeout, speedUrps, delayMs);
        }

        /// <summary>
        /// Stores a BlockStatusMode with a timeout.
        /// </summary>
        public IOperationConfiguration CreateBlockStatusConfiguration(string alias, int index, int nextOperationIndex, BlockStatusMode mode, TimeSpan timeout)
        {
            return new BlockStatusConfiguration(alias, index, nextOperationIndex, mode, timeout);
        }

        /// <summary>
        /// lastOperation is forwarded as given, so the step can set the flag either way.
        /// </summary>
        public IOperationConfiguration CreateSetIsLastOperationConfiguration(string alias, int index, int nextOperationIndex, bool lastOperation)
        {
            return new SetIsLastOperationConfiguration(alias, index, nextOperationIndex, lastOperation);
        }

        /// <summary>
        /// Single-threshold cancel builder counting theta encoder errors.
        /// </summary>
        public IOperationConfiguration CreateCancelOnThetaEncoderErrorConfiguration(string alias, int index, int nextOperationIndex, int maxThetaEncoderErrors)
        {
            return new CancelOnThetaEncoderErrorConfiguration(alias, index, nextOperationIndex, maxThetaEncoderErrors);
        }

        /// <summary>
        /// The mode arrives as a free-form string named ErrMode and is not checked against any
        /// fixed set here.
        /// </summary>
        public IOperationConfiguration CreateCancelAllJobsConfiguration(string alias, int index, int nextOperationIndex, string ErrMode)
        {
            return new CancelAllJobsConfiguration(alias, index, nextOperationIndex, ErrMode);
        }

        /// <summary>
        /// wizardName is a plain string that is forwarded without lookup.
        /// </summary>
        public IOperationConfiguration CreateResetCountersConfiguration(string alias, int index, int nextOperationIndex, string wizardName)
        {
            return new ResetCountersConfiguration(alias, index, nextOperationIndex, wizardName);
        }

        /// <summary>
        /// Takes only a CacheTableOperationMode beyond the common step fields.
        /// </summary>
        public IOperationConfiguration CreateCacheTableOperationConfiguration(string alias, int index, int nextOperationIndex, CacheTableOperationMode mode)
        {
            return new CacheTableOperationConfiguration(alias, index, nextOperationIndex, mode);
        }

        /// <summary>
        /// The stage and the int value are forwarded together. The value is not range-checked for
        /// any stage.
        /// </summary>
        public IOperationConfiguration CreateWiperCalibrationConfiguration(string alias, int index, int nextOperationIndex, WiperCalibrationStage stage, int value)
        {
            return new WiperCalibrationConfiguration(alias, index, nextOperationIndex, stage, value);
        }

        /// <summary>
        /// Takes only a ServiceStationLedMode beyond the common step fields.
        /// </summary>
        public IOperationConfiguration CreateServiceStationLedConfiguration(string alias, int index, int nextOperationIndex, ServiceStationLedMode mode)
        {
            return new ServiceStationLedConfiguration(alias, index, nextOperationIndex, mode);
        }

        /// <summary>
        /// Takes only the common step fields.
        /// </summary>
        public IOperationConfiguration CreateResetMainboardConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new ResetMainboardConfiguration(alias, index, nextOperationIndex);
        }

        /// <summary>
        /// Takes only the enumerated default selection beyond the common step fields.
        /// </summary>
        public IOperationConfiguration CreateSelectCartridgesAndWasteContainerConfiguration(string alias, int index, int nextOperationIndex, SelectCartridgesAndWasteContainerDefaultSelection defaultSelectionType)
        {
            return new SelectCartridgesAndWasteContainerConfiguration(alias, index, nextOperationIndex, defaultSelectionType);
        }

        /// <summary>
        /// Stage-driven wizard builder, sharing its shape with the environment-settings and
        /// initial-setup builders.
        /// </summary>
        public IOperationConfiguration CreateLoadCellCalibrationConfiguration(string alias, int index, int nextOperationIndex, LoadCellCalibWizardStage wizardStage)
        {
            return new LoadCellCalibrationConfiguration(alias, index, nextOperationIndex, wizardStage);
        }

        /// <summary>
        /// Same shape as CreateLoadCellCalibrationConfiguration, with a different stage enum and
        /// class.
        /// </summary>
        public IOperationConfiguration CreateEnvironmentSettingsConfiguration(string alias, int index, int nextOperationIndex, EnvironmentSettingsWizardStage wizardStage)
        {
            return new EnvironmentSettingsConfiguration(alias, index, nextOperationIndex, wizardStage);
        }

        /// <summary>
        /// The on/off state, mode and action are three separate enums, and every combination passes
        /// through.
        /// </summary>
        public IOperationConfiguration CreateMoveMaterialPumpConfiguration(string alias, int index, int nextOperationIndex, MaterialPumpState onOff, MoveMaterialPumpMode mode, MoveMaterialPumpAction action)
        {
            return new MoveMaterialPumpConfiguration(alias, index, nextOperationIndex, onOff, mode, action);
        }

        /// <summary>
        /// Forwards the chosen file operation together with two entered strings. Neither string is
        /// checked for null or format here.
        /// </summary>
        public IOperationConfiguration CreateHaspFileConfiguration(string alias, int index, int nextOperationIndex,
            HaspFileOperation haspFileOperation, string enteredVersion, string enteredSerial)
        {
            return new HaspFileConfiguration(alias, index, nextOperationIndex, haspFileOperation, enteredVersion,
                enteredSerial);
        }

        /// <summary>
        /// Takes only the common step fields.
        /// </summary>
        public IOperationConfiguration CreateMaterialManagerHowSuccessConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new MaterialManagerHowSuccessConfiguration(alias, index, nextOperationIndex);
        }

        /// <summary>
        /// sequenceName is a string that is forwarded without resolving it to a sequence.
        /// </summary>
        public IOperationConfiguration CreateStartMrwPrintConfiguration(string alias, int index, int nextOperationIndex, string sequenceName)
        {
            return new StartMrwPrintConfiguration(alias, index, nextOperationIndex, sequenceName);
        }

        /// <summary>
        /// Takes only the common step fields.
        /// </summary>
        public IOperationConfiguration CreateMrwSelectMaterialsConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new MrwSelectMaterialsConfiguration(alias, index, nextOperationIndex);
        }

        /// <summary>
        /// isUpdateTypeBegin is the only setting, so one class covers both snapshot kinds.
        /// </summary>
        public IOperationConfiguration CreateSaveMrwStatusSnapShotConfiguration(string alias, int index, int nextOperationIndex,
            bool isUpdateTypeBegin)
        {
            return new SaveMrwStatusSnapShotConfiguration(alias, index, nextOperationIndex, isUpdateTypeBegin);
        }

        /// <summary>
        /// A branching check whose list holds a parameter, a math operation and an operand per
        /// entry. The list is stored without evaluation.
        /// </summary>
        public IOperationConfiguration CreateIsParameterValidConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IList<Tuple<ParameterIDs, MathOperation, object>> parameterList)
        {
            return new IsParameterValidConfiguration(alias, id, trueIndex, falseIndex, title, prompt, parameterList);
        }

        /// <summary>
        /// Stage-driven like the other wizard builders.
        /// </summary>
        public IOperationConfiguration CreateInitialPrinterSetupConfiguration(string alias, int index, int nextOperationIndex, InitialPrinterSetupWizardStage wizardStage)
        {
            return new InitialPrinterSetupConfiguration(alias, index, nextOperationIndex, wizardStage);
        }

        /// <summary>
        /// Takes only the common step fields.
        /// </summary>
        public IOperationConfiguration CreatePostPrintUvScanningConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new PostPrintUvScanningConfiguration(alias, index, nextOperationIndex);
        }

        /// <summary>
        /// Both the stage and its category are forwarded. The factory does not check that the stage
        /// belongs to the category.
        /// </summary>
        public IOperationConfiguration CreateWetHOWMainConfiguration(string alias, int index,
            int nextOperationIndex, WetHOWStage wetHowStage, WetHOWStageCategory wetHowStageCategory)
        {
            return new WetHOWMainConfiguration(alias, index, nextOperationIndex, wetHowStage, wetHowStageCategory);
        }

        /// <summary>
        /// Stores a TimerOperationType with a timeout.
        /// </summary>
        public IOperationConfiguration CreateTimerOperationConfiguration(string alias, int index, int nextOperationIndex, TimerOperationType type, TimeSpan timeout)
        {
            return new TimerOperationConfiguration(alias, index, nextOperationIndex, type, timeout);
        }

        /// <summary>
        /// Unlike CreateSetHeadboardVppConfiguration, this takes no head or voltage, only a
        /// timeout.
        /// </summary>
        public IOperationConfiguration CreateWetHOWSetHeadboardVppConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new WetHOWSetHeadboardVppConfiguration(alias, index, nextOperationIndex, timeout);
        }

        /// <summary>
        /// Compared with CreateFireAllConfiguration, this has no channel parity flags and no
        /// useErrorModuleId. Frequency, fire count, duration and timeout are forwarded in order.
        /// </summary>
        public IOperationConfiguration CreateWetHOWFireAllConfiguration(string alias, int index, int nextOperationIndex,
            int frequenceHz, int numOfFires, TimeSpan duration, TimeSpan timeout)
        {
            return new WetHOWFireAllConfiguration(alias, index, nextOperationIndex, frequenceHz, numOfFires, duration,
                timeout);
        }

        /// <summary>
        /// folderPath and exportToUsb are forwarded as given. The path is neither checked for
        /// existence nor normalised here.
        /// </summary>
        public IOperationConfiguration CreateExportC2VFileConfiguration(string alias, int index, int nextOperationIndex, string folderPath, bool exportToUsb)
        {
            return new ExportC2VFileConfiguration(alias, index, nextOperationIndex, folderPath, exportToUsb);
        }

        /// <summary>
        /// Mirror image of the export builder: a folder path plus a flag for loading from USB, both
        /// unchecked.
        /// </summary>
        public IOperationConfiguration CreateLoadV2CFileConfiguration(string alias, int index, int nextOperationIndex, string folderPath, bool loadFromUsb)
        {
            return new LoadV2CFileConfiguration(alias, index, nextOperationIndex, folderPath, loadFromUsb);
        }

        /// <summary>
        /// withHistory is the only option beyond the common step fields.
        /// </summary>
        public IOperationConfiguration CreateCleanGCJobQueueConfiguration(string alias, int index, int nextOperationIndex, bool withHistory)
        {
            return new CleanGCJobQueueConfiguration(alias, index, nextOperationIndex, withHistory);
        }

        /// <summary>
        /// Takes only the common step fields.
        /// </summary>
        public IOperationConfiguration CreateLaunchInstallerCommandConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new LaunchInstallerCommandConfiguration(alias, index, nextOperationIndex);
        }

        /// <summary>
        /// A single flag carries both the enable and the disable case.
        /// </summary>
        public IOperationConfiguration CreateBofaEnableConfiguration(string alias, int index, int nextOperationIndex, bool isBofaEnable)
        {
            return new BofaEnableConfiguration(alias, index, nextOperationIndex, isBofaEnable);
        }

        /// <summary>
        /// Same shape as the vacuum and pressure calibration builders. Only the class differs.
        /// </summary>
        public IOperationConfiguration CreateBlockFloodSensorCalibrationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
        {
            return new BlockFloodSensorCalibrationConfiguration(alias, index, nextOperationIndex, timeout);
        }

        /// <summary>
        /// The third parameter, nextOperationIndexbool, is an int that occupies the same position
        /// as nextOperationIndex in the other builders, and it is forwarded there.
        /// </summary>
        public IOperationConfiguration CreateSelectiveSetHeadboardVppConfiguration(string alias, int index, int nextOperationIndexbool, bool selectiveSetVpp, TimeSpan timeout)
        {
            return new SelectiveSetHeadboardVppConfiguration(alias, index, nextOperationIndexbool, selectiveSetVpp, timeout);
        }

        /// <summary>
        /// The mode and action enums are forwarded independently without any compatibility check.
        /// </summary>
        public IOperationConfiguration CreateSetActiveCartridgeConfiguration(string alias, int index, int nextOperationIndex, SetActiveCartridgeMode mode, SetActiveCartridgeAction action)
        {
            return new SetActiveCartridgeConfiguration(alias, index, nextOperationIndex, mode, action);
        }

        /// <summary>
        /// Stage-driven tray-height wizard builder.
        /// </summary>
        public IOperationConfiguration CreateTrayHeightAdjustmentConfiguration(string alias, int index, int nextOperationIndex, TrayHeightAdjustmentWizardStage stage)
        {
            return new TrayHeightAdjustmentConfiguration(alias, index, nextOperationIndex, stage);
        }

        /// <summary>
        /// A platter move used within the tray-height wizard. It takes only a timeout and a speed,
        /// with no position, unlike the generic move-axis builder.
        /// </summary>
        public IOperationConfiguration CreateMovePlatterAxisInTrayHeightAdjustmentConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speed)
        {
            return new MovePlatterAxisInTrayHeightAdjustmentConfiguration(alias, index, nextOperationIndex, timeout, speed);
        }

        /// <summary>
        /// Takes only the common step fields.
        /// </summary>
        public IOperationConfiguration CreateUpdateFwParametersFromDbConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new UpdateFwParametersFromDbConfiguration(alias, index, nextOperationIndex);
        }

        /// <summary>
        /// Three lists carry rules, expressions and extended expressions, each tuple also holding
        /// Units. bitLogic, failureReason and abortBitIfFail are forwarded without checks.
        /// </summary>
        public IOperationConfiguration CreateBitConfiguration(string alias, int index, int nextOperationIndex, 
            IList<Tuple<string, ActionItem, object, Type, Units, LogicItem>> rule, 
            IList<Tuple<string, string, MathOperation, object, Type, Units>> expressions, 
            IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> extendedExpressions,
            bool useStepIdIndex, BitLogicTypes bitLogic, string failureReason,
            bool abortBitIfFail)
        {
            // Named arguments bind by parameter name rather than position, so reordering the
            // constructor's parameters cannot silently swap the three same-shaped lists.
            return new BitConfiguration(
                alias: alias, 
                index: index, 
                nextOperationIndex: nextOperationIndex, 
                rule: rule, 
                expressions: expressions, 
                extendedExpressions: extendedExpressions, 
                useStepIdIndex: useStepIdIndex, 
                bitLogic: bitLogic, 
                failureReason: failureReason, 
                abortBitIfFail: abortBitIfFail);
        }

        /// <summary>
        /// The test id object is passed by interface and may be null as far as this method is
        /// concerned.
        /// </summary>
        public IOperationConfiguration CreateSetBitIdConfiguration(string alias, int index, int nextOperationIndex, Common.Services.Interfaces.IGlobalTestId globalTestId)
        {
            return new SetBitIdConfiguration(alias, index, nextOperationIndex, globalTestId);
        }

        /// <summary>
        /// Pairs the heater to read with the capture logic type. Both enums are forwarded
        /// unchanged.
        /// </summary>
        public IOperationConfiguration CreateCaptureCurrentHeaterTemperatureConfiguration(string alias, int index, int nextOperationIndex, Heaters currentHeater, CaptureHeaterTemperatureLogicTypes captureHeaterTemperatureLogic)
        { 
            return new CaptureCurrentHeaterTemperatureConfiguration(alias, index, nextOperationIndex, currentHeater, captureHeaterTemperatureLogic);
        }

        /// <summary>
        /// disableAllOtherHeaters is a separate flag, so enabling one heater does not by itself
        /// affect the others at this level.
        /// </summary>
        public IOperationConfiguration CreateEnableHeaterConfiguration(string alias, int index, int nextOperationIndex, Heaters heaterId, bool isEnabled, bool disableAllOtherHeaters)
        {
            return new EnableHeaterConfiguration(alias, index, nextOperationIndex, heaterId, isEnabled, disableAllOtherHeaters);
        }

        /// <summary>
        /// Carries only a HeaterState, with no setpoints, unlike CreateHeatersOnOffConfiguration.
        /// </summary>
        public IOperationConfiguration CreateSetHeaterStateConfiguration(string alias, int index, int nextOperationIndex, HeaterState state)
        {
            return new SetHeaterStateConfiguration(alias, index, nextOperationIndex, state);
        }

        /// <summary>
        /// Like CreateBitConfiguration but with a simpler rule tuple and without the logic, failure
        /// or abort settings.
        /// </summary>
        public IOperationConfiguration CreateBitSampleConfiguration(string alias, int index, int nextOperationIndex,
            IList<Tuple<string, Type, Units>> rule,
            IList<Tuple<string, string, MathOperation, object, Type, Units>> expressions,
            IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> extendedExpressions,
            bool useStepIdIndex)
        {
            // Named arguments again keep each list bound to its matching constructor parameter
            // whatever the positional order.
            return new BitSampleConfiguration(
                alias: alias,
                index: index,
                nextOperationIndex: nextOperationIndex,
                rule: rule,
                expressions: expressions,
                extendedExpressions: extendedExpressions,
                useStepIdIndex: useStepIdIndex);
        }

        /// <summary>
        /// Takes only the common step fields.
        /// </summary>
        public IOperationConfiguration CreateHeatersOnMaxTempConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new HeatersOnMaxTempConfiguration(alias, index, nextOperationIndex);
        }

        /// <summary>
        /// A single turnOn flag covers both switching on and switching off.
        /// </summary>
        public IOperationConfiguration CreatePreheaterFlushingOnOffConfiguration(string alias, int index, int nextOperationIndex, bool turnOn)
        {
            return new PreheaterFlushingOnOffConfiguration(alias, index, nextOperationIndex, turnOn);
        }

        /// <summary>
        /// The cycle count and the tolerated failures are both plain ints. Nothing checks that
        /// failures do not exceed cycles.
        /// </summary>
        public IOperationConfiguration CreateBitCheckHeadboardConnectionToMainboardConfiguration(string alias, int index, int nextOperationIndex, int numberOfRWCycles, int maxNumberOfAcceptableFailures)
        {
            return new BitCheckHeadboardConnectionToMainboardConfiguration(alias, index, nextOperationIndex, numberOfRWCycles, maxNumberOfAcceptableFailures);
        }

        /// <summary>
        /// fansToCheck selects the fans, and maxRetries and abortBitIfFail are forwarded unchanged.
        /// </summary>
        public IOperationConfiguration CreateBitCheckFanSpeedConfiguration(string alias, int index, int nextOperationIndex,
            FansSelectionType fansToCheck, int maxRetries, bool abortBitIfFail)
        {
            return new BitCheckFanSpeedConfiguration(alias, index, nextOperationIndex,
                fansToCheck, maxRetries, abortBitIfFail);
        }

        /// <summary>
        /// The by-id counterpart of CreateEnvironmentFansOnOffConfiguration: fanId takes the place
        /// of zone in the same argument position.
        /// </summary>
        public IOperationConfiguration CreateEnvironmentFansOnOffByIdConfiguration(string alias, int index, int nextOperationIndex, EnvironmentControlState state, int fanId, int dutyCycle)
        {
            return new EnvironmentFansOnOffByIdConfiguration(alias, index, nextOperationIndex, state, fanId, dutyCycle);
        }

        /// <summary>
        /// Like CreateSelectionConfiguration, it takes no next index, and it adds a default label
        /// pair. Nothing checks that the default is one of the labels.
        /// </summary>
        public IOperationConfiguration CreateLoopFromListConfiguration(string alias, int index, IList<KeyValuePair<string, int>> labels, KeyValuePair<string, int> defaultLabel, TimeSpan timeout)
        {
            return new LoopFromListConfiguration(alias, index, labels, defaultLabel, timeout);
        }

        /// <summary>
        /// preventResume is forwarded as given, so the same step type can set or clear the flag.
        /// </summary>
        public IOperationConfiguration CreatePreventResumeConfiguration(string alias, int index, int nextOperationIndex, bool preventResume)
        {
            return new PreventResumeConfiguration(alias, index, nextOperationIndex, preventResume);
        }

        /// <summary>
        /// Takes only the common step fields.
        /// </summary>
        public IOperationConfiguration CreateSaveDataToZipFileConfiguration(string alias, int index, int nextOperationIndex)
        {
            return new SaveDataToZipFileConfiguration(alias, index, nextOperationIndex);
        }
        #endregion

    }
}
