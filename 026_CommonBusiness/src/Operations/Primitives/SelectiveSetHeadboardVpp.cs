/*
 * Works out a target head-board Vpp for each channel from the calibration data of the active mode
 * and material, then sends it to the printer as one command per channel. DoStart reads the
 * calibrated value and adds the material's Vpp offset when SelectiveSetVpp is set. It clamps the
 * result to the Vpp min and max parameters and places one delegate per channel in DoStarts for the
 * base class to run. If a cancelled run had applied an offset, Uninitialize writes the calibrated
 * values back. The _resetVppInCancel flag links those two steps and is cleared at the end of every
 * Uninitialize.
 */
namespace Common.Business.Operations.Primitives
{
    using Common.Business.Interfaces;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Operations;
    using Common.Hardware;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services;
    using Common.Services.Interfaces;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;

    [SuppressMessage("SonarQube", "S101", Justification = "intentional to highlight the Primitive name")]
    public class SelectiveSetHeadboardVpp : MultiAsyncPrimitive, ISelectiveSetHeadboardVpp
    {
        private readonly IParameterManager _parameterManager;
        private readonly IPrintManager _printManager;
        private readonly IMaterialManager _materialManager;
        private readonly IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// Read once at construction. Both DoStart and the cancel restore loop over channels 0 to
        /// this count minus one.
        /// </summary>
        private readonly int _numChannels;
        /// <summary>
        /// The Vpp bounds are in volts and are read from the parameters only once, at construction.
        /// </summary>
        private readonly float _vppValueMax;
        private readonly float _vppValueMin;
        /// <summary>
        /// Set in DoStart as soon as any channel has an offset added. Uninitialize reads it to
        /// decide whether to restore the calibrated values after a cancel.
        /// </summary>
        private bool _resetVppInCancel;

        public SelectiveSetHeadboardVpp(ISelectiveSetHeadboardVppConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager,
            IMaterialManager materialManager, IMachineConfiguration machineConfiguration)
            : base(OperationPrimitive.SelectiveSetHeadboardVpp, configuration, printer, errorHandler,
                  parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));

            _parameterManager = parameterManager;
            _printManager = printManager;
            _materialManager = materialManager;
            _machineConfiguration = machineConfiguration;

            SelectiveSetVpp = configuration.SelectiveSetVpp;

