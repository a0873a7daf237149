namespace JobManagerService;

[System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="JobManagerService.IPrinterConnectivity")]
public interface IPrinterConnectivity
{
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/IsAlive", ReplyAction="http://tempuri.org/IPrinterService/IsAliveResponse")]
    bool IsAlive();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/IsAlive", ReplyAction="http://tempuri.org/IPrinterService/IsAliveResponse")]
    System.Threading.Tasks.Task<bool> IsAliveAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetApiVersion", ReplyAction="http://tempuri.org/IPrinterService/GetApiVersionResponse")]
    string GetApiVersion();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetApiVersion", ReplyAction="http://tempuri.org/IPrinterService/GetApiVersionResponse")]
    System.Threading.Tasks.Task<string> GetApiVersionAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetServerInstalledVersion", ReplyAction="http://tempuri.org/IPrinterService/GetServerInstalledVersionResponse")]
    string GetServerInstalledVersion();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetServerInstalledVersion", ReplyAction="http://tempuri.org/IPrinterService/GetServerInstalledVersionResponse")]
    System.Threading.Tasks.Task<string> GetServerInstalledVersionAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/KeepAlive", ReplyAction="http://tempuri.org/IPrinterService/KeepAliveResponse")]
    KeepAliveResult KeepAlive(KeepAliveParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/KeepAlive", ReplyAction="http://tempuri.org/IPrinterService/KeepAliveResponse")]
    System.Threading.Tasks.Task<KeepAliveResult> KeepAliveAsync(KeepAliveParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterUniqueId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterUniqueIdResponse")]
    GetPrinterUniqueIdResult GetPrinterUniqueId(GetPrinterUniqueIdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterUniqueId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterUniqueIdResponse")]
    System.Threading.Tasks.Task<GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync(GetPrinterUniqueIdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterTypeId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterTypeIdResponse")]
    GetPrinterTypeIdResult GetPrinterTypeId(GetPrinterTypeIdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterTypeId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterTypeIdResponse")]
    System.Threading.Tasks.Task<GetPrinterTypeIdResult> GetPrinterTypeIdAsync(GetPrinterTypeIdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterName", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterNameResponse")]
    GetPrinterNameResult GetPrinterName(GetPrinterNameRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterName", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterNameResponse")]
    System.Threading.Tasks.Task<GetPrinterNameResult> GetPrinterNameAsync(GetPrinterNameRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetSupportFiles", ReplyAction="http://tempuri.org/IPrinterService/GetSupportFilesResponse")]
    System.IO.Stream GetSupportFiles();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetSupportFiles", ReplyAction="http://tempuri.org/IPrinterService/GetSupportFilesResponse")]
    System.Threading.Tasks.Task<System.IO.Stream> GetSupportFilesAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterFilesZippedResponse")]
    GetPrinterFilesZippedResult GetPrinterFilesZipped(GetPrinterFilesZippedParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterFilesZippedResponse")]
    System.Threading.Tasks.Task<GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(GetPrinterFilesZippedParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZippedResponse")]
    GetEmbeddedFilesZippedResult GetEmbeddedParametersFilesZipped(GetEmbeddedFilesParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZippedResponse")]
    System.Threading.Tasks.Task<GetEmbeddedFilesZippedResult> GetEmbeddedParametersFilesZippedAsync(GetEmbeddedFilesParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetTrayImage", ReplyAction="http://tempuri.org/IPrinterService/GetTrayImageResponse")]
    TrayImageResult GetTrayImage(GetTrayImageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetTrayImage", ReplyAction="http://tempuri.org/IPrinterService/GetTrayImageResponse")]
    System.Threading.Tasks.Task<TrayImageResult> GetTrayImageAsync(GetTrayImageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetJobManagerMemoryUsage", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetJobManagerMemoryUsageResponse")]
    GetJobManagerMemoryUsageResult GetJobManagerMemoryUsage(GetJobManagerMemoryUsageParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetJobManagerMemoryUsage", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetJobManagerMemoryUsageResponse")]
    System.Threading.Tasks.Task<GetJobManagerMemoryUsageResult> GetJobManagerMemoryUsageAsync(GetJobManagerMemoryUsageParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetResinTanksStatus", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetResinTanksStatusResponse")]
    GetResinTankStatusResult GetResinTanksStatus(GetResinTankStatusParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetResinTanksStatus", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetResinTanksStatusResponse")]
    System.Threading.Tasks.Task<GetResinTankStatusResult> GetResinTanksStatusAsync(GetResinTankStatusParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetPffAllowedMaterials", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetPffAllowedMaterialsResponse")]
    GetPffAllowedMaterialsResult GetPffAllowedMaterials(GetPffAllowedMaterialsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetPffAllowedMaterials", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetPffAllowedMaterialsResponse")]
    System.Threading.Tasks.Task<GetPffAllowedMaterialsResult> GetPffAllowedMaterialsAsync(GetPffAllowedMaterialsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/CheckPffAllowed", ReplyAction="http://tempuri.org/IPrinterConnectivity/CheckPffAllowedResponse")]
    CheckPffAllowedResult CheckPffAllowed(CheckPffAllowedRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/CheckPffAllowed", ReplyAction="http://tempuri.org/IPrinterConnectivity/CheckPffAllowedResponse")]
    System.Threading.Tasks.Task<CheckPffAllowedResult> CheckPffAllowedAsync(CheckPffAllowedRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/CheckIsAdvancePff", ReplyAction="http://tempuri.org/IPrinterConnectivity/CheckIsAdvancePffResponse")]
    CheckAdvancePffResult CheckIsAdvancePff(CheckIsAdvancePffRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/CheckIsAdvancePff", ReplyAction="http://tempuri.org/IPrinterConnectivity/CheckIsAdvancePffResponse")]
    System.Threading.Tasks.Task<CheckAdvancePffResult> CheckIsAdvancePffAsync(CheckIsAdvancePffRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetAvailableSlicers", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetAvailableSlicersResponse")]
    GetAvailableSlicersResult GetAvailableSlicers(GetAvailableSlicersRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetAvailableSlicers", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetAvailableSlicersResponse")]
    System.Threading.Tasks.Task<GetAvailableSlicersResult> GetAvailableSlicersAsync(GetAvailableSlicersRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/CreateTray", ReplyAction="http://tempuri.org/IPrinterConnectivity/CreateTrayResponse")]
    CreateTrayResult CreateTray(CreateTrayParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/CreateTray", ReplyAction="http://tempuri.org/IPrinterConnectivity/CreateTrayResponse")]
    System.Threading.Tasks.Task<CreateTrayResult> CreateTrayAsync(CreateTrayParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/BuildTrayFromFile", ReplyAction="http://tempuri.org/IPrinterConnectivity/BuildTrayFromFileResponse")]
    BasicOperationResult BuildTrayFromFile(BuildTrayBasicParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/BuildTrayFromFile", ReplyAction="http://tempuri.org/IPrinterConnectivity/BuildTrayFromFileResponse")]
    System.Threading.Tasks.Task<BasicOperationResult> BuildTrayFromFileAsync(BuildTrayBasicParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/UpgradeJMVersion", ReplyAction="http://tempuri.org/IPrinterConnectivity/UpgradeJMVersionResponse")]
    UpgradeJMVersionResponse UpgradeJMVersion(UpgradeJMVersionParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/UpgradeJMVersion", ReplyAction="http://tempuri.org/IPrinterConnectivity/UpgradeJMVersionResponse")]
    System.Threading.Tasks.Task<UpgradeJMVersionResponse> UpgradeJMVersionAsync(UpgradeJMVersionParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/Build", ReplyAction="http://tempuri.org/IPrinterConnectivity/BuildResponse")]
    BuildResult Build(BuildParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/Build", ReplyAction="http://tempuri.org/IPrinterConnectivity/BuildResponse")]
    System.Threading.Tasks.Task<BuildResult> BuildAsync(BuildParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/UploadFile", ReplyAction="http://tempuri.org/IPrinterConnectivity/UploadFileResponse")]
    UploadFileResult UploadFile(UploadFileParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/UploadFile", ReplyAction="http://tempuri.org/IPrinterConnectivity/UploadFileResponse")]
    System.Threading.Tasks.Task<UploadFileResult> UploadFileAsync(UploadFileParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/UploadFromUSB", ReplyAction="http://tempuri.org/IPrinterConnectivity/UploadFromUSBResponse")]
    UploadFileResult UploadFromUSB(UploadFromUSBParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/UploadFromUSB", ReplyAction="http://tempuri.org/IPrinterConnectivity/UploadFromUSBResponse")]
    System.Threading.Tasks.Task<UploadFileResult> UploadFromUSBAsync(UploadFromUSBParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetPrinterStatus", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetPrinterStatusResponse")]
    PrinterStatusResult GetPrinterStatus(GetPrinterStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetPrinterStatus", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetPrinterStatusResponse")]
    System.Threading.Tasks.Task<PrinterStatusResult> GetPrinterStatusAsync(GetPrinterStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetPrinterStatusAndQueue", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetPrinterStatusAndQueueResponse")]
    PrinterStatusAndQueueResult GetPrinterStatusAndQueue(GetPrinterStatusAndQueueParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetPrinterStatusAndQueue", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetPrinterStatusAndQueueResponse")]
    System.Threading.Tasks.Task<PrinterStatusAndQueueResult> GetPrinterStatusAndQueueAsync(GetPrinterStatusAndQueueParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetPrinterErrors", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetPrinterErrorsResponse")]
    GetPrinterErrorsResult GetPrinterErrors(GetPrinterErrorsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/GetPrinterErrors", ReplyAction="http://tempuri.org/IPrinterConnectivity/GetPrinterErrorsResponse")]
    System.Threading.Tasks.Task<GetPrinterErrorsResult> GetPrinterErrorsAsync(GetPrinterErrorsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/SetTimedLicense", ReplyAction="http://tempuri.org/IPrinterConnectivity/SetTimedLicenseResponse")]
    bool SetTimedLicense(bool OnOff);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterConnectivity/SetTimedLicense", ReplyAction="http://tempuri.org/IPrinterConnectivity/SetTimedLicenseResponse")]
    System.Threading.Tasks.Task<bool> SetTimedLicenseAsync(bool OnOff);
}

[System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="JobManagerService.IPrinterData")]
public interface IPrinterData
{
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/IsAlive", ReplyAction="http://tempuri.org/IPrinterService/IsAliveResponse")]
    bool IsAlive();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/IsAlive", ReplyAction="http://tempuri.org/IPrinterService/IsAliveResponse")]
    System.Threading.Tasks.Task<bool> IsAliveAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetApiVersion", ReplyAction="http://tempuri.org/IPrinterService/GetApiVersionResponse")]
    string GetApiVersion();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetApiVersion", ReplyAction="http://tempuri.org/IPrinterService/GetApiVersionResponse")]
    System.Threading.Tasks.Task<string> GetApiVersionAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetServerInstalledVersion", ReplyAction="http://tempuri.org/IPrinterService/GetServerInstalledVersionResponse")]
    string GetServerInstalledVersion();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetServerInstalledVersion", ReplyAction="http://tempuri.org/IPrinterService/GetServerInstalledVersionResponse")]
    System.Threading.Tasks.Task<string> GetServerInstalledVersionAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/KeepAlive", ReplyAction="http://tempuri.org/IPrinterService/KeepAliveResponse")]
    KeepAliveResult KeepAlive(KeepAliveParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/KeepAlive", ReplyAction="http://tempuri.org/IPrinterService/KeepAliveResponse")]
    System.Threading.Tasks.Task<KeepAliveResult> KeepAliveAsync(KeepAliveParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterUniqueId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterUniqueIdResponse")]
    GetPrinterUniqueIdResult GetPrinterUniqueId(GetPrinterUniqueIdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterUniqueId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterUniqueIdResponse")]
    System.Threading.Tasks.Task<GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync(GetPrinterUniqueIdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterTypeId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterTypeIdResponse")]
    GetPrinterTypeIdResult GetPrinterTypeId(GetPrinterTypeIdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterTypeId", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterTypeIdResponse")]
    System.Threading.Tasks.Task<GetPrinterTypeIdResult> GetPrinterTypeIdAsync(GetPrinterTypeIdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterName", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterNameResponse")]
    GetPrinterNameResult GetPrinterName(GetPrinterNameRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterName", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterNameResponse")]
    System.Threading.Tasks.Task<GetPrinterNameResult> GetPrinterNameAsync(GetPrinterNameRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetSupportFiles", ReplyAction="http://tempuri.org/IPrinterService/GetSupportFilesResponse")]
    System.IO.Stream GetSupportFiles();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetSupportFiles", ReplyAction="http://tempuri.org/IPrinterService/GetSupportFilesResponse")]
    System.Threading.Tasks.Task<System.IO.Stream> GetSupportFilesAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterFilesZippedResponse")]
    GetPrinterFilesZippedResult GetPrinterFilesZipped(GetPrinterFilesZippedParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetPrinterFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetPrinterFilesZippedResponse")]
    System.Threading.Tasks.Task<GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(GetPrinterFilesZippedParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZippedResponse")]
    GetEmbeddedFilesZippedResult GetEmbeddedParametersFilesZipped(GetEmbeddedFilesParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZipped", ReplyAction="http://tempuri.org/IPrinterService/GetEmbeddedParametersFilesZippedResponse")]
    System.Threading.Tasks.Task<GetEmbeddedFilesZippedResult> GetEmbeddedParametersFilesZippedAsync(GetEmbeddedFilesParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetTrayImage", ReplyAction="http://tempuri.org/IPrinterService/GetTrayImageResponse")]
    TrayImageResult GetTrayImage(GetTrayImageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterService/GetTrayImage", ReplyAction="http://tempuri.org/IPrinterService/GetTrayImageResponse")]
    System.Threading.Tasks.Task<TrayImageResult> GetTrayImageAsync(GetTrayImageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/GetPrinterCustomValues", ReplyAction="http://tempuri.org/IPrinterData/GetPrinterCustomValuesResponse")]
    GetPrinterCustomValuesResult GetPrinterCustomValues(GetPrinterCustomValuesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/GetPrinterCustomValues", ReplyAction="http://tempuri.org/IPrinterData/GetPrinterCustomValuesResponse")]
    System.Threading.Tasks.Task<GetPrinterCustomValuesResult> GetPrinterCustomValuesAsync(GetPrinterCustomValuesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/ReadEmbeddedParameters", ReplyAction="http://tempuri.org/IPrinterData/ReadEmbeddedParametersResponse")]
    ReadEmbeddedParametersResult ReadEmbeddedParameters(ReadEmbeddedParametersParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/ReadEmbeddedParameters", ReplyAction="http://tempuri.org/IPrinterData/ReadEmbeddedParametersResponse")]
    System.Threading.Tasks.Task<ReadEmbeddedParametersResult> ReadEmbeddedParametersAsync(ReadEmbeddedParametersParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/ReadLicenseInfo", ReplyAction="http://tempuri.org/IPrinterData/ReadLicenseInfoResponse")]
    ReadLicenseInfoResult ReadLicenseInfo(ReadLicenseInfoParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/ReadLicenseInfo", ReplyAction="http://tempuri.org/IPrinterData/ReadLicenseInfoResponse")]
    System.Threading.Tasks.Task<ReadLicenseInfoResult> ReadLicenseInfoAsync(ReadLicenseInfoParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/ReadPrinterHistoryData", ReplyAction="http://tempuri.org/IPrinterData/ReadPrinterHistoryDataResponse")]
    ReadPrinterHistoryResult ReadPrinterHistoryData(ReadPrinterHistoryParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/ReadPrinterHistoryData", ReplyAction="http://tempuri.org/IPrinterData/ReadPrinterHistoryDataResponse")]
    System.Threading.Tasks.Task<ReadPrinterHistoryResult> ReadPrinterHistoryDataAsync(ReadPrinterHistoryParameters request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/ReadPrinetrProperties", ReplyAction="http://tempuri.org/IPrinterData/ReadPrinetrPropertiesResponse")]
    ReadPrinetrPropertiesResult ReadPrinetrProperties(ReadPrinetrPropertiesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPrinterData/ReadPrinetrProperties", ReplyAction="http://tempuri.org/IPrinterData/ReadPrinetrPropertiesResponse")]
    System.Threading.Tasks.Task<ReadPrinetrPropertiesResult> ReadPrinetrPropertiesAsync(ReadPrinetrPropertiesRequest request);
}
