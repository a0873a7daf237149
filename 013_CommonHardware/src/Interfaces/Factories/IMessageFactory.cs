/*
 * Builds request messages. Most creators return an IJsonRequestMessage, which carries a resource,
 * an action, a JsonMethod, an Async flag and a JObject body; the four CreateJsonRequest overloads
 * take those parts directly, while the named creators take only their command's arguments. Many
 * take a bool async as their last parameter. The firmware, FPGA image, bootloader, TCL script and
 * JSON command byte creators return the plain IMessage type instead.
 */
using System;
using System.Collections.Generic;

using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Printer;
using Common.Services;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Networking;

namespace Common.Hardware.Interfaces.Factories
{
    public interface IMessageFactory
    {
        /// <summary>
        /// Overload with a body and no async flag; the three overloads below add the async flag,
        /// drop the body, or do both, so callers pick one by which of those two they have.
        /// </summary>
        IJsonRequestMessage CreateJsonRequest(
            string resource,
            string action,
            JsonMethod method,
            JObject request);

        IJsonRequestMessage CreateJsonRequest(
            string resource,
            string action,
            JsonMethod method,
            bool async,
            JObject request);

        IJsonRequestMessage CreateJsonRequest(
            string resource,
            string action,
            JsonMethod method);

        IJsonRequestMessage CreateJsonRequest(
            string resource,
            string action,
            JsonMethod method,
            bool async);

        /// <summary>
        /// The five creators from here take no arguments at all.
        /// </summary>
        IJsonRequestMessage CreateGetSystemStatusMessage();
        IJsonRequestMessage CreateGetCartridgesStatusMessage();
        IJsonRequestMessage CreateSystemInitMessage();
        IJsonRequestMessage CreateGetUtilsVersionMessage();
        IJsonRequestMessage CreateUtilsResetMessage();
        IJsonRequestMessage CreateUtilsSetBuzzer(bool isOn);
        IJsonRequestMessage CreateParameterGetAllMessage();
        IJsonRequestMessage CreateParameterGetMessage(JArray categories);
        /// <summary>
        /// Values are passed as name-to-object pairs, so their types are not checked by the
        /// signature.
        /// </summary>
        IJsonRequestMessage CreateParameterSetMessage(IDictionary<string, object> parameters);
        IJsonRequestMessage CreateEnablePumpChannelSetMessage(int channel, int bay);
        IJsonRequestMessage CreateParameterSaveMessage();
        IJsonRequestMessage CreateTclAbortMessage();
        /// <summary>
        /// The print prepare request is the only creator here built from a PrintJobData.
        /// </summary>
        IJsonRequestMessage CreatePrintPrepareMessage(PrintJobData printJobData);
        IJsonRequestMessage CreatePrintStartMessage();
        IJsonRequestMessage CreatePrintCancelMessage();
        IJsonRequestMessage CreatePrintEndMessage();
        IJsonRequestMessage CreateExtendTravelTimeoutMessage();
        /// <summary>
        /// Travels are passed as a whole TravelList rather than one by one.
        /// </summary>
        IJsonRequestMessage CreatePrintTravelsMessage(TravelList travels);
        IJsonRequestMessage CreatePrintMaintenanceMessage();
        IJsonRequestMessage CreatePrintInJobMaintenanceMessage();
        IJsonRequestMessage CreateSystemErrorMessage();
        IJsonRequestMessage CreatePrintCurrentNumSwathsMessage(int numSwaths);

        IJsonRequestMessage CreateMaintenanceInit(
            bool async);

        IJsonRequestMessage CreateMaintenanceMoveToSs(
            bool async);

        IJsonRequestMessage CreateMaintenanceWipe(
            int speed,
            bool async);

        IJsonRequestMessage CreateMaintenanceWipeIn(
            int speed,
            bool async);

        IJsonRequestMessage CreateMaintenancePurge(
            TimeSpan buildDuration,
            TimeSpan dwellDurationit,
            bool async);

        /// <summary>
        /// From here to the wait creator, every creator but the emergency stop takes an Axis, and
        /// the abort-move creator is the only other one with no async flag.
        /// </summary>
        IJsonRequestMessage CreateInitAxisMessage(
            Axis axis,
            bool async);

        /// <summary>
        /// Position is a float and speed an int; the signature gives no units for either.
        /// </summary>
        IJsonRequestMessage CreateMoveAxisMessage(
            Axis axis,
            float position,
            int speed,
            bool async);

