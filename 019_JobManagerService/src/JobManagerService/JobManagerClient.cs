namespace JobManagerService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateTrayParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CreateTrayParameters {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string trayToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int printingMode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string hostName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public bool isEmptyTray;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string trayName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public int trayFlags;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int printStartDelaySeconds;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public float WasteEstimationInGrams;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public int numberOfCopies;
        
        public CreateTrayParameters() {
        }
        
        public CreateTrayParameters(string macAddress, string trayToken, int printingMode, string hostName, bool isEmptyTray, string trayName, int trayFlags, int printStartDelaySeconds, float WasteEstimationInGrams, int numberOfCopies) {
            this.macAddress = macAddress;
            this.trayToken = trayToken;
            this.printingMode = printingMode;
            this.hostName = hostName;
            this.isEmptyTray = isEmptyTray;
            this.trayName = trayName;
            this.trayFlags = trayFlags;
            this.printStartDelaySeconds = printStartDelaySeconds;
            this.WasteEstimationInGrams = WasteEstimationInGrams;
            this.numberOfCopies = numberOfCopies;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateTrayResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CreateTrayResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public TrayNode tray;
        
        public CreateTrayResult() {
        }
        
        public CreateTrayResult(TrayNode tray) {
            this.tray = tray;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BuildTrayBasicParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BuildTrayBasicParameters {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string trayToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int printingMode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string hostName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string trayName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public int trayFlags;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public int printStartDelaySeconds;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public float WasteEstimationInGrams;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public int numberOfCopies;
        
        public BuildTrayBasicParameters() {
        }
        
        public BuildTrayBasicParameters(string macAddress, string trayToken, int printingMode, string hostName, string trayName, int trayFlags, int printStartDelaySeconds, float WasteEstimationInGrams, int numberOfCopies) {
            this.macAddress = macAddress;
            this.trayToken = trayToken;
            this.printingMode = printingMode;
            this.hostName = hostName;
            this.trayName = trayName;
            this.trayFlags = trayFlags;
            this.printStartDelaySeconds = printStartDelaySeconds;
            this.WasteEstimationInGrams = WasteEstimationInGrams;
            this.numberOfCopies = numberOfCopies;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BasicOperationResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BasicOperationResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool isSuccess;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string jobId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string errorMessage;
        
        public BasicOperationResult() {
        }
        
        public BasicOperationResult(bool isSuccess, string jobId, string errorMessage) {
            this.isSuccess = isSuccess;
            this.jobId = jobId;
            this.errorMessage = errorMessage;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpgradeJMVersionParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpgradeJMVersionParameters {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string jmToken;
        
        public UpgradeJMVersionParameters() {
        }
        
        public UpgradeJMVersionParameters(string jmToken) {
            this.jmToken = jmToken;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BuildParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BuildParameters {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string trayId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int printQuality;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string trayName;
        
        public BuildParameters() {
        }
        
        public BuildParameters(string macAddress, string trayId, int printQuality, string trayName) {
            this.macAddress = macAddress;
            this.trayId = trayId;
            this.printQuality = printQuality;
            this.trayName = trayName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BuildResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BuildResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public eErrorCode errNo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public bool isSuccess;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string jobId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string errorMessage;
        
        public BuildResult() {
        }
        
        public BuildResult(eErrorCode errNo, bool isSuccess, string jobId, string errorMessage) {
            this.errNo = errNo;
            this.isSuccess = isSuccess;
            this.jobId = jobId;
            this.errorMessage = errorMessage;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadFileResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UploadFileResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public eUploadFileError errorCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string fileToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public bool operationSucceeded;
        
        public UploadFileResult() {
        }
        
        public UploadFileResult(eUploadFileError errorCode, string fileToken, bool operationSucceeded) {
            this.errorCode = errorCode;
            this.fileToken = fileToken;
            this.operationSucceeded = operationSucceeded;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadFromUSBParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UploadFromUSBParameters {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string objzfPath;
        
        public UploadFromUSBParameters() {
        }
        
        public UploadFromUSBParameters(string objzfPath) {
            this.objzfPath = objzfPath;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PrinterStatusResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class PrinterStatusResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ePrinterStatus printerStatus;
        
        public PrinterStatusResult() {
        }
        
        public PrinterStatusResult(ePrinterStatus printerStatus) {
            this.printerStatus = printerStatus;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPrinterStatusAndQueueParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetPrinterStatusAndQueueParameters {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string macAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Nullable<int> numberOfArchivedJobs;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public bool fetchSnapshots;
        
        public GetPrinterStatusAndQueueParameters() {
        }
        
        public GetPrinterStatusAndQueueParameters(string macAddress, System.Nullable<int> numberOfArchivedJobs, bool fetchSnapshots) {
            this.macAddress = macAddress;
            this.numberOfArchivedJobs = numberOfArchivedJobs;
            this.fetchSnapshots = fetchSnapshots;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PrinterStatusAndQueueResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class PrinterStatusAndQueueResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public JobDescriptorExtern[] jobs;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public ServerError[] printerErrors;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public ePrinterStatus printerStatus;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public RaygunError[] raygunErrors;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public ResinTank[] resinTanks;
        
        public PrinterStatusAndQueueResult() {
        }
        
        public PrinterStatusAndQueueResult(JobDescriptorExtern[] jobs, ServerError[] printerErrors, ePrinterStatus printerStatus, RaygunError[] raygunErrors, ResinTank[] resinTanks) {
            this.jobs = jobs;
            this.printerErrors = printerErrors;
            this.printerStatus = printerStatus;
            this.raygunErrors = raygunErrors;
            this.resinTanks = resinTanks;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPrinterErrorsResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetPrinterErrorsResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ServerError[] printerErrors;
        
        public GetPrinterErrorsResult() {
        }
        
        public GetPrinterErrorsResult(ServerError[] printerErrors) {
            this.printerErrors = printerErrors;
        }
    }
}
