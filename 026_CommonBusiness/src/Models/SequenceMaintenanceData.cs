/*
 * Maintenance record for a named sequence run: its id, the print and system-on times, the selected
 * channel and head, and an optional payload of typed results. The payload pairs a type name with
 * JSON text. GetPayload turns it back into a list of IMaintenanceDataBase for five known result
 * types and returns null for anything else. The value constructors mark channel and head through
 * Init. The JSON constructor takes them from the stored data instead.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;

namespace Common.Business.Models
{
    public class SequenceMaintenanceData : MaintenanceDataBase, ISequenceMaintenanceData
    {
        public SequenceMaintenanceData()
        {
            Init();
        }

        public SequenceMaintenanceData(string name, 
                                       Guid guid, 
                                       TimeSpan printTime, 
                                       TimeSpan systemOnTime) 
        {
            Name = name;
            Guid = guid;
            PrintTime = printTime;
            SystemOnTime = systemOnTime;

            Init();
        }

        /// <summary>
        /// JsonConvert builds the temporary through the public parameterless constructor, so Init
        /// runs on it first. A SelectedChannel or SelectedHead missing from the JSON therefore
        /// comes through as -1.
        /// </summary>
        public SequenceMaintenanceData(string json)
        {

            // Payload is copied too, so GetPayload on an object built from JSON returns the stored results.
            var sequenceMaintenanceData = JsonConvert.DeserializeObject<SequenceMaintenanceData>(json);
            Name = sequenceMaintenanceData.Name;
            Guid = sequenceMaintenanceData.Guid;
            PrintTime = sequenceMaintenanceData.PrintTime;
            SystemOnTime = sequenceMaintenanceData.SystemOnTime;
            SelectedChannel = sequenceMaintenanceData.SelectedChannel;
            SelectedHead = sequenceMaintenanceData.SelectedHead;
            Payload = sequenceMaintenanceData.Payload;
        }

        public string Name { get; set; }
        
        public Guid Guid { get; set; }

        public TimeSpan PrintTime { get; set; }

        public TimeSpan SystemOnTime { get; set; }

        public int SelectedChannel { get; set; }

        public int SelectedHead { get; set; }

        public Tuple<string, string> Payload { get; set; }

        // We return actual data  by executing DeserializeObject on Payload.Item2 string(JSON format), knowing that it is 
        // deserialized from Payload.Item1 string(JSON format). We have limited set of data types serialized, only ones used
        // by maintenance sequences, and all of those are classes implementing IMaintenanceDataBase.We don't return data, 
        // just reference to interface that those data implements to make usage easier. 
        public IList<IMaintenanceDataBase> GetPayload()
        {
            // A null payload returns null rather than an empty list.
            if (Payload == null)
                return null;

            // Item1 must equal exactly the Type.ToString() text of IList<T> for one of the five
            // types, in the form System.Collections.Generic.IList`1[...] with the full element
            // type name. Any other text, including a same-named type from another namespace,
            // returns null before anything is deserialized.
            if (Payload.Item1 != typeof(IList<HowCalibrationResult>).ToString() && 
                Payload.Item1 != typeof(IList<HRWMainResult>).ToString() &&
                Payload.Item1 != typeof(IList<PatternTestData>).ToString() &&
                Payload.Item1 != typeof(IList<BlockStatusData>).ToString() &&
                Payload.Item1 != typeof(IList<ChannelMrwStatus>).ToString())
                return null;

            if (Payload.Item1 == typeof(IList<HowCalibrationResult>).ToString())
            {
                // If Item2 is the JSON literal null, tmp is null and the List constructor throws
                // ArgumentNullException.
                var tmp = JsonConvert.DeserializeObject<IList<HowCalibrationResult>>(Payload.Item2);
                return new List<IMaintenanceDataBase>(tmp);
            }

            if (Payload.Item1 == typeof(IList<HRWMainResult>).ToString())
            {
                var tmp = JsonConvert.DeserializeObject<IList<HRWMainResult>>(Payload.Item2);
                return new List<IMaintenanceDataBase>(tmp);
            }

            if (Payload.Item1 == typeof(IList<PatternTestData>).ToString())
            {
                var tmp = JsonConvert.DeserializeObject<IList<PatternTestData>>(Payload.Item2);
                return new List<IMaintenanceDataBase>(tmp);
            }

            if (Payload.Item1 == typeof(IList<BlockStatusData>).ToString())
            {
                var tmp = JsonConvert.DeserializeObject<IList<BlockStatusData>>(Payload.Item2);
                return new List<IMaintenanceDataBase>(tmp);
            }

            if (Payload.Item1 == typeof(IList<ChannelMrwStatus>).ToString())
            {
                var tmp = JsonConvert.DeserializeObject<IList<ChannelMrwStatus>>(Payload.Item2);
                return new List<IMaintenanceDataBase>(tmp);
            }

            return null;
        }

        public override string DisplayData => Name;

        /// <summary>
        /// Sets both selections to -1 rather than the int default of 0.
        /// </summary>
        private void Init()
        {
            SelectedChannel = -1;
            SelectedHead = -1;
        }
    }
}
