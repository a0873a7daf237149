/*
 * Answer of ReadEmbeddedParameters, sending one EmbeddedParameters object as "emParams", although
 * the property is named EMParameters.
 */
using System.ServiceModel;
using Common.Data.Helpers.General;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of ReadEmbeddedParameters.
    /// </summary>
    [MessageContract]
    public class ReadEmbeddedParametersResult
    {
        [MessageBodyMember(Name = "emParams")]
        public EmbeddedParameters EMParameters { get; set; }
    }
}
