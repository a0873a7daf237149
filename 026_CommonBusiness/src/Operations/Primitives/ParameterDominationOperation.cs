/*
 * Builds per-channel headboard voltage and waveform commands from the dominated print parameters
 * and runs them through MultiAsyncPrimitive. DoStart resolves the print mode, using the standard
 * maintenance mode during a maintenance print, and gathers the expected material name for each
 * channel. It asks the parameter manager for dominated parameters over default values and
 * activates the resulting in-job maintenance sequence. It then computes a Vpp for each channel,
 * which voltages shared earlier as HowSharedData can override, and stores one delegate per channel
 * in DoStarts. The base class runs these delegates one at a time and waits on each voltage
 * command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations.DataSharing;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Parameters;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class ParameterDominationOperation
        : MultiAsyncPrimitive, IParameterDominationOperation, IDataSharingPrimitive
    {
        private readonly IParameterManager _parameterManager;
        private readonly IPrintManager _printManager;
        private readonly IMaterialManager _materialManager;
        private readonly IInJobMaintenanceInfo _inJobMaintenanceInfo;
        private readonly IOperationFactory _operationFactory;
        private readonly ISharedOperationData _sharedOperationData;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly int _numChannels;

        public ParameterDominationOperation(IParameterDominationOperationConfiguration configuration,
                                            IErrorHandler errorHandler,
                                            IParameterManager parameterManager,
                                            IPrintManager printManager,
                                            IMaterialManager materialManager,
                                            IInJobMaintenanceInfo inJobMaintenanceInfo,
                                            IOperationFactory operationFactory,
                                            ISharedOperationData sharedOperationData,
                                            IPrinter printer,
                                            IMachineConfiguration machineConfiguration)
            : base(OperationPrimitive.ParameterDominationOperation, configuration, printer, errorHandler,
                   parameterManager)
        {
            if (parameterManager == null)
                throw new ArgumentNullException(nameof(parameterManager));
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));
            if (materialManager == null)
                throw new ArgumentNullException(nameof(materialManager));
            if (operationFactory == null)
                throw new ArgumentNullException(nameof(operationFactory));

            _parameterManager = parameterManager;
            _inJobMaintenanceInfo = inJobMaintenanceInfo;
            _materialManager = materialManager;
            _printManager = printManager;
            _operationFactory = operationFactory;
            _sharedOperationData = sharedOperationData;
            _machineConfiguration = machineConfiguration;
            // Timeout is the per-command completion wait used by the base loop, applied to each
            // channel in turn.
            Timeout = configuration.Timeout;
            // Sets how many delegates DoStart builds; it is captured once at construction.
            _numChannels = _machineConfiguration.NumberOfChannels;
        }

        /// <summary>
        /// No headboard command is sent here. Apart from building DoStarts, the only side effect is
        /// activating the in-job maintenance sequence.
        /// </summary>
        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "Running operation " + DisplayName);
                await Task.Delay(0, cancellationToken);

                // During a maintenance print, the material manager's standard maintenance mode
                // replaces the current job print mode.
                var printModeStr = _printManager.Status == PrintManagerStatus.MaintenancePrint
                                       ? _materialManager.StandardMaintenancePrintModeName
                                       : _printManager.CurrentPrintMode;

                var modeNameStr = new string[_numChannels];
                for (var channelIndex = 0; channelIndex < _numChannels; channelIndex++)
                    modeNameStr[channelIndex] = _materialManager.GetExpectedMaterialName(channelIndex);

                var defaultInJobMaintSequence = _inJobMaintenanceInfo.DefaultInJobMaintenanceSequence;

                // Factors start at 1.0 as defaults that GetDominatedParameters can override. With
                // no default in-job sequence, the name falls back to "Unknown" and the interval to
                // zero.
                var defaultParameters = new DominatedParameters(_numChannels)
                {
                    RollerSpeed = 1.0f,

                    ModelCoolingFanDutyCycleFactor = 1.0f,

                    BuildChamberFanDutyCycleFactor = 1.0f,

                    UvIntensityFactor = 1.0f,
                    
                    InJobMaintenanceSequence = defaultInJobMaintSequence?.UniqueName ?? "Unknown",
                    MaintSequenceInterval = (defaultInJobMaintSequence?.Interval ?? TimeSpan.Zero),
                    PrintBlockMillidegC = _parameterManager.GetIntegerValue(ParameterIDs.PrintBlocksTemperature)
                };


                // Every printhead temperature defaults to the print block temperature read above.
                for (var i = 0; i < defaultParameters.PrintheadTempsMillidegC.Length; i++)
                {
                    defaultParameters.PrintheadTempsMillidegC[i] = defaultParameters.PrintBlockMillidegC;
                }

                var dominatedParameters = _parameterManager.GetDominatedParameters(printModeStr, modeNameStr, defaultParameters);

                Logger.Log(LogLevel.Debug, $"Dominated parameters: {dominatedParameters}");
                
                // The active in-job maintenance sequence is switched as soon as DoStart runs,
                // before any channel command is issued.
                _inJobMaintenanceInfo.SetActiveInJobMaintenanceSequence(dominatedParameters.InJobMaintenanceSequence,
                                                                        dominatedParameters.MaintSequenceInterval);

                var isDataShared = false;
                IList<float> vppsSharedData = new List<float>();

                // Shared voltages are used only when an earlier primitive left a HowSharedData
                // entry in the shared operation data.
                if (_sharedOperationData.TryFind(typeof(HowSharedData)).Data is HowSharedData sharedObject )
                {
                    isDataShared = true;
                    vppsSharedData = sharedObject.Vpps;
                    if (vppsSharedData.Any(a => a.Equals(null)))
                        isDataShared = false;
                    Logger.Log(LogLevel.Debug, $"ParameterDominationOperation - HOW: is data shared? {isDataShared}.");
                }

                var listFuncs = new List<Func<bool>>();
                var sharedDataInd = 0;
                for (var ch = 0; ch < _numChannels; ch++)
                {
                    // A copy of the loop counter, so each delegate captures its own channel rather
                    // than the final value of ch.
                    var channel = ch;
                    var modeMaterial = _parameterManager.GetModeMaterial(printModeStr,
                                                                          _materialManager.GetExpectedMaterialName(channel), false);
                    
                    // Example: a calibration value of 20.0 for the channel with VppScaleFactor 1.1
                    // gives 22.0 V; the waveform comes from the same mode-material entry.
                    var vpp = modeMaterial.WaveformData.CalibrationData.GetVpp(channel) * modeMaterial.VppScaleFactor;
                    var waveform = modeMaterial.WaveformData;

                    if (isDataShared)
                    {
                        if (vppsSharedData != null)
                        {
                            // Shared voltages are consumed in channel order, one entry per
                            // channel. A list shorter than the channel count makes the indexer
                            // throw, and the outer catch turns that into a false result.
                            vpp = vppsSharedData[sharedDataInd++];
                            Logger.Log( LogLevel.Debug, $"Setting channel {channel} voltage to {vpp} from HowSharedData." );
                        }
                        else
                        {
                            Logger.Log( LogLevel.Debug, $"Failed to get the voltage from HowSharedData." );
                        }
                    }

                    var func = (Func<bool>)(() =>
                    {
                        // A negative voltage or float.MaxValue skips both headboard calls for that
                        // channel, yet the delegate still returns true so the remaining channels
                        // proceed.
                        if (vpp < 0 || vpp.Equals(float.MaxValue))
                        {
                            Logger.Log(LogLevel.Debug, $"Vpp on channel {channel} of {vpp} " + "is invalid");
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, $"Setting channel {channel} to {vpp} volts");
                            // Only the voltage command's id goes into AsyncId, so the base wait
                            // covers that command; the waveform call through the print manager's
                            // printer is not tracked.
                            AsyncId = Printer.SetHeadboardVpp(channel, VoltsToMillivolts(vpp));
                            
                            Logger.Log(LogLevel.Debug, $"Setting channel {channel} waveform data");
                            _printManager.Printer.SetHeadboardWaveform(
                                channel,
                                waveform.NumPulses,
                                waveform.Fall1TenNs,
                                waveform.Dwell1TenNs,
                                waveform.Delay1TenNs,
                                waveform.Width2TenNs,
                                waveform.Min2TenNs,
                                waveform.Hin2TenNs,
                                waveform.StatesDelayTenNs);
                        }

                        return true;
                    });

                    listFuncs.Add(func);
                }
                
                // The delegates run later, in channel order, from MultiAsyncPrimitive.DoWork.
                DoStarts = listFuncs.ToArray();
            }
            catch (Exception ex)
            {
                // Any failure, including cancellation at the zero-length delay, is logged and
                // returns false without assigning DoStarts.
                Logger.Log(LogLevel.Error, "Exception thrown during SetHeadboardVpp");
                Logger.Log(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Example: 22.3456 V becomes 22345.6 and rounds to 22346 mV; exact halves follow
        /// Math.Round's default round-to-even rule.
        /// </summary>
        private int VoltsToMillivolts(float volts)
        {
            return (int)Math.Round(volts * 1000, 0);
        }

        public bool Write { get; set; }
        public string SourceSequencePrimitive { get; set; }
        public Type ReadType { get; set; }
        public Type WriteType { get; set; }
        public bool MustGetData { get; set; }
    }
}
