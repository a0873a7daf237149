using System.Runtime.Serialization;

namespace Common.Data.Helpers.General
{
    /// <summary>
    /// Parameters read from the printer's embedded controller.
    /// </summary>
    [DataContract]
    public class EmbeddedParameters
    {
        [DataMember]
        public string EmbeddedIpAddress { get; set; }

        [DataMember]
        public string Version { get; set; }
    }
}