            _vppValueMax = _parameterManager.GetFloatValue(ParameterIDs.MRW_SERVICE_SETUP_VPP_MAX);
            _vppValueMin = _parameterManager.GetFloatValue(ParameterIDs.MRW_SERVICE_SETUP_VPP_MIN);
            _numChannels = _machineConfiguration.NumberOfChannels;
            Timeout = TimeSpan.FromMilliseconds(60000.0);
        }

        public bool SelectiveSetVpp { get; set; }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData,
            IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, $"Running operation {DisplayName} ");

                // Throws at once if the token is already cancelled. The catch below then returns
                // false before any delegate is built; otherwise the call completes immediately.
                await Task.Delay(0, cancellationToken);

                var listFuncs = new List<Func<bool>>();

                for (var channel = 0; channel < _numChannels; channel++)
                {
                    // Copies the loop counter into a per-iteration local. Any delegate capturing
                    // it then keeps this channel's number and not the counter's final value.
                    var ch = channel;
                    (var vpp, var vppOffset, var sourceVpp) = GetChVppAndOffset(ch);
                    var updatedNeeded = false;
                    var outOfBounds = false;
                    (float outOfBoundsVolts, string outOfBoundsMessage) outOfBoundsTuple = (0, "");

                    // A non-zero offset always marks the channel for a write, but the offset is
                    // added only when SelectiveSetVpp is set. Example: calibrated 20.0 V with
                    // offset 0.5 sends 20.5 V when the flag is set, and 20.0 V when it is not.
                    if (vppOffset != 0)
                    {
                        if (SelectiveSetVpp)
                        {
                            _resetVppInCancel = true;
                            vpp += vppOffset;
                        }

                        updatedNeeded = true;
                    }

                    // The bounds are checked after the offset is added and apply even when the
                    // offset is zero. Example: with bounds 18 and 24, 23.8 + 0.5 = 24.3, so 24 V
                    // is sent with the "higher than max vpp" message.
                    if (vpp < _vppValueMin || vpp > _vppValueMax)
                    {
                        outOfBoundsTuple = (vpp < _vppValueMin)
                            ? (_vppValueMin, "lower than min vpp")
                            : (_vppValueMax, "higher than max vpp");
                        outOfBounds = true;
                    }

                    // Only values computed now are captured. No printer command is sent until the
                    // base class invokes the delegate.
                    var func = UpdateVpp(outOfBounds, ch, outOfBoundsTuple, vpp, vppOffset, updatedNeeded, sourceVpp);

                    listFuncs.Add(func);
                }

                // Publishes the per-channel delegates through the inherited DoStarts property. On
                // the exception path it is left unset and false is returned.
                DoStarts = listFuncs.ToArray();
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown during SetHeadboardVpp");
                Logger.Log(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the material manager's standard maintenance mode while the print manager is in
        /// Maintenance, otherwise the current print mode. It looks up that mode with the channel's
        /// expected material and multiplies the calibrated channel Vpp by VppScaleFactor (20.0 ×
        /// 1.1 = 22.0). The third item repeats the first so the caller keeps the pre-offset value
        /// after changing vpp.
        /// </summary>
        private Tuple<float, float, float> GetChVppAndOffset(int channel)
        {
            var mode = (_printManager.Status == PrintManagerStatus.Maintenance)
                ? _materialManager.StandardMaintenancePrintModeName
                : _printManager.CurrentPrintMode;
            var modeMaterial = _parameterManager.GetModeMaterial(mode, _materialManager.GetExpectedMaterialName(channel));
            var channelVpp = modeMaterial.WaveformData.CalibrationData.GetVpp(channel) * modeMaterial.VppScaleFactor;
            var vppOffset = modeMaterial.MaterialData.VppOffset;
            var sourceVpp = channelVpp;
            return Tuple.Create(channelVpp, vppOffset, sourceVpp);
        }

        /// <summary>
        /// Builds the command for one channel. Each branch sets AsyncId, either from the printer's
        /// SetHeadboardVpp or from AsyncIdForSyncCmd when nothing is sent, and the delegate returns
        /// true on every branch.
        /// </summary>
        private Func<bool> UpdateVpp(bool outOfBounds, int ch,
            (float outOfBoundsVolts, string outOfBoundsMessage) outOfBoundsTuple, float vpp, float vppOffset,
            bool updatedNeeded, float sourceVpp)
        {
            Func<bool> func = () =>
            {
                if (outOfBounds)
                {
                    // When the value is out of range, the nearest bound is sent in place of the
                    // computed value.
                    AsyncId = Printer.SetHeadboardVpp(ch,
                        VoltsToMillivolts(outOfBoundsTuple.outOfBoundsVolts));
                    Logger.Log(LogLevel.Trace,
                        $"On channel {ch}, vpp + vppOffset is out of bound " +
                        $"({outOfBoundsTuple.outOfBoundsMessage}); " +
                        $"vpp = {vpp}, vppOffset = {vppOffset}." +
                        $"Set vpp to nearest bound {outOfBoundsTuple.outOfBoundsVolts}");
                }
                else
                {
                    if (!updatedNeeded)
                    {
                        // No printer command is issued, so AsyncId takes the inherited
                        // AsyncIdForSyncCmd value and not an id returned by the printer.
                        AsyncId = AsyncIdForSyncCmd;
                        Logger.Log(LogLevel.Trace,
                            $"On channel {ch}, no vpp update is needed (vppOffset = {vppOffset}); " +
                            $"Vpp remains {vpp}.");
                    }
                    else
                    {
                        AsyncId = Printer.SetHeadboardVpp(ch, VoltsToMillivolts(vpp));
                        Logger.Log(LogLevel.Trace,
                            $"Update channel {ch} to {vpp} volts. " +
                            $"Original vpp = {sourceVpp}" + (SelectiveSetVpp ? $", offset = {vppOffset}." : "."));
                    }

                }

                return true;
            };

            return func;
        }

        public override void Uninitialize(bool cancelled)
        {
            // The base cleanup runs first, then the optional restore.
            base.Uninitialize(cancelled);

            if (cancelled)
            {
                // The restore runs only for a cancelled run in which an offset was actually added.
                // The ids returned by these SetHeadboardVpp calls are not kept.
                if (_resetVppInCancel)
                {
                    Logger.Log(LogLevel.Trace,
                        $"Canceling vpp update... returning the vpp of each channel to its original value.");

                    for (var c = 0; c < _numChannels; c++)
                    {
                        var ch = c;
                        (var vpp, _, _) = GetChVppAndOffset(ch);
                        Printer.SetHeadboardVpp(ch, VoltsToMillivolts(vpp));
                        Logger.Log(LogLevel.Trace,
                            $"Update channel {ch} to {vpp} volts.");
                    }
                }
            }
            // Cleared after every run, so a later run restores only if it adds an offset itself.
            _resetVppInCancel = false;
        }

        private int VoltsToMillivolts(float volts)
        {
            // Rounds to the nearest millivolt, for example 20.5 V becomes 20500 and 22.0004 V
            // becomes 22000. Math.Round's default rounds exact halves to the even neighbour.
            return (int)Math.Round(volts * 1000f); //convert volts to millivolts
        }
    }
}