        IJsonRequestMessage CreateAbortMoveAxisMessage(
            Axis axis);

        IJsonRequestMessage CreateEmergencyStopMessage();

        /// <summary>
        /// Spin speed is a float named rps, while the move creator's speed is an int.
        /// </summary>
        IJsonRequestMessage CreateSpinAxisMessage(
            Axis axis,
            float rps,
            bool async);

        IJsonRequestMessage CreateStopSpinAxisMessage(
            Axis axis,
            bool async);

        IJsonRequestMessage CreateAbortSpinAxisMessage(
            Axis axis,
            bool async);

        IJsonRequestMessage CreateWaitAxisMessage(
            Axis axis,
            bool async);

        IJsonRequestMessage CreateMaintenanceMoveToWipeIn(
            bool async);

        IJsonRequestMessage CreateMoveThetaAbsAsync(
            int speedUrps,
            int delayMs,
            bool async);

        IJsonRequestMessage CreateServiceStationLedMessage(bool enable);

        IJsonRequestMessage CreateGetAxisStatusMessage(
            Axis axis);

        /// <summary>
        /// Takes one bool per printhead in an array, alongside fire frequency in Hz, fire count and
        /// duration in milliseconds as the names state.
        /// </summary>
        IJsonRequestMessage CreateMaintenanceFireAll(
            bool[] printHeads,
            int frequenceHz,
            int numFires,
            int durationMs,
            bool async);

        IJsonRequestMessage CreateRetractMaterialMessage(
            int channel,
            int numSteps);

        /// <summary>
        /// Both setpoints are ints in thousandths of a degree Celsius as the names state, so 65.5
        /// degrees is passed as 65500.
        /// </summary>
        IJsonRequestMessage CreateSetHeaterSetpointsMessage(
            int blockMilliDegC,
            int preheatMilliDegC);

        IJsonRequestMessage CreateWasteLedDuty(
            int sideLedDuty,
            int topLedDuty);

        /// <summary>
        /// Takes the raw firmware bytes and returns a plain IMessage, as do the main board FPGA,
        /// bootloader, TCL script and JSON command creators below.
        /// </summary>
        IMessage CreateFirmwareUploadMessage(
            byte[] firmware);

        IJsonRequestMessage CreateEnterFirmwareUpdateStateMessage();

        IMessage CreateMainBoardFpgaUploadMessage(
            byte[] fpgaImageBytes);

        IMessage CreateBootloaderUploadMessage(
            byte[] bootloader);

        IJsonRequestMessage CreateGetAllErrorsMessage();

        IJsonRequestMessage CreateGetActiveErrorsMessage();

        IJsonRequestMessage CreateRaiseActiveErrorsMessage();

        /// <summary>
        /// The error is a uint, the same type as Error on a JSON response message.
        /// </summary>
        IJsonRequestMessage CreateResetErrorMessage(
            uint error);

        IJsonRequestMessage CreateClearActiveErrorsMessage();

        IMessage CreateExecuteTclScriptMessage(
            byte[] data);

        IMessage CreateExecuteJsonCommandMessage(
            byte[] data);

        /// <summary>
        /// Pressure in milli-psi and the build, purge and recover speeds and times are ints; valve
        /// time, recover pressure and final switch time are uints; async comes last.
        /// </summary>
        IJsonRequestMessage CreateAirBlast(
            int pressureMilliPsi,
            int buildSpeed,
            int buildTimeoutMs,
            int purgeTimeMs,
            int purgeSpeed,
            int recoverSpeed,
            uint atmosValveMs,
            uint recoverMilliPsi,
            uint finalSwitchMs,
            bool async);

        IJsonRequestMessage CreateAirBlastFinalize(bool async);

        /// <summary>
        /// Address and value are uints here, while the register read creator below takes an int
        /// address.
        /// </summary>
        IJsonRequestMessage CreateWriteHeadboardRegMessage(
            uint address,
            uint value);

        /// <summary>
        /// Power down and power cycle take the same three values: async, a uint timeout and the
        /// movePrintheadToSs flag.
        /// </summary>
        IJsonRequestMessage CreatePowerDownMessage(
            bool async,
            uint timeout,
            bool movePrintheadToSs);

        IJsonRequestMessage CreatePowerCycleMessage(
            bool async,
            uint timeout,
            bool movePrintheadToSs);

