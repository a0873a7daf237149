using Common.Business.Interfaces.Models;
using Common.DataAccess.Interfaces;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Common.Business.Models
{
    /// <summary>
    ///     This model stores the waste volume, in a monitored channel.
    /// </summary>
     
    [ExcludeFromCodeCoverage]
    public class WasteChannelVolumeMonitor : DisposableModelBase, IWasteChannelVolumeMonitor
    {
        private readonly IWasteChannelVolumeRepository _wasteChannelVolumeRepository;
        /// <summary>
        /// The array has six slots, and UpdateWasteChannelVolume only accepts indices 0 to 5.
        /// </summary>
        private const int MaxChannels = 6;

        /// <summary>
        /// Initializes a new instance of the <see cref="WasteChannelVolumeMonitor"/> class.
        /// </summary>
        /// <param name="wasteChannelVolumeRepository"> Waste Channel Volume Repository </param>
        /// <exception cref="System.ArgumentNullException">wasteChannelVolumeRepository</exception>
        public WasteChannelVolumeMonitor(IWasteChannelVolumeRepository wasteChannelVolumeRepository)
        {
            // Rejected here because the constructor reads from the repository straight away and
            // Dispose writes to it.
            if (wasteChannelVolumeRepository == null)
                throw new ArgumentNullException(nameof(wasteChannelVolumeRepository));

            _wasteChannelVolumeRepository = wasteChannelVolumeRepository;
            // The array is allocated before ReadChannelVolumeDb runs, because the load copies into
            // it by index.
            ChannelVolume = new double[MaxChannels];

            // Stored totals are restored, so the accumulation continues across restarts instead of
            // starting again at zero.
            ReadChannelVolumeDb(); //Load available data from Db
        }

        /// <summary>
        ///     This property has the volume of waste collected every channel
        /// </summary>
        public double[] ChannelVolume { get; }

        /// <summary>
        /// This function updates the accumulated waste volume by the new volume that was added.
        /// </summary>
        /// <param name="channel"> Channel Number </param>
        /// <param name="channelVolume"> Channel Volume </param>
        /// <exception cref="System.ArgumentOutOfRangeException">channel</exception>
        public void UpdateWasteChannelVolume(int channel, double channelVolume)
        {
            if (channel < 0 || channel > 5)
                throw new ArgumentOutOfRangeException(nameof(channel));

            // This adds to the running total rather than replacing it. Each call adds the volume
            // for one event.
            ChannelVolume[channel] += channelVolume;
        }

        private void ReadChannelVolumeDb()
        {
            var data = _wasteChannelVolumeRepository.GetWasteChannelVolume();
            
            // When nothing is stored, every channel keeps its starting value of zero.
            if(data!=null)
            {
                // The copy is driven by the stored array's length, so a shorter stored array
                // leaves the remaining channels at zero.
                for (var i = 0; i < data.Length; i++)
                {
                    ChannelVolume[i] = data[i];
                }
            }
            
        }

        private void WriteChannelVolumeDb()
        {
            _wasteChannelVolumeRepository.SaveWasteChannelVolume(ChannelVolume);
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Totals are only persisted on disposal. Updates made after the last disposal of
                // an instance are not saved.
                WriteChannelVolumeDb();
            }
        }
    }
}
