namespace JobManagerService {
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    public class PrinterConnectivityClient : System.ServiceModel.ClientBase<IPrinterConnectivity>, IPrinterConnectivity {
        
        public PrinterConnectivityClient() : 
                base(GetDefaultBinding(), GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IPrinterConnectivity.ToString();
        }
        
        public PrinterConnectivityClient(EndpointConfiguration endpointConfiguration) : 
                base(GetBindingForEndpoint(endpointConfiguration), GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterConnectivityClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterConnectivityClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterConnectivityClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public bool IsAlive() {
            return base.Channel.IsAlive();
        }
        
        public System.Threading.Tasks.Task<bool> IsAliveAsync() {
            return base.Channel.IsAliveAsync();
        }
        
        public string GetApiVersion() {
            return base.Channel.GetApiVersion();
        }
        
        public System.Threading.Tasks.Task<string> GetApiVersionAsync() {
            return base.Channel.GetApiVersionAsync();
        }
        
        public string GetServerInstalledVersion() {
            return base.Channel.GetServerInstalledVersion();
        }
        
        public System.Threading.Tasks.Task<string> GetServerInstalledVersionAsync() {
            return base.Channel.GetServerInstalledVersionAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        KeepAliveResult IPrinterConnectivity.KeepAlive(KeepAliveParameters request) {
            return base.Channel.KeepAlive(request);
        }
        
        public bool KeepAlive(string macAddress) {
            KeepAliveParameters inValue = new KeepAliveParameters();
            inValue.macAddress = macAddress;
            KeepAliveResult retVal = ((IPrinterConnectivity)(this)).KeepAlive(inValue);
            return retVal.isAlive;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<KeepAliveResult> IPrinterConnectivity.KeepAliveAsync(KeepAliveParameters request) {
            return base.Channel.KeepAliveAsync(request);
        }
        
        public System.Threading.Tasks.Task<KeepAliveResult> KeepAliveAsync(string macAddress) {
            KeepAliveParameters inValue = new KeepAliveParameters();
            inValue.macAddress = macAddress;
            return ((IPrinterConnectivity)(this)).KeepAliveAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrinterUniqueIdResult IPrinterConnectivity.GetPrinterUniqueId(GetPrinterUniqueIdRequest request) {
            return base.Channel.GetPrinterUniqueId(request);
        }
        
        public string GetPrinterUniqueId() {
            GetPrinterUniqueIdRequest inValue = new GetPrinterUniqueIdRequest();
            GetPrinterUniqueIdResult retVal = ((IPrinterConnectivity)(this)).GetPrinterUniqueId(inValue);
            return retVal.uniqueId;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPrinterUniqueIdResult> IPrinterConnectivity.GetPrinterUniqueIdAsync(GetPrinterUniqueIdRequest request) {
            return base.Channel.GetPrinterUniqueIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync() {
            GetPrinterUniqueIdRequest inValue = new GetPrinterUniqueIdRequest();
            return ((IPrinterConnectivity)(this)).GetPrinterUniqueIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrinterTypeIdResult IPrinterConnectivity.GetPrinterTypeId(GetPrinterTypeIdRequest request) {
            return base.Channel.GetPrinterTypeId(request);
        }
        
        public int GetPrinterTypeId() {
            GetPrinterTypeIdRequest inValue = new GetPrinterTypeIdRequest();
            GetPrinterTypeIdResult retVal = ((IPrinterConnectivity)(this)).GetPrinterTypeId(inValue);
            return retVal.typeId;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPrinterTypeIdResult> IPrinterConnectivity.GetPrinterTypeIdAsync(GetPrinterTypeIdRequest request) {
            return base.Channel.GetPrinterTypeIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPrinterTypeIdResult> GetPrinterTypeIdAsync() {
            GetPrinterTypeIdRequest inValue = new GetPrinterTypeIdRequest();
            return ((IPrinterConnectivity)(this)).GetPrinterTypeIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrinterNameResult IPrinterConnectivity.GetPrinterName(GetPrinterNameRequest request) {
            return base.Channel.GetPrinterName(request);
        }
        
        public bool GetPrinterName(out string machineDisplayName, out string machineName) {
            GetPrinterNameRequest inValue = new GetPrinterNameRequest();
            GetPrinterNameResult retVal = ((IPrinterConnectivity)(this)).GetPrinterName(inValue);
            machineDisplayName = retVal.machineDisplayName;
            machineName = retVal.machineName;
            return retVal.result;
        }
        
        public System.Threading.Tasks.Task<GetPrinterNameResult> GetPrinterNameAsync(GetPrinterNameRequest request) {
            return base.Channel.GetPrinterNameAsync(request);
        }
        
        public System.IO.Stream GetSupportFiles() {
            return base.Channel.GetSupportFiles();
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetSupportFilesAsync() {
            return base.Channel.GetSupportFilesAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrinterFilesZippedResult IPrinterConnectivity.GetPrinterFilesZipped(GetPrinterFilesZippedParameters request) {
            return base.Channel.GetPrinterFilesZipped(request);
        }
        
        public System.IO.Stream GetPrinterFilesZipped(string[] pathsToCollect, ulong watermark) {
            GetPrinterFilesZippedParameters inValue = new GetPrinterFilesZippedParameters();
            inValue.pathsToCollect = pathsToCollect;
            inValue.watermark = watermark;
            GetPrinterFilesZippedResult retVal = ((IPrinterConnectivity)(this)).GetPrinterFilesZipped(inValue);
            return retVal.zippedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPrinterFilesZippedResult> IPrinterConnectivity.GetPrinterFilesZippedAsync(GetPrinterFilesZippedParameters request) {
            return base.Channel.GetPrinterFilesZippedAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(string[] pathsToCollect, ulong watermark) {
            GetPrinterFilesZippedParameters inValue = new GetPrinterFilesZippedParameters();
            inValue.pathsToCollect = pathsToCollect;
            inValue.watermark = watermark;
            return ((IPrinterConnectivity)(this)).GetPrinterFilesZippedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEmbeddedFilesZippedResult IPrinterConnectivity.GetEmbeddedParametersFilesZipped(GetEmbeddedFilesParameters request) {
            return base.Channel.GetEmbeddedParametersFilesZipped(request);
        }
        
        public System.IO.Stream GetEmbeddedParametersFilesZipped(int numOfFiles, ulong watermark) {
            GetEmbeddedFilesParameters inValue = new GetEmbeddedFilesParameters();
            inValue.numOfFiles = numOfFiles;
            inValue.watermark = watermark;
            GetEmbeddedFilesZippedResult retVal = ((IPrinterConnectivity)(this)).GetEmbeddedParametersFilesZipped(inValue);
            return retVal.zippedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetEmbeddedFilesZippedResult> IPrinterConnectivity.GetEmbeddedParametersFilesZippedAsync(GetEmbeddedFilesParameters request) {
            return base.Channel.GetEmbeddedParametersFilesZippedAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEmbeddedFilesZippedResult> GetEmbeddedParametersFilesZippedAsync(int numOfFiles, ulong watermark) {
            GetEmbeddedFilesParameters inValue = new GetEmbeddedFilesParameters();
            inValue.numOfFiles = numOfFiles;
            inValue.watermark = watermark;
            return ((IPrinterConnectivity)(this)).GetEmbeddedParametersFilesZippedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrayImageResult IPrinterConnectivity.GetTrayImage(GetTrayImageRequest request) {
            return base.Channel.GetTrayImage(request);
        }
        
        public bool GetTrayImage(out string trayImage) {
            GetTrayImageRequest inValue = new GetTrayImageRequest();
            TrayImageResult retVal = ((IPrinterConnectivity)(this)).GetTrayImage(inValue);
            trayImage = retVal.trayImage;
            return retVal.success;
        }
        
        public System.Threading.Tasks.Task<TrayImageResult> GetTrayImageAsync(GetTrayImageRequest request) {
            return base.Channel.GetTrayImageAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetJobManagerMemoryUsageResult IPrinterConnectivity.GetJobManagerMemoryUsage(GetJobManagerMemoryUsageParameters request) {
            return base.Channel.GetJobManagerMemoryUsage(request);
        }
        
        public long GetJobManagerMemoryUsage() {
            GetJobManagerMemoryUsageParameters inValue = new GetJobManagerMemoryUsageParameters();
            GetJobManagerMemoryUsageResult retVal = ((IPrinterConnectivity)(this)).GetJobManagerMemoryUsage(inValue);
            return retVal.jmMemoryUsage;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetJobManagerMemoryUsageResult> IPrinterConnectivity.GetJobManagerMemoryUsageAsync(GetJobManagerMemoryUsageParameters request) {
            return base.Channel.GetJobManagerMemoryUsageAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetJobManagerMemoryUsageResult> GetJobManagerMemoryUsageAsync() {
            GetJobManagerMemoryUsageParameters inValue = new GetJobManagerMemoryUsageParameters();
            return ((IPrinterConnectivity)(this)).GetJobManagerMemoryUsageAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetResinTankStatusResult IPrinterConnectivity.GetResinTanksStatus(GetResinTankStatusParameters request) {
            return base.Channel.GetResinTanksStatus(request);
        }
        
        public ResinTank[] GetResinTanksStatus(string macAddress) {
            GetResinTankStatusParameters inValue = new GetResinTankStatusParameters();
            inValue.macAddress = macAddress;
            GetResinTankStatusResult retVal = ((IPrinterConnectivity)(this)).GetResinTanksStatus(inValue);
            return retVal.resinTanks;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetResinTankStatusResult> IPrinterConnectivity.GetResinTanksStatusAsync(GetResinTankStatusParameters request) {
            return base.Channel.GetResinTanksStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetResinTankStatusResult> GetResinTanksStatusAsync(string macAddress) {
            GetResinTankStatusParameters inValue = new GetResinTankStatusParameters();
            inValue.macAddress = macAddress;
            return ((IPrinterConnectivity)(this)).GetResinTanksStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPffAllowedMaterialsResult IPrinterConnectivity.GetPffAllowedMaterials(GetPffAllowedMaterialsRequest request) {
            return base.Channel.GetPffAllowedMaterials(request);
        }
        
        public string[] GetPffAllowedMaterials() {
            GetPffAllowedMaterialsRequest inValue = new GetPffAllowedMaterialsRequest();
            GetPffAllowedMaterialsResult retVal = ((IPrinterConnectivity)(this)).GetPffAllowedMaterials(inValue);
            return retVal.allowedMaterials;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPffAllowedMaterialsResult> IPrinterConnectivity.GetPffAllowedMaterialsAsync(GetPffAllowedMaterialsRequest request) {
            return base.Channel.GetPffAllowedMaterialsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPffAllowedMaterialsResult> GetPffAllowedMaterialsAsync() {
            GetPffAllowedMaterialsRequest inValue = new GetPffAllowedMaterialsRequest();
            return ((IPrinterConnectivity)(this)).GetPffAllowedMaterialsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckPffAllowedResult IPrinterConnectivity.CheckPffAllowed(CheckPffAllowedRequest request) {
            return base.Channel.CheckPffAllowed(request);
        }
        
        public bool CheckPffAllowed() {
            CheckPffAllowedRequest inValue = new CheckPffAllowedRequest();
            CheckPffAllowedResult retVal = ((IPrinterConnectivity)(this)).CheckPffAllowed(inValue);
            return retVal.pffAllowed;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CheckPffAllowedResult> IPrinterConnectivity.CheckPffAllowedAsync(CheckPffAllowedRequest request) {
            return base.Channel.CheckPffAllowedAsync(request);
        }
        
        public System.Threading.Tasks.Task<CheckPffAllowedResult> CheckPffAllowedAsync() {
            CheckPffAllowedRequest inValue = new CheckPffAllowedRequest();
            return ((IPrinterConnectivity)(this)).CheckPffAllowedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckAdvancePffResult IPrinterConnectivity.CheckIsAdvancePff(CheckIsAdvancePffRequest request) {
            return base.Channel.CheckIsAdvancePff(request);
        }
        
        public bool CheckIsAdvancePff() {
            CheckIsAdvancePffRequest inValue = new CheckIsAdvancePffRequest();
            CheckAdvancePffResult retVal = ((IPrinterConnectivity)(this)).CheckIsAdvancePff(inValue);
            return retVal.isAdvancePff;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CheckAdvancePffResult> IPrinterConnectivity.CheckIsAdvancePffAsync(CheckIsAdvancePffRequest request) {
            return base.Channel.CheckIsAdvancePffAsync(request);
        }
        
        public System.Threading.Tasks.Task<CheckAdvancePffResult> CheckIsAdvancePffAsync() {
            CheckIsAdvancePffRequest inValue = new CheckIsAdvancePffRequest();
            return ((IPrinterConnectivity)(this)).CheckIsAdvancePffAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAvailableSlicersResult IPrinterConnectivity.GetAvailableSlicers(GetAvailableSlicersRequest request) {
            return base.Channel.GetAvailableSlicers(request);
        }
        
        public System.Collections.Generic.Dictionary<string, uint> GetAvailableSlicers() {
            GetAvailableSlicersRequest inValue = new GetAvailableSlicersRequest();
            GetAvailableSlicersResult retVal = ((IPrinterConnectivity)(this)).GetAvailableSlicers(inValue);
            return retVal.availableSlicers;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAvailableSlicersResult> IPrinterConnectivity.GetAvailableSlicersAsync(GetAvailableSlicersRequest request) {
            return base.Channel.GetAvailableSlicersAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAvailableSlicersResult> GetAvailableSlicersAsync() {
            GetAvailableSlicersRequest inValue = new GetAvailableSlicersRequest();
            return ((IPrinterConnectivity)(this)).GetAvailableSlicersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateTrayResult IPrinterConnectivity.CreateTray(CreateTrayParameters request) {
            return base.Channel.CreateTray(request);
        }
        
        public TrayNode CreateTray(string macAddress, string trayToken, int printingMode, string hostName, bool isEmptyTray, string trayName, int trayFlags, int printStartDelaySeconds, float WasteEstimationInGrams, int numberOfCopies) {
            CreateTrayParameters inValue = new CreateTrayParameters();
            inValue.macAddress = macAddress;
            inValue.trayToken = trayToken;
            inValue.printingMode = printingMode;
            inValue.hostName = hostName;
            inValue.isEmptyTray = isEmptyTray;
            inValue.trayName = trayName;
            inValue.trayFlags = trayFlags;
            inValue.printStartDelaySeconds = printStartDelaySeconds;
            inValue.WasteEstimationInGrams = WasteEstimationInGrams;
            inValue.numberOfCopies = numberOfCopies;
            CreateTrayResult retVal = ((IPrinterConnectivity)(this)).CreateTray(inValue);
            return retVal.tray;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateTrayResult> IPrinterConnectivity.CreateTrayAsync(CreateTrayParameters request) {
            return base.Channel.CreateTrayAsync(request);
        }
        
        public System.Threading.Tasks.Task<CreateTrayResult> CreateTrayAsync(string macAddress, string trayToken, int printingMode, string hostName, bool isEmptyTray, string trayName, int trayFlags, int printStartDelaySeconds, float WasteEstimationInGrams, int numberOfCopies) {
            CreateTrayParameters inValue = new CreateTrayParameters();
            inValue.macAddress = macAddress;
            inValue.trayToken = trayToken;
            inValue.printingMode = printingMode;
            inValue.hostName = hostName;
            inValue.isEmptyTray = isEmptyTray;
            inValue.trayName = trayName;
            inValue.trayFlags = trayFlags;
            inValue.printStartDelaySeconds = printStartDelaySeconds;
            inValue.WasteEstimationInGrams = WasteEstimationInGrams;
            inValue.numberOfCopies = numberOfCopies;
            return ((IPrinterConnectivity)(this)).CreateTrayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BasicOperationResult IPrinterConnectivity.BuildTrayFromFile(BuildTrayBasicParameters request) {
            return base.Channel.BuildTrayFromFile(request);
        }
        
        public bool BuildTrayFromFile(string macAddress, string trayToken, int printingMode, string hostName, string trayName, int trayFlags, int printStartDelaySeconds, float WasteEstimationInGrams, int numberOfCopies, out string jobId, out string errorMessage) {
            BuildTrayBasicParameters inValue = new BuildTrayBasicParameters();
            inValue.macAddress = macAddress;
            inValue.trayToken = trayToken;
            inValue.printingMode = printingMode;
            inValue.hostName = hostName;
            inValue.trayName = trayName;
            inValue.trayFlags = trayFlags;
            inValue.printStartDelaySeconds = printStartDelaySeconds;
            inValue.WasteEstimationInGrams = WasteEstimationInGrams;
            inValue.numberOfCopies = numberOfCopies;
            BasicOperationResult retVal = ((IPrinterConnectivity)(this)).BuildTrayFromFile(inValue);
            jobId = retVal.jobId;
            errorMessage = retVal.errorMessage;
            return retVal.isSuccess;
        }
        
        public System.Threading.Tasks.Task<BasicOperationResult> BuildTrayFromFileAsync(BuildTrayBasicParameters request) {
            return base.Channel.BuildTrayFromFileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpgradeJMVersionResponse IPrinterConnectivity.UpgradeJMVersion(UpgradeJMVersionParameters request) {
            return base.Channel.UpgradeJMVersion(request);
        }
        
        public void UpgradeJMVersion(string jmToken) {
            UpgradeJMVersionParameters inValue = new UpgradeJMVersionParameters();
            inValue.jmToken = jmToken;
            UpgradeJMVersionResponse retVal = ((IPrinterConnectivity)(this)).UpgradeJMVersion(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpgradeJMVersionResponse> IPrinterConnectivity.UpgradeJMVersionAsync(UpgradeJMVersionParameters request) {
            return base.Channel.UpgradeJMVersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpgradeJMVersionResponse> UpgradeJMVersionAsync(string jmToken) {
            UpgradeJMVersionParameters inValue = new UpgradeJMVersionParameters();
            inValue.jmToken = jmToken;
            return ((IPrinterConnectivity)(this)).UpgradeJMVersionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BuildResult IPrinterConnectivity.Build(BuildParameters request) {
            return base.Channel.Build(request);
        }
        
        public eErrorCode Build(string macAddress, string trayId, int printQuality, string trayName, out bool isSuccess, out string jobId, out string errorMessage) {
            BuildParameters inValue = new BuildParameters();
            inValue.macAddress = macAddress;
            inValue.trayId = trayId;
            inValue.printQuality = printQuality;
            inValue.trayName = trayName;
            BuildResult retVal = ((IPrinterConnectivity)(this)).Build(inValue);
            isSuccess = retVal.isSuccess;
            jobId = retVal.jobId;
            errorMessage = retVal.errorMessage;
            return retVal.errNo;
        }
        
        public System.Threading.Tasks.Task<BuildResult> BuildAsync(BuildParameters request) {
            return base.Channel.BuildAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadFileResult IPrinterConnectivity.UploadFile(UploadFileParameters request) {
            return base.Channel.UploadFile(request);
        }
        
        public eUploadFileError UploadFile(string fileCheckSum, string fileName, long fileSize, string fileTypeKey, string macAddress, System.IO.Stream fileStream, out string fileToken, out bool operationSucceeded) {
            UploadFileParameters inValue = new UploadFileParameters();
            inValue.fileCheckSum = fileCheckSum;
            inValue.fileName = fileName;
            inValue.fileSize = fileSize;
            inValue.fileTypeKey = fileTypeKey;
            inValue.macAddress = macAddress;
            inValue.fileStream = fileStream;
            UploadFileResult retVal = ((IPrinterConnectivity)(this)).UploadFile(inValue);
            fileToken = retVal.fileToken;
            operationSucceeded = retVal.operationSucceeded;
            return retVal.errorCode;
        }
        
        public System.Threading.Tasks.Task<UploadFileResult> UploadFileAsync(UploadFileParameters request) {
            return base.Channel.UploadFileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadFileResult IPrinterConnectivity.UploadFromUSB(UploadFromUSBParameters request) {
            return base.Channel.UploadFromUSB(request);
        }
        
        public eUploadFileError UploadFromUSB(string objzfPath, out string fileToken, out bool operationSucceeded) {
            UploadFromUSBParameters inValue = new UploadFromUSBParameters();
            inValue.objzfPath = objzfPath;
            UploadFileResult retVal = ((IPrinterConnectivity)(this)).UploadFromUSB(inValue);
            fileToken = retVal.fileToken;
            operationSucceeded = retVal.operationSucceeded;
            return retVal.errorCode;
        }
        
        public System.Threading.Tasks.Task<UploadFileResult> UploadFromUSBAsync(UploadFromUSBParameters request) {
            return base.Channel.UploadFromUSBAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrinterStatusResult IPrinterConnectivity.GetPrinterStatus(GetPrinterStatusRequest request) {
            return base.Channel.GetPrinterStatus(request);
        }
        
        public ePrinterStatus GetPrinterStatus() {
            GetPrinterStatusRequest inValue = new GetPrinterStatusRequest();
            PrinterStatusResult retVal = ((IPrinterConnectivity)(this)).GetPrinterStatus(inValue);
            return retVal.printerStatus;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PrinterStatusResult> IPrinterConnectivity.GetPrinterStatusAsync(GetPrinterStatusRequest request) {
            return base.Channel.GetPrinterStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<PrinterStatusResult> GetPrinterStatusAsync() {
            GetPrinterStatusRequest inValue = new GetPrinterStatusRequest();
            return ((IPrinterConnectivity)(this)).GetPrinterStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrinterStatusAndQueueResult IPrinterConnectivity.GetPrinterStatusAndQueue(GetPrinterStatusAndQueueParameters request) {
            return base.Channel.GetPrinterStatusAndQueue(request);
        }
        
        public JobDescriptorExtern[] GetPrinterStatusAndQueue(string macAddress, System.Nullable<int> numberOfArchivedJobs, bool fetchSnapshots, out ServerError[] printerErrors, out ePrinterStatus printerStatus, out RaygunError[] raygunErrors, out ResinTank[] resinTanks) {
            GetPrinterStatusAndQueueParameters inValue = new GetPrinterStatusAndQueueParameters();
            inValue.macAddress = macAddress;
            inValue.numberOfArchivedJobs = numberOfArchivedJobs;
            inValue.fetchSnapshots = fetchSnapshots;
            PrinterStatusAndQueueResult retVal = ((IPrinterConnectivity)(this)).GetPrinterStatusAndQueue(inValue);
            printerErrors = retVal.printerErrors;
            printerStatus = retVal.printerStatus;
            raygunErrors = retVal.raygunErrors;
            resinTanks = retVal.resinTanks;
            return retVal.jobs;
        }
        
        public System.Threading.Tasks.Task<PrinterStatusAndQueueResult> GetPrinterStatusAndQueueAsync(GetPrinterStatusAndQueueParameters request) {
            return base.Channel.GetPrinterStatusAndQueueAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrinterErrorsResult IPrinterConnectivity.GetPrinterErrors(GetPrinterErrorsRequest request) {
            return base.Channel.GetPrinterErrors(request);
        }
        
        public ServerError[] GetPrinterErrors() {
            GetPrinterErrorsRequest inValue = new GetPrinterErrorsRequest();
            GetPrinterErrorsResult retVal = ((IPrinterConnectivity)(this)).GetPrinterErrors(inValue);
            return retVal.printerErrors;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPrinterErrorsResult> IPrinterConnectivity.GetPrinterErrorsAsync(GetPrinterErrorsRequest request) {
            return base.Channel.GetPrinterErrorsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPrinterErrorsResult> GetPrinterErrorsAsync() {
            GetPrinterErrorsRequest inValue = new GetPrinterErrorsRequest();
            return ((IPrinterConnectivity)(this)).GetPrinterErrorsAsync(inValue);
        }
        
        public bool SetTimedLicense(bool OnOff) {
            return base.Channel.SetTimedLicense(OnOff);
        }
        
        public System.Threading.Tasks.Task<bool> SetTimedLicenseAsync(bool OnOff) {
            return base.Channel.SetTimedLicenseAsync(OnOff);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IPrinterConnectivity)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IPrinterConnectivity)) {
                return new System.ServiceModel.EndpointAddress("http://localhost:57001/PrinterConnectivity");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IPrinterConnectivity);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IPrinterConnectivity);
        }
        
        public enum EndpointConfiguration {
            
            BasicHttpBinding_IPrinterConnectivity,
        }
    }
}
