/*
 * Stores one volume per channel in a float array and lists the volumes through DisplayData. The
 * channel count given to the constructors bounds that listing.
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;
using System;

namespace Common.Business.Models
{
    public class ChannelVolumesMaintenanceData : MaintenanceDataBase, IChannelVolumesMaintenanceData
    {
        private int _numChannels;

        public ChannelVolumesMaintenanceData()
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="numChannels"></param>
        public ChannelVolumesMaintenanceData(int numChannels)
        {
            _numChannels = numChannels;
            // A new array starts with every volume at 0.
            ChannelVolumes = new float[_numChannels];
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="channelVolumes"></param>
        /// <param name="numChannels"></param>
        public ChannelVolumesMaintenanceData(float[] channelVolumes, int numChannels)
        {
            _numChannels = numChannels;

            // The array length must equal the channel count. A null array throws
            // NullReferenceException here, before the check.
            if (channelVolumes.Length != _numChannels) throw new ArgumentOutOfRangeException(nameof(channelVolumes));

            ChannelVolumes = channelVolumes;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="json"></param>
        public ChannelVolumesMaintenanceData(string json)
        {
            // Only the volumes are taken from the parsed object.
            ChannelVolumesMaintenanceData ChannelVolumesMaintenanceData = JsonConvert.DeserializeObject<ChannelVolumesMaintenanceData>(json);
            ChannelVolumes = ChannelVolumesMaintenanceData.ChannelVolumes;
        }

        public float[] ChannelVolumes { get; set; }


        public override string DisplayData
        {
            get
            {
                string channelVolumesText = string.Empty;

                for (var i = 0; i < _numChannels;i++)
                {
                    // Each channel adds an entry followed by a comma and a space. Two channels
                    // holding 1.5 and 2 give "Ch 0 Vol: 1.5 mL, Ch 1 Vol: 2 mL, ", with the final
                    // separator kept; the numbers use the current culture's format.
                    channelVolumesText += $"Ch {i} Vol: {ChannelVolumes[i]} mL, ";
                }
                return channelVolumesText;
            }

        }
    }
}