        IJsonRequestMessage CreateReadHeadboardRegMessage(
            int address);

        IJsonRequestMessage CreateClearHeadboardSpiInterruptsMessage();

        IJsonRequestMessage CreateSetHeadboardVppMessage(
            int head,
            int milliVolts,
            bool async);

        /// <summary>
        /// Timings use the TenNs unit from their names, tens of nanoseconds, so 150 means 1.5
        /// microseconds.
        /// </summary>
        IJsonRequestMessage CreateSetHeadboardWaveformMessage(
            int head,
            int numPulses,
            int fall1TenNs,
            int dwell1TenNs,
            int delay1TenNs,
            int width2TenNs,
            int mn2TenNs,
            int hin2TenNs,
            int statesDelayTenNs,
            bool async);

        IJsonRequestMessage CreateLockUnlockDoorMessage(
            bool lockDoor,
            bool async);

        IJsonRequestMessage CreatePrintHeadInfoReadMessage(
            int head,
            bool async);

        IJsonRequestMessage CreatePrintHeadSerialNumberMessage(
            int head,
            bool async);

        /// <summary>
        /// The install-date, replaced-date, current-material and Vpp calibration setters each take
        /// a head index, a uint timestamp and an async flag.
        /// </summary>
        IJsonRequestMessage CreatePrintHeadInfoSetInstallDateMessage(
            int head,
            uint timestamp,
            bool async);
        IJsonRequestMessage CreatePrintHeadInfoSetReplacedDateMessage(
            int head,
            uint timestamp,
            bool async);
        IJsonRequestMessage CreatePrintHeadInfoSetCurrentMaterialMessage(
            int head,
            int id,
            uint timestamp,
            bool async);
        IJsonRequestMessage CreatePrintHeadInfoUpdateVppCalMessage(
            int head,
            bool singlePulse,
            int millivolts,
            uint timestamp,
            bool async);
        IJsonRequestMessage CreateHeadboardInfoReadMessage(
            bool async);

        IJsonRequestMessage CreateSetMainUvIntensityMessage(
            int intensity,
            bool async);
        IJsonRequestMessage CreateSetHeaterStateMessage(
            int state,
            bool async);

        IJsonRequestMessage CreateSetLevelSenseStateMessage(
            int state,
            bool async);

        IJsonRequestMessage CreateDisableAxisMessage(
            Axis axis,
            bool async);

        IJsonRequestMessage CreateCalibrateVacuumMessage(
            bool async);

        IJsonRequestMessage CreateCalibratePressureMessage(
            bool async);

        IJsonRequestMessage CreateCalibrateBlockFloodMessage(
            bool async);

        /// <summary>
        /// Unlike the int state setters above, this one takes an EnvironmentControlState value.
        /// </summary>
        IJsonRequestMessage CreateSetEnvironmentControlStateMessage(
            EnvironmentControlState state,
            bool async);

        IJsonRequestMessage CreateSetEnvironmentZoneFanDutyCycleMessage(
            int zone,
            int dutyCycle,
            bool async);

        IJsonRequestMessage CreateSetFanDutyCycleMessage(
            int fan,
            int dutyCycle,
            bool async);

        IJsonRequestMessage CreateSetEnvironmentLedsMessage(
            int strip,
            int red,
            int green,
            int blue,
            bool async);

        /// <summary>
        /// Level sense pump moves by a step count, while the move pump creator below takes a speed.
        /// </summary>
        IJsonRequestMessage CreateLevelSenseMovePumpMessage(
            int pump,
            int steps,
            bool async);

        IJsonRequestMessage CreateMovePumpMessage(
            int pumpId,
            int speed,
            bool async);

        /// <summary>
        /// Takes only an enable flag, with no async flag, unlike the Pressvac enable below.
        /// </summary>
        IJsonRequestMessage CreateEnableBofaMessage(
            bool enable);

        IJsonRequestMessage CreateEnablePressvacMessage(
            bool enable,
            bool async);

        IJsonRequestMessage CreateSpinPressvacPumpMessage(
            float rps,
            bool async);

        IJsonRequestMessage CreateSetValveMessage(
            int valve,
            bool on,
            bool async);

        /// <summary>
        /// Cartridge register writes take device, address and value as ints; the read creator drops
        /// the value.
        /// </summary>
        IJsonRequestMessage CreateCartridgeWriteRegister(
            int device,
            int address,
            int value,
            bool async);

