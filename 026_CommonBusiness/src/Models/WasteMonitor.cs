using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Operations;
using Common.Hardware;
using Common.Services;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Common.Business.Models
{
    /// <summary>
    ///     Monitors waste theoratically coming down the mixing hub inlets and the build tank inlet.
    /// </summary>
    public class WasteMonitor : IWasteMonitor
    {
        #region Fields

        private readonly int _channelCount;
        private const LogLevel WasteCuringLogLevel = LogLevel.Debug;
        private readonly IList<IWasteAdder> _wasteAdders;
        private readonly IMaterialManager _materialManager;
        private readonly float _rollerWastePercentage;
        private readonly float[] _dropVolumeByChannel;
        private readonly IWasteChannelVolumeMonitor _wasteChannelVolumeMonitor;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs an instance of a waste monitor.  This constructor calculates the length of time that each of the
        /// monitored inlets will process waste.
        /// </summary>
        /// <param name="wasteAdders">
        ///     The list of <see cref="IWasteAdder" /> instances that this instance will interact with. Each
        ///     accumulator represents a single inlet in the hardware configuration as well as the accumulated amount of
        ///     dosgage unit that has accumulated in that particular inlet.
        /// </param>
        /// <param name="materialManager">The instance of <see cref="IMaterialManager" /> to use in waste calculations.</param>
        /// <param name="rollerWastePercentage">Roller waste percentage value.</param>
        /// <param name="dropVolumeByChannel">Volume of drop dispensed by each channel.</param>
        /// <param name="wasteChannelVolumeMonitor">WasteChannelVolumeMonitor to track TM waste volume bychannel.</param>
        public WasteMonitor(IList<IWasteAdder> wasteAdders, IMaterialManager materialManager, float rollerWastePercentage, float[] dropVolumeByChannel, IWasteChannelVolumeMonitor wasteChannelVolumeMonitor)
        {
            // An empty list is rejected as well as null, because every call looks up an adder by
            // inlet with First.
            if (wasteAdders == null || wasteAdders.Any() == false)
                throw new ArgumentNullException(nameof(wasteAdders));

            if (materialManager == null)
                throw new ArgumentNullException(nameof(materialManager));

            // The percentage is a fraction from 0 to 1, not a value from 0 to 100. For example,
            // 0.2 means 20% of dispensed drops are lost to the roller.
            if (rollerWastePercentage < 0 || rollerWastePercentage > 1)
                throw new ArgumentOutOfRangeException(nameof(rollerWastePercentage));

            if (dropVolumeByChannel == null)
                throw new ArgumentNullException(nameof(dropVolumeByChannel));

            // Every channel index below ChannelCount is read from this array, so it must be at
            // least that long. A longer array is accepted.
            if (dropVolumeByChannel.Length < materialManager.ChannelCount)
                throw new ArgumentOutOfRangeException(nameof(dropVolumeByChannel));

            if (wasteChannelVolumeMonitor == null)
                throw new ArgumentNullException(nameof(wasteChannelVolumeMonitor));

            // The channel count is captured once. Later changes in the material manager are not
            // picked up by the loops.
            _channelCount = materialManager.ChannelCount;
            _wasteAdders = wasteAdders;
            _materialManager = materialManager;
            _rollerWastePercentage = rollerWastePercentage;
            _dropVolumeByChannel = dropVolumeByChannel;
            _wasteChannelVolumeMonitor = wasteChannelVolumeMonitor;
        }
        #endregion
        #region Public Methods

        /// <summary>
        ///     Tells the monitor that a primitive has started.
        ///     The monitor will then need to calculate how much waste has been produced
        ///     given the current cure factor and currently enabled, active, and used channels.
        /// </summary>
        /// <param name="uniquePrimitive">Current primitive.</param>
        /// <param name="inlet">The inlet affected by this waste.</param>
        /// <param name="channelVolumes">The volume of waste by channel.</param>
        public void PrimitiveStarting(OperationPrimitive uniquePrimitive, WasteInlet inlet, float[] channelVolumes)
        {
            // waste should only be counted if stage is over the service station...
            if (OverServiceStation() == false)
            {
                // The primitive is dropped entirely. No waste, channel volume or material usage is
                // recorded for it.
                Logger.Log(LogLevel.Warn, $"{uniquePrimitive} starting, ignoring waste (NOT OVER SERVICE STATION)");
                return;
            }

            // get the accumulator we are adding to
            var accumulator = _wasteAdders.First(a => a.Inlet == inlet);

            // preserve what was used so material tracking can hand out rewards fairly.
            float wasteTotalMl = 0, wasteTotalDu = 0;
            // This is sized by channel so that skipped channels stay at zero in the usage update.
            var materialVolumeUsed = new double[_channelCount];

            for (var channel = 0; channel < _channelCount; ++channel)
            {
                var cartridge = _materialManager.ActiveCartridge[channel];

                // verify that this isnt a mixed click material or has volume
                if (_materialManager.ChannelsEnabled[channel] == false
                    || channelVolumes[channel] <= 0
                    || cartridge == ActiveCartridgeInChannel.MixClick
                    || cartridge == ActiveCartridgeInChannel.BadMaterialNumber)
                    continue;

                var volumeMl = channelVolumes[channel];
                // Dosage is volume times cure factor. For example, 0.5 mL at a cure factor of 4
                // gives 2 DU.
                var dosageUnits = CalculateDoseage(channelVolumes[channel], _materialManager.CureFactors[channel]);

                Logger.Log(WasteCuringLogLevel, $"Channel { channel } vol:{ channelVolumes[channel]:F9}mL, cure fac.:{ _materialManager.CureFactors[channel]}. Waste: { dosageUnits} DU, { volumeMl}mL, ");

                // this is now the amount of dosage unit that will be added to the accumulator
                wasteTotalMl += volumeMl;
                // All channels are summed into one add, so the inlet receives a single event per
                // primitive.
                wasteTotalDu += dosageUnits;

                // Add to array where every index represents the channel. Used to update the material manager.
                // The material manager takes millilitres and applies the material's density itself.
                materialVolumeUsed[channel] = volumeMl;

                // Update ChannelVolume data with the Volume of material dispensed by channel
                _wasteChannelVolumeMonitor.UpdateWasteChannelVolume(channel, volumeMl);
            }

            Logger.Log(WasteCuringLogLevel, $"{uniquePrimitive} starting, adding {wasteTotalDu} dosage units, {wasteTotalMl}mL at inlet {inlet}");
            // This is always raised, even when every channel was skipped, in which case it adds 0
            // mL and 0 DU.
            accumulator.AddWaste(wasteTotalMl, wasteTotalDu);

            // For the Roller inlet, the channel volume monitor is still updated in the loop above,
            // but material usage is not.
            if (inlet == WasteInlet.Roller)
            {
                // Material usage is not updated here for the roller inlet.
            }
            else
            {
                // Millilitres per channel are passed on, with zero for any skipped channel.
                _materialManager.UpdateMaterialUsed(materialVolumeUsed);
            }
        }

        /// <summary>
        ///     Tells the monitor that a travel has completed and sends the information about the drops fired
        ///     during travel so the monitor can calculate how much roller loss has been applied.
        /// </summary>
        /// <param name="dropsByChannel">The drops by channel.</param>
        public void TravelComplete(int[] dropsByChannel)
        {
            //
            // when a travel completes we need to calculate rollerloss on a per channel basis
            // remember that channels are mixed before going out of the roller
            //
            float wasteTotalMl = 0, wasteTotalDu = 0;

            for (var channel = 0; channel < _channelCount; ++channel)
            {
                // Channels with no drops or a negative count add nothing. Unlike
                // PrimitiveStarting, enabled state and cartridge are not checked here.
                if (dropsByChannel[channel] <= 0)
                {
                    continue;
                }

                // Volume = drops × drop volume × roller fraction. For example, 1000 × 0.00001 mL ×
                // 0.2 gives 0.002 mL.
                var volumeMl = CalculateRollerLossVolume(dropsByChannel[channel], _dropVolumeByChannel[channel], _rollerWastePercentage);
                // This is the volume above times the cure factor. With a cure factor of 3, it
                // becomes 0.006 DU.
                var dosageUnits = CalculateRollerLossDosage(dropsByChannel[channel], _dropVolumeByChannel[channel], _materialManager.CureFactors[channel], _rollerWastePercentage);

                Logger.Log(WasteCuringLogLevel, $"Channel {channel} drops:{dropsByChannel[channel]}, dropVol:{_dropVolumeByChannel[channel]:F9}mL, roller waste %:{_rollerWastePercentage}, cure fac.:{_materialManager.CureFactors[channel]}. Waste: {dosageUnits} DU, {volumeMl}mL");

                // this is now the amount of dosage unit that will be added to the accumulator
                wasteTotalMl += volumeMl;
                wasteTotalDu += dosageUnits;

                // Update ChannelVolume data with the Volume of material dispensed by channel
                _wasteChannelVolumeMonitor.UpdateWasteChannelVolume(channel, volumeMl);
            }

            Logger.Log(WasteCuringLogLevel, $"Travel complete, adding {wasteTotalDu} dosage units, {wasteTotalMl}mL at roller inlet");

            // Roller waste always goes to the Roller adder. First throws if no adder has that
            // inlet.
            _wasteAdders.First(a => a.Inlet == WasteInlet.Roller).AddWaste(wasteTotalMl, wasteTotalDu);
        }

        #endregion
        #region Helpers

        /// <summary>
        /// The result is linear in volume. Zero volume gives zero dose.
        /// </summary>
        private static float CalculateDoseage(float volume, float cureFactor)
        {
            // dosage units are just uW/sec, so when considering a PRTS it is basically (volume x cure factor) * intensity (which is 1 when a prim is run)
            return volume * cureFactor;
        }

        private static float CalculateRollerLossDosage(int dropCount, float dropVolume, float cureFactor, float rollerWastePercentage)
        {
            return dropCount * dropVolume * cureFactor * rollerWastePercentage;
        }

        private static float CalculateRollerLossVolume(int dropCount, float dropVolume, float rollerWastePercentage)
        {
            return dropCount * dropVolume * rollerWastePercentage;
        }

        /// <summary>
        /// Is the build head over the service station?
        /// </summary>
        /// <returns>True if over the service station.</returns>
        [ExcludeFromCodeCoverage]
        private bool OverServiceStation()
        {
            return true;
        }

        #endregion
    }
}
