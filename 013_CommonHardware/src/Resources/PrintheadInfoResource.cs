/*
 * Parses one printhead's stored record from a JSON message into flat properties. These cover
 * install and replace timestamps, location, two on-second counters, and logical-head records for
 * the odd and even heads. The constructor reads the "head_info" object, builds each logical head
 * through CreateLogicalHeadInfo and converts the raw timestamps to DateTime values once. IsEqual
 * compares two records and delegates the per-head comparison to
 * LogicalPrintheadInfoResource.IsEqual.
 */
using Common.Hardware.Interfaces.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Utilities;

namespace Common.Hardware.Resources
{
    public class PrintheadInfoResource : Resource, IPrintheadInfoResource
    {
        #region Constructors

        public PrintheadInfoResource()
        {
            
        }
        public PrintheadInfoResource(JObject jObject)
        {
            // If the message has no "head_info", the constructor returns early, leaving zeros,
            // null head records and default times. A "head_info" that is not a JSON object makes
            // this cast throw.
            var content = (JObject)jObject["head_info"];
            if (content == null)
                return;

            // Unlike the missing-object case, every key below is required. A missing or
            // out-of-range value throws out of the constructor.
            Programmed = (uint)content["programmed"];
            InstalledTimestamp = (uint)content["installed_timestamp"];
            ReplacedTimestamp = (uint)content["replaced_timestamp"];
            Location = (int)content["location"];
            OnSeconds1 = (uint)content["on_seconds1"];
            OnSeconds2 = (uint)content["on_seconds2"];

            OddHeadInfo = CreateLogicalHeadInfo(content["odd_head"]);
            EvenHeadInfo = CreateLogicalHeadInfo(content["even_head"]);
            // These times are computed once here. Assigning the timestamp properties later does
            // not refresh them.
            InstalledTime = UnixTimeConverter.GetTimeFromUnixTimestamp(InstalledTimestamp);
            ReplacedTime = UnixTimeConverter.GetTimeFromUnixTimestamp(ReplacedTimestamp);
        }

        #endregion

        #region Methods

        #region Properties

        public uint Programmed { get; set; }

        public uint InstalledTimestamp { get; set; }

        public uint ReplacedTimestamp { get; set; }

        public int Location { get; set; }

        public uint OnSeconds1 { get; set; }

        public uint OnSeconds2 { get; set; }

        public ILogicalPrintheadInfoResource OddHeadInfo { get; set; }

        public ILogicalPrintheadInfoResource EvenHeadInfo { get; set; }

        public DateTime InstalledTime { get; set; }

        public DateTime ReplacedTime { get; set; }

        #endregion Properties

        /// <summary>
        /// Each of the three log keys and both counters must be present. Entries are appended in
        /// the order they appear, and that order matters because IsEqual compares logs by position.
        /// </summary>
        private ILogicalPrintheadInfoResource CreateLogicalHeadInfo(JToken jToken)
        {
            List<IMaterialLogEntry> materialLog = new List<IMaterialLogEntry>();
            List<IVppCalibrationLogEntry> singlePulseVppCalibrationLog = new List<IVppCalibrationLogEntry>();
            List<IVppCalibrationLogEntry> doublePulseVppCalibrationLog = new List<IVppCalibrationLogEntry>();

            foreach (var materialLogEntry in jToken["material_log"].ToArray())
            {
                materialLog.Add(new MaterialLogEntry((int)materialLogEntry["id"], (uint)materialLogEntry["timestamp"]));
            }

            foreach (var vppCalibrationLogEntry in jToken["single_pulse_vpp_log"].ToArray())
            {
                singlePulseVppCalibrationLog.Add(new VppCalibrationLogEntry((int)vppCalibrationLogEntry["millivolts"], (uint)vppCalibrationLogEntry["timestamp"]));
            }

            foreach (var vppCalibrationLogEntry in jToken["double_pulse_vpp_log"].ToArray())
            {
                doublePulseVppCalibrationLog.Add(new VppCalibrationLogEntry((int)vppCalibrationLogEntry["millivolts"], (uint)vppCalibrationLogEntry["timestamp"]));
            }

            return new LogicalPrintheadInfoResource((uint)jToken["seconds_printing"], (uint)jToken["microliters_printed"], materialLog, singlePulseVppCalibrationLog, doublePulseVppCalibrationLog);
        }

        #endregion Methods

        public bool IsEqual(IPrintheadInfoResource headInfo)
        {
            // The lifted comparison returns false for a null headInfo before it is dereferenced.
            // The head records are compared last, and reaching them requires OddHeadInfo and
            // EvenHeadInfo to be non-null on this instance.
            return Programmed == headInfo?.Programmed && 
                   InstalledTimestamp == headInfo.InstalledTimestamp &&
                   ReplacedTimestamp == headInfo.ReplacedTimestamp &&
                   Location == headInfo.Location && 
                   OnSeconds1 == headInfo.OnSeconds1 &&
                   OnSeconds2 == headInfo.OnSeconds2 && 
                   OddHeadInfo.IsEqual(headInfo.OddHeadInfo) && 
                   EvenHeadInfo.IsEqual(headInfo.EvenHeadInfo);
        }
    }
}
