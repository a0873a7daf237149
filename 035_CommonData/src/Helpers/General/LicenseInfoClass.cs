/*
 * A data contract listing the model and support materials the licence allows, serialized as two
 * lists of resin descriptors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Data.Helpers.Resins;

namespace Common.Data.Helpers.General
{
    /// <summary>
    /// The materials the printer's licence allows.
    /// </summary>
    [DataContract]
    public class LicenseInfoClass
    {
        [DataMember]
        public List<MaterialResin> AvailableResins { get; set; }

        [DataMember]
        public List<SupportResin> AvailableSupports { get; set; }
    }
}
