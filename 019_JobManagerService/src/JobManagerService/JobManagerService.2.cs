using System;
using System.Runtime.Serialization;

namespace JobManagerService {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Threading.Tasks;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eErrorCode", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Enums")]
    public enum eErrorCode {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoError = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotFound = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutOfBoundary = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Invalid = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessDenied = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unsupported = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LockTimeout = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Valid = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 9,

        ERROR_CLIENT_EXCEPTION = 10,
        eErrorNotInitialized = 11,
        ERROR_JOBTOKEN_IS_PART_OF_A_DIRECT_PRINT_REQUEST = 12,
        CannotPerformOperation = 13,
        InvalidMaintenanceSequence = 14,
        NO_ERROR = NoError,
        eSuccess = NoError,
        ERROR_JOB_NOT_FOUND = NotFound,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eNodeType", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Enums")]
    public enum eNodeType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tray = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Assembly = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Model = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ePrinterStatus", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Enums")]
    public enum ePrinterStatus {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Print = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Queue = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Edit = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stop = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopping = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Finish = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archive = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Processing = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Spooling = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ready = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Scheduled = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Idle = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Update = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutOfMaterial = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unrecoverable = 16,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eResinType", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Enums")]
    public enum eResinType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RGBA = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Material = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DigitalMaterial = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Texture = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Support = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eScaleValues", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Enums")]
    public enum eScaleValues {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mm = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cm = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        M = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inch = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ft = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eTankType", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Enums")]
    public enum eTankType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Material = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Support = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Waste = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.FlagsAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="eTrayFlags", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Enums")]
    public enum eTrayFlags {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SharedTray = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RestartableTray = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SliceTray = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PffTray = 8,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eTrayState", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Enums")]
    public enum eTrayState {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Print = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Queue = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Edit = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stop = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopping = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Finish = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archive = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Processing = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Spooling = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ready = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Scheduled = 11,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eUploadFileError", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Enums")]
    public enum eUploadFileError {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoError = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GeneralError = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsufficientSpace = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MetadataFileMissing = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MetadataInvalidVersion = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MetadataInvalidPrinter = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BadRequstParameters = 6,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="JobManagerService.IPrinterService")]
    public interface IPrinterService {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/IsAlive", ReplyAction="http://tempuri.org/IPrinterService/IsAliveResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="IsAliveResult")]
        bool IsAlive();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/IsAlive", ReplyAction="http://tempuri.org/IPrinterService/IsAliveResponse")]
        System.Threading.Tasks.Task<bool> IsAliveAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetApiVersion", ReplyAction="http://tempuri.org/IPrinterService/GetApiVersionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetApiVersionResult")]
        string GetApiVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetApiVersion", ReplyAction="http://tempuri.org/IPrinterService/GetApiVersionResponse")]
        System.Threading.Tasks.Task<string> GetApiVersionAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetServerInstalledVersion", ReplyAction="http://tempuri.org/IPrinterService/GetServerInstalledVersionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetServerInstalledVersionResult")]
        string GetServerInstalledVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetServerInstalledVersion", ReplyAction="http://tempuri.org/IPrinterService/GetServerInstalledVersionResponse")]
        System.Threading.Tasks.Task<string> GetServerInstalledVersionAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/KeepAlive", ReplyAction="http://tempuri.org/IPrinterService/KeepAliveResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="KeepAliveResult")]
        JobManagerService.KeepAliveResult KeepAlive(JobManagerService.KeepAliveParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/KeepAlive", ReplyAction="http://tempuri.org/IPrinterService/KeepAliveResponse")]
        System.Threading.Tasks.Task<JobManagerService.KeepAliveResult> KeepAliveAsync(JobManagerService.KeepAliveParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterUniqueId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterUniqueIdResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetPrinterUniqueIdResult")]
        JobManagerService.GetPrinterUniqueIdResult GetPrinterUniqueId(JobManagerService.GetPrinterUniqueIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterUniqueId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterUniqueIdResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync(JobManagerService.GetPrinterUniqueIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterTypeId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterTypeIdResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetPrinterTypeIdResult")]
        JobManagerService.GetPrinterTypeIdResult GetPrinterTypeId(JobManagerService.GetPrinterTypeIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterTypeId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterTypeIdResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterTypeIdResult> GetPrinterTypeIdAsync(JobManagerService.GetPrinterTypeIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterName", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterNameResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetPrinterNameResult")]
        JobManagerService.GetPrinterNameResult GetPrinterName(JobManagerService.GetPrinterNameRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterName", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterNameResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterNameResult> GetPrinterNameAsync(JobManagerService.GetPrinterNameRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetSupportFiles", ReplyAction="http://tempuri.org/IPrinterService/GetSupportFilesResponse")]
        System.IO.Stream GetSupportFiles();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetSupportFiles", ReplyAction="http://tempuri.org/IPrinterService/GetSupportFilesResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetSupportFilesAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterFilesZippedResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetPrinterFilesZippedResult")]
        JobManagerService.GetPrinterFilesZippedResult GetPrinterFilesZipped(JobManagerService.GetPrinterFilesZippedParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterFilesZippedResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(JobManagerService.GetPrinterFilesZippedParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZippedResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetEmbeddedParametersFilesZippedResult")]
        JobManagerService.GetEmbeddedFilesZippedResult GetEmbeddedParametersFilesZipped(JobManagerService.GetEmbeddedFilesParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZippedResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetEmbeddedFilesZippedResult> GetEmbeddedParametersFilesZippedAsync(JobManagerService.GetEmbeddedFilesParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetTrayImage", ReplyAction="http://tempuri.org/IPrinterService/GetTrayImageResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetTrayImageResult")]
        JobManagerService.TrayImageResult GetTrayImage(JobManagerService.GetTrayImageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetTrayImage", ReplyAction="http://tempuri.org/IPrinterService/GetTrayImageResponse")]
        System.Threading.Tasks.Task<JobManagerService.TrayImageResult> GetTrayImageAsync(JobManagerService.GetTrayImageRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="JobManagerService.IPrinterQueue")]
    public interface IPrinterQueue {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/IsAlive", ReplyAction="http://tempuri.org/IPrinterService/IsAliveResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="IsAliveResult")]
        bool IsAlive();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/IsAlive", ReplyAction="http://tempuri.org/IPrinterService/IsAliveResponse")]
        System.Threading.Tasks.Task<bool> IsAliveAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetApiVersion", ReplyAction="http://tempuri.org/IPrinterService/GetApiVersionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetApiVersionResult")]
        string GetApiVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetApiVersion", ReplyAction="http://tempuri.org/IPrinterService/GetApiVersionResponse")]
        System.Threading.Tasks.Task<string> GetApiVersionAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetServerInstalledVersion", ReplyAction="http://tempuri.org/IPrinterService/GetServerInstalledVersionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetServerInstalledVersionResult")]
        string GetServerInstalledVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetServerInstalledVersion", ReplyAction="http://tempuri.org/IPrinterService/GetServerInstalledVersionResponse")]
        System.Threading.Tasks.Task<string> GetServerInstalledVersionAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/KeepAlive", ReplyAction="http://tempuri.org/IPrinterService/KeepAliveResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="KeepAliveResult")]
        JobManagerService.KeepAliveResult KeepAlive(JobManagerService.KeepAliveParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/KeepAlive", ReplyAction="http://tempuri.org/IPrinterService/KeepAliveResponse")]
        System.Threading.Tasks.Task<JobManagerService.KeepAliveResult> KeepAliveAsync(JobManagerService.KeepAliveParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterUniqueId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterUniqueIdResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetPrinterUniqueIdResult")]
        JobManagerService.GetPrinterUniqueIdResult GetPrinterUniqueId(JobManagerService.GetPrinterUniqueIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterUniqueId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterUniqueIdResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync(JobManagerService.GetPrinterUniqueIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterTypeId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterTypeIdResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetPrinterTypeIdResult")]
        JobManagerService.GetPrinterTypeIdResult GetPrinterTypeId(JobManagerService.GetPrinterTypeIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterTypeId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterTypeIdResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterTypeIdResult> GetPrinterTypeIdAsync(JobManagerService.GetPrinterTypeIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterName", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterNameResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetPrinterNameResult")]
        JobManagerService.GetPrinterNameResult GetPrinterName(JobManagerService.GetPrinterNameRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterName", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterNameResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterNameResult> GetPrinterNameAsync(JobManagerService.GetPrinterNameRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetSupportFiles", ReplyAction="http://tempuri.org/IPrinterService/GetSupportFilesResponse")]
        System.IO.Stream GetSupportFiles();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetSupportFiles", ReplyAction="http://tempuri.org/IPrinterService/GetSupportFilesResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetSupportFilesAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterFilesZippedResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetPrinterFilesZippedResult")]
        JobManagerService.GetPrinterFilesZippedResult GetPrinterFilesZipped(JobManagerService.GetPrinterFilesZippedParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterFilesZippedResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(JobManagerService.GetPrinterFilesZippedParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZippedResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetEmbeddedParametersFilesZippedResult")]
        JobManagerService.GetEmbeddedFilesZippedResult GetEmbeddedParametersFilesZipped(JobManagerService.GetEmbeddedFilesParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZippedResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetEmbeddedFilesZippedResult> GetEmbeddedParametersFilesZippedAsync(JobManagerService.GetEmbeddedFilesParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetTrayImage", ReplyAction="http://tempuri.org/IPrinterService/GetTrayImageResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetTrayImageResult")]
        JobManagerService.TrayImageResult GetTrayImage(JobManagerService.GetTrayImageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetTrayImage", ReplyAction="http://tempuri.org/IPrinterService/GetTrayImageResponse")]
        System.Threading.Tasks.Task<JobManagerService.TrayImageResult> GetTrayImageAsync(JobManagerService.GetTrayImageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobStop", ReplyAction="http://tempuri.org/IPrinterQueue/JobStopResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobStopResult")]
        JobManagerService.JobOperationResult JobStop(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobStop", ReplyAction="http://tempuri.org/IPrinterQueue/JobStopResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobStopAsync(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobRestart", ReplyAction="http://tempuri.org/IPrinterQueue/JobRestartResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobRestartResult")]
        JobManagerService.JobOperationResult JobRestart(JobManagerService.JobSpecificRestartParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobRestart", ReplyAction="http://tempuri.org/IPrinterQueue/JobRestartResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobRestartAsync(JobManagerService.JobSpecificRestartParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobResume", ReplyAction="http://tempuri.org/IPrinterQueue/JobResumeResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobResumeResult")]
        JobManagerService.JobOperationResult JobResume(JobManagerService.JobSpecificResumeParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobResume", ReplyAction="http://tempuri.org/IPrinterQueue/JobResumeResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobResumeAsync(JobManagerService.JobSpecificResumeParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobSetNewStartDelay", ReplyAction="http://tempuri.org/IPrinterQueue/JobSetNewStartDelayResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobSetNewStartDelayResult")]
        JobManagerService.JobOperationResult JobSetNewStartDelay(JobManagerService.JobSpecificRescheduleParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobSetNewStartDelay", ReplyAction="http://tempuri.org/IPrinterQueue/JobSetNewStartDelayResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobSetNewStartDelayAsync(JobManagerService.JobSpecificRescheduleParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobDelete", ReplyAction="http://tempuri.org/IPrinterQueue/JobDeleteResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobDeleteResult")]
        JobManagerService.JobDeleteResult JobDelete(JobManagerService.JobDeleteParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobDelete", ReplyAction="http://tempuri.org/IPrinterQueue/JobDeleteResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobDeleteResult> JobDeleteAsync(JobManagerService.JobDeleteParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobMoveUp", ReplyAction="http://tempuri.org/IPrinterQueue/JobMoveUpResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobMoveUpResult")]
        JobManagerService.JobOperationResult JobMoveUp(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobMoveUp", ReplyAction="http://tempuri.org/IPrinterQueue/JobMoveUpResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobMoveUpAsync(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobMoveDown", ReplyAction="http://tempuri.org/IPrinterQueue/JobMoveDownResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobMoveDownResult")]
        JobManagerService.JobOperationResult JobMoveDown(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobMoveDown", ReplyAction="http://tempuri.org/IPrinterQueue/JobMoveDownResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobMoveDownAsync(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobMoveTop", ReplyAction="http://tempuri.org/IPrinterQueue/JobMoveTopResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobMoveTopResult")]
        JobManagerService.JobOperationResult JobMoveTop(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobMoveTop", ReplyAction="http://tempuri.org/IPrinterQueue/JobMoveTopResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobMoveTopAsync(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobMoveBottom", ReplyAction="http://tempuri.org/IPrinterQueue/JobMoveBottomResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobMoveBottomResult")]
        JobManagerService.JobOperationResult JobMoveBottom(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/JobMoveBottom", ReplyAction="http://tempuri.org/IPrinterQueue/JobMoveBottomResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobMoveBottomAsync(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/GetJobList", ReplyAction="http://tempuri.org/IPrinterQueue/GetJobListResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetJobListResult")]
        JobManagerService.GetJobsListResult GetJobList(JobManagerService.GetJobsListParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/GetJobList", ReplyAction="http://tempuri.org/IPrinterQueue/GetJobListResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetJobsListResult> GetJobListAsync(JobManagerService.GetJobsListParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/GetJobsWithStatusList", ReplyAction="http://tempuri.org/IPrinterQueue/GetJobsWithStatusListResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetJobsWithStatusListResult")]
        JobManagerService.GetJobsListResult GetJobsWithStatusList(JobManagerService.GetJobsListParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/GetJobsWithStatusList", ReplyAction="http://tempuri.org/IPrinterQueue/GetJobsWithStatusListResponse")]
        System.Threading.Tasks.Task<JobManagerService.GetJobsListResult> GetJobsWithStatusListAsync(JobManagerService.GetJobsListParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/GetJobStatus", ReplyAction="http://tempuri.org/IPrinterQueue/GetJobStatusResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetJobStatusResult")]
        JobManagerService.JobSpoolerStatusResult GetJobStatus(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/GetJobStatus", ReplyAction="http://tempuri.org/IPrinterQueue/GetJobStatusResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobSpoolerStatusResult> GetJobStatusAsync(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/GetJobSnapshot", ReplyAction="http://tempuri.org/IPrinterQueue/GetJobSnapshotResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetJobSnapshotResult")]
        JobManagerService.JobSnapshotResult GetJobSnapshot(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/GetJobSnapshot", ReplyAction="http://tempuri.org/IPrinterQueue/GetJobSnapshotResponse")]
        System.Threading.Tasks.Task<JobManagerService.JobSnapshotResult> GetJobSnapshotAsync(JobManagerService.JobSpecificBaseParameters request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/ClearQueue", ReplyAction="http://tempuri.org/IPrinterQueue/ClearQueueResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ClearQueueResult")]
        JobManagerService.ClearQueueResult ClearQueue(JobManagerService.ClientData request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterQueue/ClearQueue", ReplyAction="http://tempuri.org/IPrinterQueue/ClearQueueResponse")]
        System.Threading.Tasks.Task<JobManagerService.ClearQueueResult> ClearQueueAsync(JobManagerService.ClientData request);
    }
}
