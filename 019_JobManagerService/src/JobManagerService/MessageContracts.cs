/*
 * WCF message contracts for the job manager service's operations. Each wrapped class puts its body
 * members inside one wrapper element named by WrapperName, in the given Order. Those names and
 * that order are part of the wire format, and both sides must agree on them. The unwrapped classes
 * have no members and stand for requests or replies whose body is empty. The upload sends its file
 * as a stream in the body and describes it in SOAP headers. The zipped-file results return a
 * stream and nothing else.
 */
namespace JobManagerService {

    /// <summary>
    /// Carries the caller's MAC address as its only body member, and KeepAliveResult answers with a
    /// single flag.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KeepAliveParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class KeepAliveParameters {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="KeepAliveResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class KeepAliveResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool isAlive;
    }

    /// <summary>
    /// Result wrappers like this one hold a single value, so the client reads the answer from that
    /// one body member.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPrinterUniqueIdResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetPrinterUniqueIdResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string uniqueId;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPrinterTypeIdResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetPrinterTypeIdResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int typeId;
    }

    /// <summary>
    /// Three body members in order: a success flag first, then the display name, then the machine
    /// name.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPrinterNameResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetPrinterNameResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool result;

        /// <summary>
        /// Order 1 puts the display name second inside the wrapper. Swapping the Order values would
        /// swap the elements on the wire.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string machineDisplayName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string machineName;
    }

    /// <summary>
    /// Sends the list of paths first and the watermark second, and GetPrinterFilesZippedResult
    /// returns a stream.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPrinterFilesZippedParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetPrinterFilesZippedParameters {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string[] pathsToCollect;

        /// <summary>
        /// The watermark is an unsigned 64-bit value, so no negative value can be sent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public ulong watermark;
    }

    /// <summary>
    /// A Stream as the only body member lets WCF stream the reply instead of buffering it, when the
    /// binding uses streamed transfer.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPrinterFilesZippedResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetPrinterFilesZippedResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream zippedResult;
    }

    /// <summary>
    /// The file count is a signed int, and this contract sets no limit on its range. It is sent
    /// before the watermark.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEmbeddedFilesParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetEmbeddedFilesParameters {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int numOfFiles;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public ulong watermark;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEmbeddedFilesZippedResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetEmbeddedFilesZippedResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream zippedResult;
    }

    /// <summary>
    /// The tray image travels as a string after a success flag. This contract does not fix how the
    /// image is encoded in that string.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="TrayImageResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class TrayImageResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool success;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string trayImage;
    }

    /// <summary>
    /// Wrapped but with no members, so the request body is an empty wrapper element. The unwrapped
    /// empty requests below send no body element at all.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetJobManagerMemoryUsageParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetJobManagerMemoryUsageParameters {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetJobManagerMemoryUsageResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetJobManagerMemoryUsageResult {
        /// <summary>
        /// The memory usage arrives as a signed 64-bit value.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public long jmMemoryUsage;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResinTankStatusParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetResinTankStatusParameters {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;
    }

    /// <summary>
    /// The tank array can come back null or empty, and a reader has to handle both.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResinTankStatusResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetResinTankStatusResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ResinTank[] resinTanks;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPffAllowedMaterialsResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetPffAllowedMaterialsResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string[] allowedMaterials;
    }

    /// <summary>
    /// A single flag says whether the operation allows it, and CheckAdvancePffResult below follows
    /// the same single-flag pattern.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckPffAllowedResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CheckPffAllowedResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool pffAllowed;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckAdvancePffResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CheckAdvancePffResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool isAdvancePff;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAvailableSlicersResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAvailableSlicersResult {
        /// <summary>
        /// The data contract serializer writes a Dictionary body member as a list of key and value
        /// pairs, here string keys with unsigned int values.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Collections.Generic.Dictionary<string, uint> availableSlicers;
    }

    /// <summary>
    /// Three members in order: the MAC address, then the archived-job count, then the snapshot
    /// flag.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetJobsListParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetJobsListParameters {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;

        /// <summary>
        /// Nullable, so the caller can send null here and not a count.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Nullable<int> numberOfArchivedJobs;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public bool fetchSnapshots;
    }

    /// <summary>
    /// The jobs are JobDescriptorExtern values, the same descriptor type the adapter tests pass to
    /// BuildJobData.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetJobsListResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetJobsListResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public JobDescriptorExtern[] jobs;
    }

    /// <summary>
    /// The status is a JobStatusExtern, the type whose slice counts the adapter copies into job
    /// data.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="JobSpoolerStatusResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class JobSpoolerStatusResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public JobStatusExtern status;
    }

    /// <summary>
    /// The snapshot is a JobSnapshotStream. The adapter tests expect the bytes in its Stream to
    /// become the job's Base64 image.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="JobSnapshotResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class JobSnapshotResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public JobSnapshotStream snapshot;
    }

    /// <summary>
    /// Wraps only a MAC address, for operations that need nothing else from the caller.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ClientData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ClientData {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;
    }

    /// <summary>
    /// The outcome is an eErrorCode value, not a boolean, so callers compare it against that enum.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ClearQueueResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ClearQueueResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public eErrorCode result;
    }

    /// <summary>
    /// Names the job by token first, then gives the new start time as a signed int, then the MAC
    /// address.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="JobSpecificRescheduleParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class JobSpecificRescheduleParameters {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string jobToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int newStartTime;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string macAddress;
    }

    /// <summary>
    /// Here the MAC address comes first and the job id second, the reverse of the reschedule order
    /// above.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="JobDeleteParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class JobDeleteParameters {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string jobId;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="JobDeleteResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class JobDeleteResult {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public eErrorCode result;
    }

    /// <summary>
    /// WCF streaming allows only the Stream in the body, so the checksum, name, size, type key and
    /// MAC address travel as SOAP headers.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadFileParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UploadFileParameters {
        /// <summary>
        /// Headers have no Order and are matched by name and namespace, so renaming one breaks the
        /// match with peers that use the old name.
        /// </summary>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string fileCheckSum;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string fileName;

        /// <summary>
        /// The size is a signed 64-bit header, sent separately from the stream itself.
        /// </summary>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long fileSize;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string fileTypeKey;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string macAddress;

        /// <summary>
        /// The body stream is read once from start to end, and the headers are already available
        /// before it is read.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream fileStream;
    }

    /// <summary>
    /// With IsWrapped false and no members, the message has an empty body, so these operations take
    /// no arguments.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetPrinterUniqueIdRequest {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetPrinterTypeIdRequest {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetPrinterNameRequest {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetTrayImageRequest {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetPffAllowedMaterialsRequest {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class CheckPffAllowedRequest {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class CheckIsAdvancePffRequest {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetAvailableSlicersRequest {
    }

    /// <summary>
    /// An unwrapped empty class used as a response: the reply carries no content.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UpgradeJMVersionResponse {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetPrinterStatusRequest {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetPrinterErrorsRequest {
    }
}
