using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Data.Helpers.General
{
    /// <summary>
    /// The printer's history: one set per printed job.
    /// </summary>
    [DataContract]
    public class PrinterHistoryParameters
    {
        [DataMember]
        public List<PrinterHistoryParametersSet> PrinterHistoryParametersSetData { get; set; }

        /// <summary>
        /// A printed job: its id and end time.
        /// </summary>
        [DataContract]
        public class PrinterHistoryParametersSet
        {
            [DataMember]
            public string Id { get; set; }

            [DataMember]
            public string EndTime { get; set; }
        }
    }
}