        IJsonRequestMessage CreateCartridgeReadRegister(
            int device,
            int address,
            bool async);
        IJsonRequestMessage CreateCartridgeSetActiveMessage(
            int channel,
            int cartridge,
            bool async);
        IJsonRequestMessage CreateCalibrateCartridgeLevelSensorsMessage(
            bool async);
        IJsonRequestMessage CreateCalibrateCartridgeNeedlesMessage(
            bool async);

        IJsonRequestMessage CreateHeadSetLocationMessage(
            int headIndex,
            int location,
            bool async);

        /// <summary>
        /// Reading takes only the Axis, while the setter below passes the table data as a JSON
        /// string.
        /// </summary>
        IJsonRequestMessage CreateGetAxisPositionCompensationTables(Axis axis);

        IJsonRequestMessage CreateGetTravelDoneSyncMessage();

        IJsonRequestMessage CreateSetAxisPositionCompensationTables(
            Axis axis,
            string jsonAxisData);

        IJsonRequestMessage CreateUtilsStopUsbMemoryLoggersMessage();

        /// <summary>
        /// Takes pump mode and id as ints, a TimeSpan timeout, the async flag and a separate duty
        /// cycle flag.
        /// </summary>
        IJsonRequestMessage CreateWetWastePumpAsyncMessage(
            int wetWastePumpMode,
            int wetWastePumpId,
            TimeSpan pumpTimeout,
            bool async,
            bool enableDutyCycle);

        IJsonRequestMessage CreateSchduledIJMMessage();

        /// <summary>
        /// Gm creators address a cartridge by uint id: read takes a length, writes take byte
        /// buffers, poll adds filter and value masks, verify takes write and verify buffers, cmd
        /// read adds a command byte. ILowLatencyPrinterCommand has methods with matching names.
        /// </summary>
        IJsonRequestMessage CreateGmReadBlockMessage(uint cartridgeId, uint length);

        IJsonRequestMessage CreateGmWriteBlockMessage(uint cartridgeId, byte[] buffer);

        IJsonRequestMessage CreateGmWriteBlockPollMessage(uint cartridgeId, byte[] buffer, byte filterMask, byte valueMask);

        IJsonRequestMessage CreateGmWriteBlockVerifyMessage(uint cartridgeId, byte[] writeBuffer, byte[] verifyBuffer);

        IJsonRequestMessage CreateGmCmdReadBlockMessage(uint cartridgeId, byte cmd, uint length);

        /// <summary>
        /// Takes a list of request messages and returns a single request;
        /// ILowLatencyPrinterCommand.RunBatch takes an IJsonRequestMessage container together with
        /// a command count.
        /// </summary>
        IJsonRequestMessage CreateBatchMessage(List<IJsonRequestMessage> batch);

        /// <summary>
        /// Secondary board upgrade has start, packet write and end creators, each naming the board
        /// by a JSON constant string; only the packet write has an async flag, and it takes its
        /// buffer as a string.
        /// </summary>
        IJsonRequestMessage CreateStartUpgradeSecondaryBoardMessage(
            string secondaryBoardJsonConstant);

        IJsonRequestMessage CreateEndUpgradeSecondaryBoardMessage(
            string secondaryBoardJsonConstant);

        IJsonRequestMessage CreateWriteSecondaryBoardPacketMessage(
            string buffer,
            string secondaryBoardJsonConstant,
            bool async);

        /// <summary>
        /// Bounding radius range, UV intensity, LED length and platter decrement are floats; the
        /// revolution count is the only int.
        /// </summary>
        IJsonRequestMessage CreatePostPrintUvScanning(
            float boundingRMin,
            float boundingRMax,
            float uvIntensity,
            float uvLedLength,
            int uvScanningNumRevs,
            float uvScanningPlatterDecrement,
            bool async);

        IJsonRequestMessage CreateGetUtilsPumpOrderMessage();

        IJsonRequestMessage CreateMotionPlanEndMessage(
            int lastTravelId,
            float zAxisMoveMicrons);

        IJsonRequestMessage CreateHeaterEnableMessage(int heaterId, bool isEnable, bool async);

        IJsonRequestMessage CreateHeadboardBitSerDesMessage(int numberOfRWCycles, bool async);
    }
}
