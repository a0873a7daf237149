using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of UploadFromUSB: the path of the file to load.
    /// </summary>
    [MessageContract]
    public class UploadFromUSBParameters
    {
        [MessageBodyMember(Name = "objzfPath")]
        public string ObjzfPath { get; set; }
    }
}
