/*
 * The main printer facade. It extends IPrinterStatusMonitor for live status and adds job control,
 * maintenance moves, axis and pump commands, firmware and board updates, headboard and printhead
 * info, parameters, counters and error handling. Besides return values, it exposes events and
 * keeps lists of IPrinterClient and IPrinterStatusClient objects added through the Register
 * methods. Several monitor flags, such as LastBlockStatus, have no setter there and are written
 * through the matching Set methods here. Readiness is exposed as ManualResetEvent objects that
 * callers can wait on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Common.Hardware.Firmware;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Printer;
using Common.Services;
using Common.Services.Errors;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IPrinter : IInitializable, IPrinterStatusMonitor, INotifyPropertyChanged, IDisposable
    {
        bool IsConnected { get; }

        bool RunningBootloader { get; }

        bool AsyncCommandInProgress { get; }

        IMessageRouter MessageRouter { get; }

        IVersionResource Version { get; }

        HeaterState HeaterState { get; }

        IMainBoard MainBoard { get; }

        TimeSpan PrintTime { get; }

        TimeSpan OnTime { get; }

        long PrintedTravels { get; }

        long NumWipes { get; }

        IList<IRgbLedStrip> RgbLedStrips { get; }

        IMainUvStatus MainUvStatus { get; }

        ISSLedStatus SsLedStatus { get; }

        Restrictions Restrictions { get; }

        /// <summary>
        /// LastBlockStatus on IPrinterStatusMonitor is read-only, and this method is its writer in
        /// this interface. The next four Set methods do the same for IsWasteAmountForWizard,
        /// CleaningWizardOverdue, WiperCalibrationIsValid and MissingNozzlesMaxExceeded.
        /// </summary>
        void SetLastBlockStatus(int value);

        void SetIsWasteAmountForWizard(bool value);

        void SetCleaningWizardOverdue(bool value);

        void SetWiperCalibrationIsValid(bool value);

        void SetMissingNozzlesMaxExceeded(bool value);

        /// <summary>
        /// The timeout is a TimeSpan, so a two-minute limit is passed as TimeSpan.FromMinutes(2).
        /// ResetTimerOperation and CheckTimerOperationExpired are the companion calls, and
        /// TimerOperationExpired on the monitor is read-only.
        /// </summary>
        void SetTimerOperation(TimeSpan timeout);

        void ResetTimerOperation();

        void CheckTimerOperationExpired();

        IHeadboardInfoResource HeadboardInfo { get; }

        EnvironmentControlState EnvironmentControlState { get; }

        ushort[] ThetaEncoderErrorBuffer { get; }

        uint[] CountersPumpsBuffer { get; }

        /// <summary>
        /// Keyed by uint, this is the same dictionary type that IFirmwareErrorsResource and
        /// IPrinterClient.UpdateActiveErrorReady carry.
        /// </summary>
        IDictionary<uint, Error> ErrorTable { get; }

        uint ClientPreemptFatalErrorCode { get; }

        event EventHandler<ParameterEventArgs> ParametersReceived;

        /// <summary>
        /// A settable GetFillingRestrictionsDelegate, which takes no arguments and returns a bool
        /// array.
        /// </summary>
        GetFillingRestrictionsDelegate FillingRestrictionsDelegate { get; set; }

        IList<IHeadSerialNumberResource> HeadSerialNumber { get; set; }

        void SetBuzzerSound(bool isOn);

        event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        event EventHandler<PropertyChangedWithValueEventArgs> PreHeaterPropertyChanged;

        /// <summary>
        /// The event argument types separate plain value changes from per-channel ones: printheads
        /// and block heaters use the WithChannel variant.
        /// </summary>
        event EventHandler<PropertyChangedWithValueWithChannelEventArgs> PrintheadPropertyChanged;

        event EventHandler<PropertyChangedWithValueWithChannelEventArgs> BlockHeaterPropertyChanged;

        event EventHandler<PropertyChangedWithValueEventArgs> PressVacPropertyChanged;

        event EventHandler<PropertyChangedWithValueEventArgs> SafetyPropertyChanged;

        void Reset();

        void SystemInit();

        void UpdateVersion();

        void UpdateUsage();

        /// <summary>
        /// Only JobPrepare takes job data; JobStart, JobEnd, JobCancel and JobExtendTravelTimeout
        /// take none.
        /// </summary>
        void JobPrepare(PrintJobData printJobData);

        void JobCancel();

        void JobStart();

        void JobEnd();

        void JobExtendTravelTimeout();

        void EnterMaintenanceState();

        void LeaveMaintenanceState();

        void EnterInJobMaintenanceState();

        void EnterErrorState();

        void SetCurrentSwathsPerSlice(int numSwaths);

        void ResetLastPrintedTravel();

        /// <summary>
        /// Returns a bool, the same kind of flag that ITravelAppendResource.IsSuccessful carries.
        /// </summary>
        bool AppendTravels(TravelList travels);

        void EnterFirmwareUpdateState();

        void UpdateIsStartedFwUpdate();

        void DisableMainboardUsb();

        void ReenablePolling();

        /// <summary>
        /// The firmware, mainboard FPGA and bootloader images are each passed as raw byte arrays.
        /// The secondary board instead takes a string through WriteSecondaryBoardPacket, alongside
        /// StartUpgradeSecondaryBoard and EndUpgradeSecondaryBoard.
        /// </summary>
        void UpdateFirmware(byte[] firmwareBytes);

        void UpdateMainboardFpgaImage(byte[] fpgaImageBytes);

        void UpdateBootloader(byte[] bootloaderBytes);

        void StartUpgradeSecondaryBoard();

        void EndUpgradeSecondaryBoard();

        void WriteSecondaryBoardPacket(string fpgaImage);

        void ExecuteTclScript(string command);

        void AbortTclScript();

        void ExecuteJsonCommand(string command);

        /// <summary>
        /// The methods ending in Async return an int rather than a result.
        /// IPrinterClient.UpdateAsyncMessageComplete delivers a JObject response together with an
        /// int asyncId.
        /// </summary>
        int InitMaintAsync();

        int MaintMoveToSSAsync();

        int MaintWipeAsync(int speed);

        int MaintWipeInAsync(int speed);

        int PurgeAsync(TimeSpan buildDuration, TimeSpan dwellDuration);

        int InitAxisAsync(Axis axis);

        int MoveAxisAsync(Axis axis, float position, int speed);

        int SpinAxisAsync(Axis axis, float rps);

        int StopSpinAxisAsync(Axis axis);

        int AbortSpinAxisAsync(Axis axis);

        int WaitAxisAsync(Axis axis);

        int MaintMoveToWipeInAsync();

        int MoveThetaAbsAsync(int speedUrps, int delayMs);

        void ServiceStationLed(bool enable);

        void GetAxisStatus(Axis axis);

        int FireAll(bool[] channels, int frequenceHz, int numFires, int durationMs);

        void ConfigurePressVac(bool enable);

        void RetractMaterial(int channel, int numSteps);

        void SetBlockAutofill(bool[] channels);

        void EnablePumpChannel(int channel, int bay);

        /// <summary>
        /// Both setpoints are in milli-degrees Celsius, so 65 °C is passed as 65000.
        /// </summary>
        void SetHeaterSetpoints(int blockMilliDegC, int preheatMilliDegC);

        void SetWasteCuringDuty(int sideDuty, int topDuty);

        void AlongWasteCure(int ledDuty, int durationMs);

        void FreezeWaste(int ledDuty, int durationMs);

        /// <summary>
        /// Pressures and times carry their units in the parameter names, milli-PSI and
        /// milliseconds. AirBlastFinalize is a separate call with no arguments.
        /// </summary>
        int AirBlast(int pressureMilliPsi, int buildSpeed, int buildTimeoutMs, int purgeTimeMs, int purgeSpeed,
            int recoverSpeed, uint atmosValveMs, uint recoverMilliPsi, uint finalSwitchMs);

        int AirBlastFinalize();

        void WriteHeadboardReg(uint address, uint value);

        /// <summary>
        /// PowerDown and PowerCycle share the uint timeout and movePrintheadToSs arguments, and
        /// PowerCycle also takes isPowerCycleRestricted.
        /// </summary>
        int PowerDown(uint timeout, bool movePrintheadToSs);

        int PowerCycle(bool isPowerCycleRestricted, uint timeout, bool movePrintheadToSs);

        void ReadHeadboardReg(int address);

        void ClearHdbSpiInterrupts();

        int SetHeadboardVpp(int head, int milliVolts);

        void SetHeadboardWaveform(int head, int numPulses, int fall1TenNs, int dwell1TenNs, int delay1TenNs,
            int width2TenNs, int mn2TenNs, int hin2TenNs, int statesDelayTenNs);

        int LockUnlockDoor(bool lockDoor);

        void SetMainUvIntensity(int intensity);

        void SetHeaterState(int state);

        void SetLevelSenseState(MdsLevelSenseState state);

        void DisableAxis(Axis axis);

        int CalibrateVacuum();

        int CalibratePressure();

        int CalibrateBlockFloodDetector();

        void SetEnvironmentControlState(EnvironmentControlState state);

        void SetEnvironmentZoneFanDutyCycle(int zone, int dutyCycle);

        void SetFanDutyCycle(int fan, int dutyCycle);

        void LevelSenseMovePump(int pump, int steps);

        void MovePump(int pumpId, int speed);

        /// <summary>
        /// MaterialPumpExists and MaterialPumpCount can be queried for a pump before calling
        /// MovePump or EnablePumpChannel.
        /// </summary>
        bool MaterialPumpExists(int pumpId);

        int MaterialPumpCount();

        void PressvacPumpSpin(float rps);

        void PressvacSetValve(int valve, bool on);

        int CalibrateCartridgeLevelSensors();

        int CalibrateCartridgeNeedles();

        void SetEnvironmentLedStrips(int stripMask, int red, int green, int blue);

        void PrintheadInfoRead(int head);

        void HeadboardInfoRead();

        void PrintheadInfoSetInstalledDate(int head);

        void PrintheadInfoSetRemovedDate(int head);

        void PrintheadInfoUpdateMaterialLog(int channel, int materialId);

        void PrintheadInfoUpdateSingleDropVppLog(int channel, float vppVolts);

        void PrintheadInfoUpdateDoubleDropVppLog(int channel, float vppVolts);

        void GetActiveErrors();

        void RaiseActiveErrors();

        void RaiseMismatchWarning();

        void ResetError(uint error);

        int ClearActiveErrors();

        IPrintheadInfoResource GetPrintheadInfo(int slot);

        /// <summary>
        /// SetParameters and SetCounters return a bool, while the Get methods return nothing. In
        /// this document, parameter values travel back through the ParametersReceived event and
        /// IPrinterClient.UpdateParameterReceive.
        /// </summary>
        bool SetParameters(IList<KeyValuePair<ParameterIDs, object>> parameters);

        void GetParameters(IList<ParameterIDs> parameters);

        void GetParameter(ParameterIDs parameter);

        void SaveParameters();

        bool SetCounters(IList<KeyValuePair<CounterIDs, object>> counters);

        void GetCounters(IList<CounterIDs> counters);

        void GetCounter(CounterIDs counter);

        void SetCartridgeActive(int channel, int cartridge);

        void GetAllParameters();

        int SetPositionCompensationTables(Axis axis, string jsonAxisData);

        int GetPositionCompensationTables(Axis axis);

        int WetWastePump(int wetWastePumpMode, int wetWastePumpId, TimeSpan pumpTimeout, bool enableDutyCycle);

        /// <summary>
        /// Each ManualResetEvent getter returns an event that stays signalled once set until it is
        /// reset, so a Wait that starts after the signal returns at once.
        /// </summary>
        ManualResetEvent IsHeadsReadyEvent();

        void EnteringScheduledIJM();

        void SendTravelDoneSyncMessage();

        void PrintheadSerialNumberRead(int head);

        int PostPrintUvScanning(float boundingRMin, float boundingRMax, float uvIntensity, float uvLedLength,
            int uvScanningNumRevs, float uvScanningPlatterDecrement);

        ManualResetEvent IsHeadsSerialNumberReadyEvent();

        /// <summary>
        /// Registration pairs with RemoveFromPrinterClients, and IPrinterStatusClient objects have
        /// their own Register and Remove pair.
        /// </summary>
        void RegisterToPrinterClients(IPrinterClient client);

        void RegisterToPrinterStatusClients(IPrinterStatusClient client);

        void RemoveFromPrinterClients(IPrinterClient client);

        void RemoveFromPrinterStatusClients(IPrinterStatusClient client);

        float ScaleWeight { get; }

        bool ScaleSimulatedHardware { get; }

        /// <summary>
        /// Converts a uint firmware pump index to a WetWasteAndMaterialPumpId, and
        /// GetWastePumpIndexFromPumpId maps the other way.
        /// </summary>
        WetWasteAndMaterialPumpId GetPumpIdFromPumpIndex(uint pumpIndex);

        uint GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId pumpId);

        /// <summary>
        /// errorId defaults to -1 when the caller omits it, and the result is one bool per channel.
        /// </summary>
        bool[] GetChannelsArray(bool oddChannels, bool evenChannels, int errorId = -1);

        ICartridgeLevel[] MaterialsCabinet { get; }

        ManualResetEvent IsVersionResponseArrived();

        IMachineConfiguration MachineConfiguration { get; set; }

        MachineType MachineType { get; }

        void MotionPlanEnd(int lastTravelId, float zAxisMoveMicrons);

        void BofaEnable(bool enable);

        TimeSpan InitDbPrintTime { get; set; }

        /// <summary>
        /// Keyed by a pair of uints, each value names its parts, so an entry reads as map[(a,
        /// b)].fwPumpIndex and map[(a, b)].speedFactor.
        /// </summary>
        IDictionary<(uint, uint), (uint fwPumpIndex, float speedFactor)> FwMaterialPumpMap { get; }

        bool AnyPumpIsConnectedToSeveralCartridges { get; }

        void AbortMoveAxis(Axis axis);

        void EmergencyStop();

        bool IsResearchPackageLicensed { get; set; }

        int HeaterEnable(int heaterId, bool isEnable);

        /// <summary>
        /// Returns int pairs for the level sensors whose readings fall outside the given minimum
        /// and maximum.
        /// </summary>
        List<(int, int)> GetOutOfRangeLevelSensors(int minValue, int maxValue);

        void SendSimulatedError();

        int HeadboardBitSerDes(int numberOfRWCycles);
    }
}
