using System.ServiceModel;
using Common.Data.Enums;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of UploadFromUSB: the token of the uploaded file.
    /// </summary>
    [MessageContract]
    public class UploadFileResult
    {
        [MessageBodyMember(Name = "errorCode", Order = 0)]
        public eUploadFileError ErrorCode { get; set; }

        [MessageBodyMember(Name = "fileToken", Order = 1)]
        public string FileToken { get; set; }

        [MessageBodyMember(Name = "operationSucceeded", Order = 2)]
        public bool OperationSucceeded { get; set; }
    }
}
