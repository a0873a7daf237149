namespace JobManagerService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetPrinterCustomValuesRequest {
        
        public GetPrinterCustomValuesRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPrinterCustomValuesResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetPrinterCustomValuesResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public CustomValuesTable[] CustomValuesPerTable;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string CustomValuesPerTableZipJSON;
        
        public GetPrinterCustomValuesResult() {
        }
        
        public GetPrinterCustomValuesResult(CustomValuesTable[] CustomValuesPerTable, string CustomValuesPerTableZipJSON) {
            this.CustomValuesPerTable = CustomValuesPerTable;
            this.CustomValuesPerTableZipJSON = CustomValuesPerTableZipJSON;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadEmbeddedParametersParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ReadEmbeddedParametersParameters {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int JobTypeId;
        
        public ReadEmbeddedParametersParameters() {
        }
        
        public ReadEmbeddedParametersParameters(string macAddress, int JobTypeId) {
            this.macAddress = macAddress;
            this.JobTypeId = JobTypeId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadEmbeddedParametersResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ReadEmbeddedParametersResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public EmbeddedParameters emParams;
        
        public ReadEmbeddedParametersResult() {
        }
        
        public ReadEmbeddedParametersResult(EmbeddedParameters emParams) {
            this.emParams = emParams;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadLicenseInfoParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ReadLicenseInfoParameters {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;
        
        public ReadLicenseInfoParameters() {
        }
        
        public ReadLicenseInfoParameters(string macAddress) {
            this.macAddress = macAddress;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadLicenseInfoResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ReadLicenseInfoResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public LicenseInfoClass LicenseInfoClass;
        
        public ReadLicenseInfoResult() {
        }
        
        public ReadLicenseInfoResult(LicenseInfoClass LicenseInfoClass) {
            this.LicenseInfoClass = LicenseInfoClass;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadPrinterHistoryParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ReadPrinterHistoryParameters {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string WaterMark;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int limit;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string macAddress;
        
        public ReadPrinterHistoryParameters() {
        }
        
        public ReadPrinterHistoryParameters(string WaterMark, int limit, string macAddress) {
            this.WaterMark = WaterMark;
            this.limit = limit;
            this.macAddress = macAddress;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadPrinterHistoryResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ReadPrinterHistoryResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public PrinterHistoryParameters PrinterHistoryParameters;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string WaterMark;
        
        public ReadPrinterHistoryResult() {
        }
        
        public ReadPrinterHistoryResult(PrinterHistoryParameters PrinterHistoryParameters, string WaterMark) {
            this.PrinterHistoryParameters = PrinterHistoryParameters;
            this.WaterMark = WaterMark;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadPrinetrPropertiesRequest {
        
        public ReadPrinetrPropertiesRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadPrinetrPropertiesResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ReadPrinetrPropertiesResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string ErrorMsg;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public PrinetrPropertiesClass PrinetrPropertiesClass;
        
        public ReadPrinetrPropertiesResult() {
        }
        
        public ReadPrinetrPropertiesResult(bool Result, string ErrorMsg, PrinetrPropertiesClass PrinetrPropertiesClass) {
            this.Result = Result;
            this.ErrorMsg = ErrorMsg;
            this.PrinetrPropertiesClass = PrinetrPropertiesClass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    public class PrinterDataClient : System.ServiceModel.ClientBase<JobManagerService.IPrinterData>, JobManagerService.IPrinterData {
        
        public PrinterDataClient() : 
                base(PrinterDataClient.GetDefaultBinding(), PrinterDataClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IPrinterData.ToString();
        }
        
        public PrinterDataClient(EndpointConfiguration endpointConfiguration) : 
                base(PrinterDataClient.GetBindingForEndpoint(endpointConfiguration), PrinterDataClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterDataClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(PrinterDataClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterDataClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(PrinterDataClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterDataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.KeepAliveResult JobManagerService.IPrinterData.KeepAlive(global::JobManagerService.KeepAliveParameters request) {
            return base.Channel.KeepAlive(request);
        }
        
        public bool KeepAlive(string macAddress) {
            global::JobManagerService.KeepAliveParameters inValue = new global::JobManagerService.KeepAliveParameters();
            inValue.macAddress = macAddress;
            global::JobManagerService.KeepAliveResult retVal = ((global::JobManagerService.IPrinterData)(this)).KeepAlive(inValue);
            return retVal.isAlive;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<global::JobManagerService.KeepAliveResult> JobManagerService.IPrinterData.KeepAliveAsync(global::JobManagerService.KeepAliveParameters request) {
            return base.Channel.KeepAliveAsync(request);
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.KeepAliveResult> KeepAliveAsync(string macAddress) {
            global::JobManagerService.KeepAliveParameters inValue = new global::JobManagerService.KeepAliveParameters();
            inValue.macAddress = macAddress;
            return ((global::JobManagerService.IPrinterData)(this)).KeepAliveAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.GetPrinterUniqueIdResult JobManagerService.IPrinterData.GetPrinterUniqueId(global::JobManagerService.GetPrinterUniqueIdRequest request) {
            return base.Channel.GetPrinterUniqueId(request);
        }
        
        public string GetPrinterUniqueId() {
            global::JobManagerService.GetPrinterUniqueIdRequest inValue = new global::JobManagerService.GetPrinterUniqueIdRequest();
            global::JobManagerService.GetPrinterUniqueIdResult retVal = ((global::JobManagerService.IPrinterData)(this)).GetPrinterUniqueId(inValue);
            return retVal.uniqueId;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<global::JobManagerService.GetPrinterUniqueIdResult> JobManagerService.IPrinterData.GetPrinterUniqueIdAsync(global::JobManagerService.GetPrinterUniqueIdRequest request) {
            return base.Channel.GetPrinterUniqueIdAsync(request);
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync() {
            global::JobManagerService.GetPrinterUniqueIdRequest inValue = new global::JobManagerService.GetPrinterUniqueIdRequest();
            return ((global::JobManagerService.IPrinterData)(this)).GetPrinterUniqueIdAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.GetPrinterTypeIdResult JobManagerService.IPrinterData.GetPrinterTypeId(global::JobManagerService.GetPrinterTypeIdRequest request) {
            return base.Channel.GetPrinterTypeId(request);
        }
        
        public int GetPrinterTypeId() {
            global::JobManagerService.GetPrinterTypeIdRequest inValue = new global::JobManagerService.GetPrinterTypeIdRequest();
            global::JobManagerService.GetPrinterTypeIdResult retVal = ((global::JobManagerService.IPrinterData)(this)).GetPrinterTypeId(inValue);
            return retVal.typeId;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<global::JobManagerService.GetPrinterTypeIdResult> JobManagerService.IPrinterData.GetPrinterTypeIdAsync(global::JobManagerService.GetPrinterTypeIdRequest request) {
            return base.Channel.GetPrinterTypeIdAsync(request);
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.GetPrinterTypeIdResult> GetPrinterTypeIdAsync() {
            global::JobManagerService.GetPrinterTypeIdRequest inValue = new global::JobManagerService.GetPrinterTypeIdRequest();
            return ((global::JobManagerService.IPrinterData)(this)).GetPrinterTypeIdAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.GetPrinterNameResult JobManagerService.IPrinterData.GetPrinterName(global::JobManagerService.GetPrinterNameRequest request) {
            return base.Channel.GetPrinterName(request);
        }
        
        public bool GetPrinterName(out string machineDisplayName, out string machineName) {
            global::JobManagerService.GetPrinterNameRequest inValue = new global::JobManagerService.GetPrinterNameRequest();
            global::JobManagerService.GetPrinterNameResult retVal = ((global::JobManagerService.IPrinterData)(this)).GetPrinterName(inValue);
            machineDisplayName = retVal.machineDisplayName;
            machineName = retVal.machineName;
            return retVal.result;
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.GetPrinterNameResult> GetPrinterNameAsync(global::JobManagerService.GetPrinterNameRequest request) {
            return base.Channel.GetPrinterNameAsync(request);
        }
        
        public System.IO.Stream GetSupportFiles() {
            return base.Channel.GetSupportFiles();
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetSupportFilesAsync() {
            return base.Channel.GetSupportFilesAsync();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.GetPrinterFilesZippedResult JobManagerService.IPrinterData.GetPrinterFilesZipped(global::JobManagerService.GetPrinterFilesZippedParameters request) {
            return base.Channel.GetPrinterFilesZipped(request);
        }
        
        public System.IO.Stream GetPrinterFilesZipped(string[] pathsToCollect, ulong watermark) {
            global::JobManagerService.GetPrinterFilesZippedParameters inValue = new global::JobManagerService.GetPrinterFilesZippedParameters();
            inValue.pathsToCollect = pathsToCollect;
            inValue.watermark = watermark;
            global::JobManagerService.GetPrinterFilesZippedResult retVal = ((global::JobManagerService.IPrinterData)(this)).GetPrinterFilesZipped(inValue);
            return retVal.zippedResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<global::JobManagerService.GetPrinterFilesZippedResult> JobManagerService.IPrinterData.GetPrinterFilesZippedAsync(global::JobManagerService.GetPrinterFilesZippedParameters request) {
            return base.Channel.GetPrinterFilesZippedAsync(request);
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(string[] pathsToCollect, ulong watermark) {
            global::JobManagerService.GetPrinterFilesZippedParameters inValue = new global::JobManagerService.GetPrinterFilesZippedParameters();
            inValue.pathsToCollect = pathsToCollect;
            inValue.watermark = watermark;
            return ((global::JobManagerService.IPrinterData)(this)).GetPrinterFilesZippedAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.GetEmbeddedFilesZippedResult JobManagerService.IPrinterData.GetEmbeddedParametersFilesZipped(global::JobManagerService.GetEmbeddedFilesParameters request) {
            return base.Channel.GetEmbeddedParametersFilesZipped(request);
        }
        
        public System.IO.Stream GetEmbeddedParametersFilesZipped(int numOfFiles, ulong watermark) {
            global::JobManagerService.GetEmbeddedFilesParameters inValue = new global::JobManagerService.GetEmbeddedFilesParameters();
            inValue.numOfFiles = numOfFiles;
            inValue.watermark = watermark;
            global::JobManagerService.GetEmbeddedFilesZippedResult retVal = ((global::JobManagerService.IPrinterData)(this)).GetEmbeddedParametersFilesZipped(inValue);
            return retVal.zippedResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<global::JobManagerService.GetEmbeddedFilesZippedResult> JobManagerService.IPrinterData.GetEmbeddedParametersFilesZippedAsync(global::JobManagerService.GetEmbeddedFilesParameters request) {
            return base.Channel.GetEmbeddedParametersFilesZippedAsync(request);
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.GetEmbeddedFilesZippedResult> GetEmbeddedParametersFilesZippedAsync(int numOfFiles, ulong watermark) {
            global::JobManagerService.GetEmbeddedFilesParameters inValue = new global::JobManagerService.GetEmbeddedFilesParameters();
            inValue.numOfFiles = numOfFiles;
            inValue.watermark = watermark;
            return ((global::JobManagerService.IPrinterData)(this)).GetEmbeddedParametersFilesZippedAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.TrayImageResult JobManagerService.IPrinterData.GetTrayImage(global::JobManagerService.GetTrayImageRequest request) {
            return base.Channel.GetTrayImage(request);
        }
        
        public bool GetTrayImage(out string trayImage) {
            global::JobManagerService.GetTrayImageRequest inValue = new global::JobManagerService.GetTrayImageRequest();
            global::JobManagerService.TrayImageResult retVal = ((global::JobManagerService.IPrinterData)(this)).GetTrayImage(inValue);
            trayImage = retVal.trayImage;
            return retVal.success;
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.TrayImageResult> GetTrayImageAsync(global::JobManagerService.GetTrayImageRequest request) {
            return base.Channel.GetTrayImageAsync(request);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.GetPrinterCustomValuesResult JobManagerService.IPrinterData.GetPrinterCustomValues(global::JobManagerService.GetPrinterCustomValuesRequest request) {
            return base.Channel.GetPrinterCustomValues(request);
        }
        
        public global::JobManagerService.CustomValuesTable[] GetPrinterCustomValues(out string CustomValuesPerTableZipJSON) {
            global::JobManagerService.GetPrinterCustomValuesRequest inValue = new global::JobManagerService.GetPrinterCustomValuesRequest();
            global::JobManagerService.GetPrinterCustomValuesResult retVal = ((global::JobManagerService.IPrinterData)(this)).GetPrinterCustomValues(inValue);
            CustomValuesPerTableZipJSON = retVal.CustomValuesPerTableZipJSON;
            return retVal.CustomValuesPerTable;
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.GetPrinterCustomValuesResult> GetPrinterCustomValuesAsync(global::JobManagerService.GetPrinterCustomValuesRequest request) {
            return base.Channel.GetPrinterCustomValuesAsync(request);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.ReadEmbeddedParametersResult JobManagerService.IPrinterData.ReadEmbeddedParameters(global::JobManagerService.ReadEmbeddedParametersParameters request) {
            return base.Channel.ReadEmbeddedParameters(request);
        }
        
        public global::JobManagerService.EmbeddedParameters ReadEmbeddedParameters(string macAddress, int JobTypeId) {
            global::JobManagerService.ReadEmbeddedParametersParameters inValue = new global::JobManagerService.ReadEmbeddedParametersParameters();
            inValue.macAddress = macAddress;
            inValue.JobTypeId = JobTypeId;
            global::JobManagerService.ReadEmbeddedParametersResult retVal = ((global::JobManagerService.IPrinterData)(this)).ReadEmbeddedParameters(inValue);
            return retVal.emParams;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<global::JobManagerService.ReadEmbeddedParametersResult> JobManagerService.IPrinterData.ReadEmbeddedParametersAsync(global::JobManagerService.ReadEmbeddedParametersParameters request) {
            return base.Channel.ReadEmbeddedParametersAsync(request);
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.ReadEmbeddedParametersResult> ReadEmbeddedParametersAsync(string macAddress, int JobTypeId) {
            global::JobManagerService.ReadEmbeddedParametersParameters inValue = new global::JobManagerService.ReadEmbeddedParametersParameters();
            inValue.macAddress = macAddress;
            inValue.JobTypeId = JobTypeId;
            return ((global::JobManagerService.IPrinterData)(this)).ReadEmbeddedParametersAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.ReadLicenseInfoResult JobManagerService.IPrinterData.ReadLicenseInfo(global::JobManagerService.ReadLicenseInfoParameters request) {
            return base.Channel.ReadLicenseInfo(request);
        }
        
        public global::JobManagerService.LicenseInfoClass ReadLicenseInfo(string macAddress) {
            global::JobManagerService.ReadLicenseInfoParameters inValue = new global::JobManagerService.ReadLicenseInfoParameters();
            inValue.macAddress = macAddress;
            global::JobManagerService.ReadLicenseInfoResult retVal = ((global::JobManagerService.IPrinterData)(this)).ReadLicenseInfo(inValue);
            return retVal.LicenseInfoClass;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<global::JobManagerService.ReadLicenseInfoResult> JobManagerService.IPrinterData.ReadLicenseInfoAsync(global::JobManagerService.ReadLicenseInfoParameters request) {
            return base.Channel.ReadLicenseInfoAsync(request);
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.ReadLicenseInfoResult> ReadLicenseInfoAsync(string macAddress) {
            global::JobManagerService.ReadLicenseInfoParameters inValue = new global::JobManagerService.ReadLicenseInfoParameters();
            inValue.macAddress = macAddress;
            return ((global::JobManagerService.IPrinterData)(this)).ReadLicenseInfoAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.ReadPrinterHistoryResult JobManagerService.IPrinterData.ReadPrinterHistoryData(global::JobManagerService.ReadPrinterHistoryParameters request) {
            return base.Channel.ReadPrinterHistoryData(request);
        }
        
        public global::JobManagerService.PrinterHistoryParameters ReadPrinterHistoryData(ref string WaterMark, int limit, string macAddress) {
            global::JobManagerService.ReadPrinterHistoryParameters inValue = new global::JobManagerService.ReadPrinterHistoryParameters();
            inValue.WaterMark = WaterMark;
            inValue.limit = limit;
            inValue.macAddress = macAddress;
            global::JobManagerService.ReadPrinterHistoryResult retVal = ((global::JobManagerService.IPrinterData)(this)).ReadPrinterHistoryData(inValue);
            WaterMark = retVal.WaterMark;
            return retVal.PrinterHistoryParameters;
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.ReadPrinterHistoryResult> ReadPrinterHistoryDataAsync(global::JobManagerService.ReadPrinterHistoryParameters request) {
            return base.Channel.ReadPrinterHistoryDataAsync(request);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::JobManagerService.ReadPrinetrPropertiesResult JobManagerService.IPrinterData.ReadPrinetrProperties(global::JobManagerService.ReadPrinetrPropertiesRequest request) {
            return base.Channel.ReadPrinetrProperties(request);
        }
        
        public bool ReadPrinetrProperties(out string ErrorMsg, out global::JobManagerService.PrinetrPropertiesClass PrinetrPropertiesClass) {
            global::JobManagerService.ReadPrinetrPropertiesRequest inValue = new global::JobManagerService.ReadPrinetrPropertiesRequest();
            global::JobManagerService.ReadPrinetrPropertiesResult retVal = ((global::JobManagerService.IPrinterData)(this)).ReadPrinetrProperties(inValue);
            ErrorMsg = retVal.ErrorMsg;
            PrinetrPropertiesClass = retVal.PrinetrPropertiesClass;
            return retVal.Result;
        }
        
        public global::System.Threading.Tasks.Task<global::JobManagerService.ReadPrinetrPropertiesResult> ReadPrinetrPropertiesAsync(global::JobManagerService.ReadPrinetrPropertiesRequest request) {
            return base.Channel.ReadPrinetrPropertiesAsync(request);
        }
        
        public virtual global::System.Threading.Tasks.Task OpenAsync() {
            return global::System.Threading.Tasks.Task.Factory.FromAsync(((global::System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new global::System.Action<global::System.IAsyncResult>(((global::System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual global::System.Threading.Tasks.Task CloseAsync() {
            return global::System.Threading.Tasks.Task.Factory.FromAsync(((global::System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new global::System.Action<global::System.IAsyncResult>(((global::System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static global::System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IPrinterData)) {
                global::System.ServiceModel.BasicHttpBinding result = new global::System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = global::System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            throw new global::System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static global::System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IPrinterData)) {
                return new global::System.ServiceModel.EndpointAddress("http://localhost:57001/PrinterData");
            }
            throw new global::System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static global::System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return JobManagerService.PrinterDataClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IPrinterData);
        }
        
        private static global::System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return JobManagerService.PrinterDataClient.GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IPrinterData);
        }
        
        public enum EndpointConfiguration {
            
            BasicHttpBinding_IPrinterData,
        }
    }
}
