/*
 * Switches material pumps on the printer on or off in one of several selection modes; a pump that
 * is on runs at a per-channel speed read from parameters once at construction, and a pump that is
 * off gets speed 0. MoveMaterialPump is the entry point: it updates the iterative-selection flag
 * and counter, then hands off to PerformMoveMaterialPump. That method turns (channel, cartridge)
 * pairs into firmware pump devices and speed factors through the printer's FwMaterialPumpMap. In
 * iterative mode the caller must send Reset before Next or Current, and the finished property
 * tells it when the counter has covered the longest cartridge list.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Managers
{
    /// <summary>
    /// MaterialPumpManager
    /// </summary>
    public class MaterialPumpManager : ManagerBase, IMaterialPumpManager
    {
        #region Private members

        private readonly IPrinter _printer;
        private readonly IParameterManager _parameterManager;
        private readonly IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// True only between an iterative Reset and either ExitIterativeMode or any call in a
        /// non-iterative mode; Next and Current are rejected while it is false.
        /// </summary>
        private bool _inIterativeMaterialPumpsSelectionMode;
        /// <summary>
        /// Counts Next steps since Reset and is never wrapped here; each channel applies its own
        /// modulo when it picks a cartridge.
        /// </summary>
        private int _iterativeMaterialPumpsSelectionModeCounter;
        /// <summary>
        /// Read once from the machine configuration; every channel loop below runs up to this
        /// value, not up to the length of the cartridge lists.
        /// </summary>
        private readonly int _channelCount;
        /// <summary>
        /// Maps channel index 0 to 5 to a base pump speed; a channel outside that range has no key,
        /// so its pumps are always sent speed 0.
        /// </summary>
        private readonly Dictionary<int, int> _dbMaterialPumpSpeedPerChannelDictionary;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of MaterialPumpManager class.
        /// </summary>
        /// <param name="errorHandler">The error handler.</param>
        /// <param name="parameterManager">parameter manager</param>
        /// <param name="printer">printer</param>
        /// <param name="machineConfiguration">machine configuration</param>
        public MaterialPumpManager(IErrorHandler errorHandler, IParameterManager parameterManager, IPrinter printer, IMachineConfiguration machineConfiguration) : base(errorHandler)
        {
            if (parameterManager == null)
                throw new System.ArgumentNullException("parameterManager");

            if (printer == null)
                throw new System.ArgumentNullException("printer");

            if (machineConfiguration == null)
                throw new System.ArgumentNullException("machineConfiguration");

            _parameterManager = parameterManager;
            _machineConfiguration = machineConfiguration;
            _printer = printer;

            _channelCount = _machineConfiguration.NumberOfChannels;

            // Speeds are read only here, so a parameter changed after construction has no effect
            // on this instance.
            _dbMaterialPumpSpeedPerChannelDictionary = new Dictionary<int, int>()
            {
                { 0,(int)parameterManager.GetValue(ParameterIDs.MaterialPumpSpeed1, false) },
                { 1,(int)parameterManager.GetValue(ParameterIDs.MaterialPumpSpeed2, false) },
                { 2,(int)parameterManager.GetValue(ParameterIDs.MaterialPumpSpeed3, false) },
                { 3,(int)parameterManager.GetValue(ParameterIDs.MaterialPumpSpeed4, false) },
                { 4,(int)parameterManager.GetValue(ParameterIDs.MaterialPumpSpeed5, false) },
                { 5,(int)parameterManager.GetValue(ParameterIDs.MaterialPumpSpeed6, false) }
            };
        }

        #endregion

        #region Public methods and operators

        /// <summary>
        /// Checks if all Cycles of Iterative Material Pumps Selection Mode have finished
        /// </summary>
        public bool AllCyclesOfIterativeMaterialPumpsSelectionModeFinished
        {
            get
            {
                // Outside an iterative session nothing is pending, so the property reports
                // finished.
                if (!_inIterativeMaterialPumpsSelectionMode)
                {
                    Logger.Log(LogLevel.Debug, true.ToString());
                    return true;
                }
                
                // The counter is compared with the largest cartridge count minus one. Example:
                // channel lists of sizes 3 and 2 give a threshold of 2, so the property is true
                // after two Next calls, when the longest channel is on its last cartridge. An
                // empty channel list makes Max throw InvalidOperationException.
                var allChannelsHaveFinished = _iterativeMaterialPumpsSelectionModeCounter
                    >= _machineConfiguration.AllCartridgesPerChannelList.Max(channelCartridges => channelCartridges.Count) - 1;
                Logger.Log(LogLevel.Debug, $"{allChannelsHaveFinished}");
                return allChannelsHaveFinished;
            }
        }
        /// <summary>
        /// Move material pump pumps
        /// </summary>
        /// <param name="mode">mode</param>
        /// <param name="action">action</param>
        /// <param name="pumpState">pump Off or On</param>
        public void MoveMaterialPump(MoveMaterialPumpMode mode, MoveMaterialPumpAction action, MaterialPumpState pumpState)
        {
            switch (mode)
            {
                // These four modes end any iterative session and clear its counter, so a later
                // Next or Current fails until a new Reset.
                case MoveMaterialPumpMode.LeftHalfMode:
                case MoveMaterialPumpMode.RightHalfMode:
                case MoveMaterialPumpMode.ClockwiseMode:
                case MoveMaterialPumpMode.CounterclockwiseMode:
                    _inIterativeMaterialPumpsSelectionMode = false;
                    _iterativeMaterialPumpsSelectionModeCounter = 0;
                    Logger.Log(LogLevel.Debug, $"Set {mode} Pumps Mode, pumpState = {pumpState}");
                    PerformMoveMaterialPump(mode, pumpState);
                    return;
                case MoveMaterialPumpMode.IterativeMode:
                    switch (action)
                    {
                        // Reset does more than clear state: it falls through to
                        // PerformMoveMaterialPump, so Reset with On already drives the first
                        // cartridge of each channel.
                        case MoveMaterialPumpAction.Reset:
                            _inIterativeMaterialPumpsSelectionMode = true;
                            _iterativeMaterialPumpsSelectionModeCounter = 0;
                            Logger.Log(LogLevel.Debug, $"Start 'Iterative' Material Pump Selection Mode, _iterativeMaterialPumpsSelectionModeCounter = {_iterativeMaterialPumpsSelectionModeCounter}, pumpState = {pumpState}");
                            break;
                        case MoveMaterialPumpAction.Next:
                            if (!_inIterativeMaterialPumpsSelectionMode)
                            {
                                Logger.Log(LogLevel.Error, $"Cannot perform Action = {action}, because the mode is not 'Iterative' Material Pump Selection Mode.");
                                return;
                            }
                            // Counts upward without limit; the modulo in PerformMoveMaterialPump
                            // maps large values back onto each channel's list.
                            _iterativeMaterialPumpsSelectionModeCounter++;
                            Logger.Log(LogLevel.Debug, $"Set 'Next' _iterativeMaterialPumpsSelectionModeCounter = {_iterativeMaterialPumpsSelectionModeCounter}, pumpState = {pumpState}");
                            break;
                        // Current keeps the counter as it is, so it can switch the same pumps
                        // again, for example Off after an earlier On.
                        case MoveMaterialPumpAction.Current:
                            if (!_inIterativeMaterialPumpsSelectionMode)
                            {
                                Logger.Log(LogLevel.Error, $"Cannot perform Action = {action}, because the mode is not 'Iterative' Material Pump Selection Mode.");
                                return;
                            }
                            Logger.Log(LogLevel.Debug, $"Set 'Current' _iterativeMaterialPumpsSelectionModeCounter = {_iterativeMaterialPumpsSelectionModeCounter}, pumpState = {pumpState}");
                            break;
                        // Exit returns without moving any pump, so pumps keep whatever state they
                        // were last given.
                        case MoveMaterialPumpAction.ExitIterativeMode:
                            _inIterativeMaterialPumpsSelectionMode = false;
                            _iterativeMaterialPumpsSelectionModeCounter = 0;
                            Logger.Log(LogLevel.Debug, $"Exit 'Iterative' material pumps selection mode, set _iterativeMaterialPumpsSelectionModeCounter = {_iterativeMaterialPumpsSelectionModeCounter}");
                            return;
                        default:
                            Logger.Log(LogLevel.Error, $"No support for Mode = {mode}, Action = {action}");
                            return;
                    }
                    // Only Reset, Next and Current reach this call; Exit and unknown actions have
                    // already returned.
                    PerformMoveMaterialPump(mode, pumpState);
                    return;
                default:
                    Logger.Log(LogLevel.Error, $"No support for Mode = {mode}");
                    return;
            }
        }

        /// <summary>
        /// Performs the move material pump.
        /// </summary>
        /// <param name="mode">The move material pump mode.</param>
        /// <param name="pumpState">State of the pump.</param>
        private void PerformMoveMaterialPump(MoveMaterialPumpMode mode, MaterialPumpState pumpState)
        {
            switch (mode)
            {
                case MoveMaterialPumpMode.IterativeMode:
                    // Guards the case where the iterative mode is requested without an active
                    // session; in that case only an error is logged and no pump moves.
                    if (_inIterativeMaterialPumpsSelectionMode)
                    {
                        var allCartridgesPerChannelList = _machineConfiguration.AllCartridgesPerChannelList;
                        for (int channelIndex = 0; channelIndex < _channelCount; channelIndex++)
                        {
                            // If the configuration lists fewer channels than the channel count,
                            // the method stops here; pumps on earlier channels have already been
                            // moved.
                            if (channelIndex >= allCartridgesPerChannelList.Count)
                            {
                                Logger.Log(LogLevel.Error, $"Wrong channel index: {channelIndex}!");
                                return;
                            }
                            // Each channel cycles through its own list. Example: counter 4 picks
                            // position 1 on a channel with 3 cartridges and position 0 on one with
                            // 2. A channel with an empty list would throw DivideByZeroException.
                            var calculatedCartridgeIndex = _iterativeMaterialPumpsSelectionModeCounter % allCartridgesPerChannelList[channelIndex].Count;
                            // The map key is the cartridge value stored at that position in the
                            // list, not the position itself.
                            if (!_printer.FwMaterialPumpMap.TryGetValue(((uint)channelIndex, (uint)allCartridgesPerChannelList[channelIndex][calculatedCartridgeIndex]), out (uint deviceIndex, float speedFactor) fwPump))
                            {
                                Logger.Log(LogLevel.Error, $"Cannot find material pump for: channel = {channelIndex}, cartridge = {allCartridgesPerChannelList[channelIndex][calculatedCartridgeIndex]}, " +
                                    $"'Iterative' Pumps selection mode, _iterativeMaterialPumpsSelectionModeCounter = {_iterativeMaterialPumpsSelectionModeCounter}, " +
                                    $"calculated index = {calculatedCartridgeIndex}");
                                // A missing mapping ends the whole call; later channels are not
                                // visited.
                                return;
                            }
                            // Speed is the channel's base speed times the pump's speed factor,
                            // cast to int. Example: 100 × −0.5 gives −50. Off, or a channel with
                            // no stored speed, sends 0.
                            _printer.MovePump((int)fwPump.deviceIndex, pumpState == MaterialPumpState.On && _dbMaterialPumpSpeedPerChannelDictionary.ContainsKey(channelIndex) ? (int)(_dbMaterialPumpSpeedPerChannelDictionary[channelIndex] * fwPump.speedFactor) : 0);
                            Logger.Log(LogLevel.Debug, $"Move material pump PumpState = {pumpState} for: channel = {channelIndex}, cartridge = {allCartridgesPerChannelList[channelIndex][calculatedCartridgeIndex]}, " +
                                $"'Iterative' Pumps selection mode, _iterativeMaterialPumpsSelectionModeCounter = {_iterativeMaterialPumpsSelectionModeCounter}, " +
                                $"calculated index = {calculatedCartridgeIndex}");
                        }
                    }
                    else
                        Logger.Log(LogLevel.Error,
                            "Cannot move material pumps in 'Iterative' mode, because 'Reset' action was not called.");

                    return;
                // Both rotation modes walk every cartridge of every channel. They move only pumps
                // whose speed factor has the matching sign: positive for clockwise, negative for
                // counterclockwise. A factor of 0 is never moved.
                case MoveMaterialPumpMode.ClockwiseMode:
                case MoveMaterialPumpMode.CounterclockwiseMode:
                    var allCartridgesPerChannelList2 = _machineConfiguration.AllCartridgesPerChannelList;
                    for (int channelIndex = 0; channelIndex < _channelCount; channelIndex++)
                    {
                        // As in iterative mode, a channel count larger than the configured list
                        // stops the loop after the channels already handled.
                        if (channelIndex >= allCartridgesPerChannelList2.Count)
                        {
                            Logger.Log(LogLevel.Error, $"Wrong channel index: {channelIndex}!");
                            return;
                        }
                        foreach (var cartridgeIndex in allCartridgesPerChannelList2[channelIndex])
                        {
                            // One missing (channel, cartridge) mapping aborts the remaining
                            // cartridges and channels.
                            if (!_printer.FwMaterialPumpMap.TryGetValue(((uint)channelIndex, (uint)cartridgeIndex), out (uint deviceIndex, float speedFactor) fwPump))
                            {
                                Logger.Log(LogLevel.Error, $"Cannot find material pump for: channel = {channelIndex}, cartridge = {cartridgeIndex}, '{mode}' Pumps selection mode");
                                return;
                            }
                            if ((mode == MoveMaterialPumpMode.ClockwiseMode && fwPump.speedFactor > 0) || (mode == MoveMaterialPumpMode.CounterclockwiseMode && fwPump.speedFactor < 0))
                            {
                                _printer.MovePump((int)fwPump.deviceIndex, pumpState == MaterialPumpState.On && _dbMaterialPumpSpeedPerChannelDictionary.ContainsKey(channelIndex) ? (int)(_dbMaterialPumpSpeedPerChannelDictionary[channelIndex] * fwPump.speedFactor) : 0);
                                Logger.Log(LogLevel.Debug, $"Move material pump PumpState = {pumpState} for: channel = {channelIndex}, cartridge = {cartridgeIndex}, '{mode}' Pumps selection mode.");
                            }
                        }
                    }
                    return;
                case MoveMaterialPumpMode.LeftHalfMode:
                case MoveMaterialPumpMode.RightHalfMode:
                    // Half modes address pumps directly by index instead of through the map, so
                    // they are refused when any pump serves more than one cartridge or channel.
                    if (_printer.AnyPumpIsConnectedToSeveralCartridges)
                    {
                        Logger.Log(LogLevel.Error, $"Cannot move material pump in {mode} mode in the current machine, because at least one pump is connected to several cartridges or channels.");
                        return;
                    }
                    // Pumps are split into consecutive blocks of half the channel count;
                    // even-numbered blocks form the left half and odd-numbered blocks the right.
                    // Example: with 4 channels the block size is 2, so pumps 0–1 and 4–5 are left
                    // and pumps 2–3 are right. With fewer than 2 channels the block size is 0 and
                    // the division throws DivideByZeroException.
                    for (int pumpIndex = 0; pumpIndex < _machineConfiguration.NumOfMaterialPumps; pumpIndex++)
                    {
                        if ((mode == MoveMaterialPumpMode.LeftHalfMode && pumpIndex / (_channelCount / 2) % 2 == 0)
                            || (mode == MoveMaterialPumpMode.RightHalfMode && (pumpIndex / (_channelCount / 2) % 2) > 0))
                        {
                            // The speed comes from channel pumpIndex % channel count, and no speed
                            // factor is applied here. Example: with 4 channels, pump 5 uses the
                            // speed stored for channel 1.
                            _printer.MovePump(pumpIndex, pumpState == MaterialPumpState.On && _dbMaterialPumpSpeedPerChannelDictionary.ContainsKey(pumpIndex % _channelCount) ? _dbMaterialPumpSpeedPerChannelDictionary[pumpIndex % _channelCount] : 0);
                        }
                    }
                    return;
                // Any other mode value, such as one not covered above, is only logged.
                default:
                    Logger.Log(LogLevel.Error, $"Cannot move material pumps in unsupported mode: {mode}.");
                    return;
            }
        }

        #endregion
    }
}
