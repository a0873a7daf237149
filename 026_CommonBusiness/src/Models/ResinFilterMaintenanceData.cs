/*
 * Stores per-channel resin filter volumes together with the print time recorded at each channel's
 * filter replacement. It can be built from values or from its own JSON, and shows as a one-line
 * channel list.
 */
using Common.Business.Interfaces.Models;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Business.Models
{
    public class ResinFilterMaintenanceData : MaintenanceDataBase, IResinFilterMaintenanceData
    {
        public ResinFilterMaintenanceData()
        {

        }

        public ResinFilterMaintenanceData(IList<double> volumes, TimeSpan printTime)
        {
            // Keeps the caller's list itself, not a copy, and gives every channel the same
            // replacement time. Three volumes and 2 h yield [2 h, 2 h, 2 h].
            ChannelVolumes = volumes;

            PrintTimeAtReplacement = new List<TimeSpan>();
            for (int i = 0; i < ChannelVolumes.Count; i++)
            {
                PrintTimeAtReplacement.Add(printTime);
            }
        }

        public ResinFilterMaintenanceData(string json)
        {
            var resinFilterMaintenanceData = JsonConvert.DeserializeObject<ResinFilterMaintenanceData>(json);
            ChannelVolumes = resinFilterMaintenanceData.ChannelVolumes;
            PrintTimeAtReplacement = resinFilterMaintenanceData.PrintTimeAtReplacement;
        }

        public IList<double> ChannelVolumes { get; set; }

        public IList<TimeSpan> PrintTimeAtReplacement { get; set; }

        /// <summary>
        /// ChannelVolumes must be set before this is read. Volumes [1.5, 2] give "Ch0: 1.5  Ch1: 2
        /// ", ending in a double space.
        /// </summary>
        public override string DisplayData
        {
            get
            {
                var retData = string.Empty;
                for (int i = 0; i < ChannelVolumes.Count; i++)
                {
                    retData += $"Ch{i}: {ChannelVolumes[i]}  ";
                }
                return retData;
            }
        } 
    }
}
