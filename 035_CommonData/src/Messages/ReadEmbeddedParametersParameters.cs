/*
 * Request body of ReadEmbeddedParameters, sending macAddress first and then JobTypeId.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of ReadEmbeddedParameters.
    /// </summary>
    [MessageContract]
    public class ReadEmbeddedParametersParameters
    {
        [MessageBodyMember(Name = "macAddress", Order = 0)]
        public string MacAddress { get; set; }

        /// <summary>
        /// No Name is given here, so WCF uses the property name JobTypeId as the body member name.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public int JobTypeId { get; set; }
    }
}
