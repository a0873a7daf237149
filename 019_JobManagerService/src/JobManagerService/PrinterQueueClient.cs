using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace JobManagerService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    public class PrinterQueueClient : System.ServiceModel.ClientBase<IPrinterQueue>, IPrinterQueue {
        
        public PrinterQueueClient() : 
                base(PrinterQueueClient.GetDefaultBinding(), PrinterQueueClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IPrinterQueue.ToString();
        }
        
        public PrinterQueueClient(EndpointConfiguration endpointConfiguration) : 
                base(PrinterQueueClient.GetBindingForEndpoint(endpointConfiguration), PrinterQueueClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterQueueClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(PrinterQueueClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterQueueClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(PrinterQueueClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterQueueClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
        JobManagerService.KeepAliveResult JobManagerService.IPrinterQueue.KeepAlive(JobManagerService.KeepAliveParameters request) {
            return base.Channel.KeepAlive(request);
        }
        
        public bool KeepAlive(string macAddress) {
            JobManagerService.KeepAliveParameters inValue = new JobManagerService.KeepAliveParameters();
            inValue.macAddress = macAddress;
            JobManagerService.KeepAliveResult retVal = ((JobManagerService.IPrinterQueue)(this)).KeepAlive(inValue);
            return retVal.isAlive;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.KeepAliveResult> JobManagerService.IPrinterQueue.KeepAliveAsync(JobManagerService.KeepAliveParameters request) {
            return base.Channel.KeepAliveAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.KeepAliveResult> KeepAliveAsync(string macAddress) {
            JobManagerService.KeepAliveParameters inValue = new JobManagerService.KeepAliveParameters();
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).KeepAliveAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.GetPrinterUniqueIdResult JobManagerService.IPrinterQueue.GetPrinterUniqueId(JobManagerService.GetPrinterUniqueIdRequest request) {
            return base.Channel.GetPrinterUniqueId(request);
        }
        
        public string GetPrinterUniqueId() {
            JobManagerService.GetPrinterUniqueIdRequest inValue = new JobManagerService.GetPrinterUniqueIdRequest();
            JobManagerService.GetPrinterUniqueIdResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetPrinterUniqueId(inValue);
            return retVal.uniqueId;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterUniqueIdResult> JobManagerService.IPrinterQueue.GetPrinterUniqueIdAsync(JobManagerService.GetPrinterUniqueIdRequest request) {
            return base.Channel.GetPrinterUniqueIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync() {
            JobManagerService.GetPrinterUniqueIdRequest inValue = new JobManagerService.GetPrinterUniqueIdRequest();
            return ((JobManagerService.IPrinterQueue)(this)).GetPrinterUniqueIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.GetPrinterTypeIdResult JobManagerService.IPrinterQueue.GetPrinterTypeId(JobManagerService.GetPrinterTypeIdRequest request) {
            return base.Channel.GetPrinterTypeId(request);
        }
        
        public int GetPrinterTypeId() {
            JobManagerService.GetPrinterTypeIdRequest inValue = new JobManagerService.GetPrinterTypeIdRequest();
            JobManagerService.GetPrinterTypeIdResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetPrinterTypeId(inValue);
            return retVal.typeId;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterTypeIdResult> JobManagerService.IPrinterQueue.GetPrinterTypeIdAsync(JobManagerService.GetPrinterTypeIdRequest request) {
            return base.Channel.GetPrinterTypeIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.GetPrinterTypeIdResult> GetPrinterTypeIdAsync() {
            JobManagerService.GetPrinterTypeIdRequest inValue = new JobManagerService.GetPrinterTypeIdRequest();
            return ((JobManagerService.IPrinterQueue)(this)).GetPrinterTypeIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.GetPrinterNameResult JobManagerService.IPrinterQueue.GetPrinterName(JobManagerService.GetPrinterNameRequest request) {
            return base.Channel.GetPrinterName(request);
        }
        
        public bool GetPrinterName(out string machineDisplayName, out string machineName) {
            JobManagerService.GetPrinterNameRequest inValue = new JobManagerService.GetPrinterNameRequest();
            JobManagerService.GetPrinterNameResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetPrinterName(inValue);
            machineDisplayName = retVal.machineDisplayName;
            machineName = retVal.machineName;
            return retVal.result;
        }
        
        public System.Threading.Tasks.Task<JobManagerService.GetPrinterNameResult> GetPrinterNameAsync(JobManagerService.GetPrinterNameRequest request) {
            return base.Channel.GetPrinterNameAsync(request);
        }
        
        public System.IO.Stream GetSupportFiles() {
            return base.Channel.GetSupportFiles();
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetSupportFilesAsync() {
            return base.Channel.GetSupportFilesAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.GetPrinterFilesZippedResult JobManagerService.IPrinterQueue.GetPrinterFilesZipped(JobManagerService.GetPrinterFilesZippedParameters request) {
            return base.Channel.GetPrinterFilesZipped(request);
        }
        
        public System.IO.Stream GetPrinterFilesZipped(string[] pathsToCollect, ulong watermark) {
            JobManagerService.GetPrinterFilesZippedParameters inValue = new JobManagerService.GetPrinterFilesZippedParameters();
            inValue.pathsToCollect = pathsToCollect;
            inValue.watermark = watermark;
            JobManagerService.GetPrinterFilesZippedResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetPrinterFilesZipped(inValue);
            return retVal.zippedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.GetPrinterFilesZippedResult> JobManagerService.IPrinterQueue.GetPrinterFilesZippedAsync(JobManagerService.GetPrinterFilesZippedParameters request) {
            return base.Channel.GetPrinterFilesZippedAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(string[] pathsToCollect, ulong watermark) {
            JobManagerService.GetPrinterFilesZippedParameters inValue = new JobManagerService.GetPrinterFilesZippedParameters();
            inValue.pathsToCollect = pathsToCollect;
            inValue.watermark = watermark;
            return ((JobManagerService.IPrinterQueue)(this)).GetPrinterFilesZippedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.GetEmbeddedFilesZippedResult JobManagerService.IPrinterQueue.GetEmbeddedParametersFilesZipped(JobManagerService.GetEmbeddedFilesParameters request) {
            return base.Channel.GetEmbeddedParametersFilesZipped(request);
        }
        
        public System.IO.Stream GetEmbeddedParametersFilesZipped(int numOfFiles, ulong watermark) {
            JobManagerService.GetEmbeddedFilesParameters inValue = new JobManagerService.GetEmbeddedFilesParameters();
            inValue.numOfFiles = numOfFiles;
            inValue.watermark = watermark;
            JobManagerService.GetEmbeddedFilesZippedResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetEmbeddedParametersFilesZipped(inValue);
            return retVal.zippedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.GetEmbeddedFilesZippedResult> JobManagerService.IPrinterQueue.GetEmbeddedParametersFilesZippedAsync(JobManagerService.GetEmbeddedFilesParameters request) {
            return base.Channel.GetEmbeddedParametersFilesZippedAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.GetEmbeddedFilesZippedResult> GetEmbeddedParametersFilesZippedAsync(int numOfFiles, ulong watermark) {
            JobManagerService.GetEmbeddedFilesParameters inValue = new JobManagerService.GetEmbeddedFilesParameters();
            inValue.numOfFiles = numOfFiles;
            inValue.watermark = watermark;
            return ((JobManagerService.IPrinterQueue)(this)).GetEmbeddedParametersFilesZippedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.TrayImageResult JobManagerService.IPrinterQueue.GetTrayImage(JobManagerService.GetTrayImageRequest request) {
            return base.Channel.GetTrayImage(request);
        }
        
        public bool GetTrayImage(out string trayImage) {
            JobManagerService.GetTrayImageRequest inValue = new JobManagerService.GetTrayImageRequest();
            JobManagerService.TrayImageResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetTrayImage(inValue);
            trayImage = retVal.trayImage;
            return retVal.success;
        }
        
        public System.Threading.Tasks.Task<JobManagerService.TrayImageResult> GetTrayImageAsync(JobManagerService.GetTrayImageRequest request) {
            return base.Channel.GetTrayImageAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobOperationResult JobManagerService.IPrinterQueue.JobStop(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobStop(request);
        }
        
        public JobManagerService.eErrorCode JobStop(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            JobManagerService.JobOperationResult retVal = ((JobManagerService.IPrinterQueue)(this)).JobStop(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobManagerService.IPrinterQueue.JobStopAsync(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobStopAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobStopAsync(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).JobStopAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobOperationResult JobManagerService.IPrinterQueue.JobRestart(JobManagerService.JobSpecificRestartParameters request) {
            return base.Channel.JobRestart(request);
        }
        
        public JobManagerService.eErrorCode JobRestart(string hostName, string jobToken, string macAddress) {
            JobManagerService.JobSpecificRestartParameters inValue = new JobManagerService.JobSpecificRestartParameters();
            inValue.hostName = hostName;
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            JobManagerService.JobOperationResult retVal = ((JobManagerService.IPrinterQueue)(this)).JobRestart(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobManagerService.IPrinterQueue.JobRestartAsync(JobManagerService.JobSpecificRestartParameters request) {
            return base.Channel.JobRestartAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobRestartAsync(string hostName, string jobToken, string macAddress) {
            JobManagerService.JobSpecificRestartParameters inValue = new JobManagerService.JobSpecificRestartParameters();
            inValue.hostName = hostName;
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).JobRestartAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobOperationResult JobManagerService.IPrinterQueue.JobResume(JobManagerService.JobSpecificResumeParameters request) {
            return base.Channel.JobResume(request);
        }
        
        public JobManagerService.eErrorCode JobResume(string jobToken, uint sliceNo, string macAddress) {
            JobManagerService.JobSpecificResumeParameters inValue = new JobManagerService.JobSpecificResumeParameters();
            inValue.jobToken = jobToken;
            inValue.sliceNo = sliceNo;
            inValue.macAddress = macAddress;
            JobManagerService.JobOperationResult retVal = ((JobManagerService.IPrinterQueue)(this)).JobResume(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobManagerService.IPrinterQueue.JobResumeAsync(JobManagerService.JobSpecificResumeParameters request) {
            return base.Channel.JobResumeAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobResumeAsync(string jobToken, uint sliceNo, string macAddress) {
            JobManagerService.JobSpecificResumeParameters inValue = new JobManagerService.JobSpecificResumeParameters();
            inValue.jobToken = jobToken;
            inValue.sliceNo = sliceNo;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).JobResumeAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobOperationResult JobManagerService.IPrinterQueue.JobSetNewStartDelay(JobManagerService.JobSpecificRescheduleParameters request) {
            return base.Channel.JobSetNewStartDelay(request);
        }
        
        public JobManagerService.eErrorCode JobSetNewStartDelay(string jobToken, int newStartTime, string macAddress) {
            JobManagerService.JobSpecificRescheduleParameters inValue = new JobManagerService.JobSpecificRescheduleParameters();
            inValue.jobToken = jobToken;
            inValue.newStartTime = newStartTime;
            inValue.macAddress = macAddress;
            JobManagerService.JobOperationResult retVal = ((JobManagerService.IPrinterQueue)(this)).JobSetNewStartDelay(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobManagerService.IPrinterQueue.JobSetNewStartDelayAsync(JobManagerService.JobSpecificRescheduleParameters request) {
            return base.Channel.JobSetNewStartDelayAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobSetNewStartDelayAsync(string jobToken, int newStartTime, string macAddress) {
            JobManagerService.JobSpecificRescheduleParameters inValue = new JobManagerService.JobSpecificRescheduleParameters();
            inValue.jobToken = jobToken;
            inValue.newStartTime = newStartTime;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).JobSetNewStartDelayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobDeleteResult JobManagerService.IPrinterQueue.JobDelete(JobManagerService.JobDeleteParameters request) {
            return base.Channel.JobDelete(request);
        }
        
        public JobManagerService.eErrorCode JobDelete(string macAddress, string jobId) {
            JobManagerService.JobDeleteParameters inValue = new JobManagerService.JobDeleteParameters();
            inValue.macAddress = macAddress;
            inValue.jobId = jobId;
            JobManagerService.JobDeleteResult retVal = ((JobManagerService.IPrinterQueue)(this)).JobDelete(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobDeleteResult> JobManagerService.IPrinterQueue.JobDeleteAsync(JobManagerService.JobDeleteParameters request) {
            return base.Channel.JobDeleteAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobDeleteResult> JobDeleteAsync(string macAddress, string jobId) {
            JobManagerService.JobDeleteParameters inValue = new JobManagerService.JobDeleteParameters();
            inValue.macAddress = macAddress;
            inValue.jobId = jobId;
            return ((JobManagerService.IPrinterQueue)(this)).JobDeleteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobOperationResult JobManagerService.IPrinterQueue.JobMoveUp(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobMoveUp(request);
        }
        
        public JobManagerService.eErrorCode JobMoveUp(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            JobManagerService.JobOperationResult retVal = ((JobManagerService.IPrinterQueue)(this)).JobMoveUp(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobManagerService.IPrinterQueue.JobMoveUpAsync(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobMoveUpAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobMoveUpAsync(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).JobMoveUpAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobOperationResult JobManagerService.IPrinterQueue.JobMoveDown(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobMoveDown(request);
        }
        
        public JobManagerService.eErrorCode JobMoveDown(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            JobManagerService.JobOperationResult retVal = ((JobManagerService.IPrinterQueue)(this)).JobMoveDown(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobManagerService.IPrinterQueue.JobMoveDownAsync(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobMoveDownAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobMoveDownAsync(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).JobMoveDownAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobOperationResult JobManagerService.IPrinterQueue.JobMoveTop(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobMoveTop(request);
        }
        
        public JobManagerService.eErrorCode JobMoveTop(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            JobManagerService.JobOperationResult retVal = ((JobManagerService.IPrinterQueue)(this)).JobMoveTop(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobManagerService.IPrinterQueue.JobMoveTopAsync(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobMoveTopAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobMoveTopAsync(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).JobMoveTopAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobOperationResult JobManagerService.IPrinterQueue.JobMoveBottom(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobMoveBottom(request);
        }
        
        public JobManagerService.eErrorCode JobMoveBottom(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            JobManagerService.JobOperationResult retVal = ((JobManagerService.IPrinterQueue)(this)).JobMoveBottom(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobManagerService.IPrinterQueue.JobMoveBottomAsync(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.JobMoveBottomAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobOperationResult> JobMoveBottomAsync(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).JobMoveBottomAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.GetJobsListResult JobManagerService.IPrinterQueue.GetJobList(JobManagerService.GetJobsListParameters request) {
            return base.Channel.GetJobList(request);
        }
        
        public JobManagerService.JobDescriptorExtern[] GetJobList(string macAddress, System.Nullable<int> numberOfArchivedJobs, bool fetchSnapshots) {
            JobManagerService.GetJobsListParameters inValue = new JobManagerService.GetJobsListParameters();
            inValue.macAddress = macAddress;
            inValue.numberOfArchivedJobs = numberOfArchivedJobs;
            inValue.fetchSnapshots = fetchSnapshots;
            JobManagerService.GetJobsListResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetJobList(inValue);
            return retVal.jobs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.GetJobsListResult> JobManagerService.IPrinterQueue.GetJobListAsync(JobManagerService.GetJobsListParameters request) {
            return base.Channel.GetJobListAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.GetJobsListResult> GetJobListAsync(string macAddress, System.Nullable<int> numberOfArchivedJobs, bool fetchSnapshots) {
            JobManagerService.GetJobsListParameters inValue = new JobManagerService.GetJobsListParameters();
            inValue.macAddress = macAddress;
            inValue.numberOfArchivedJobs = numberOfArchivedJobs;
            inValue.fetchSnapshots = fetchSnapshots;
            return ((JobManagerService.IPrinterQueue)(this)).GetJobListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.GetJobsListResult JobManagerService.IPrinterQueue.GetJobsWithStatusList(JobManagerService.GetJobsListParameters request) {
            return base.Channel.GetJobsWithStatusList(request);
        }
        
        public JobManagerService.JobDescriptorExtern[] GetJobsWithStatusList(string macAddress, System.Nullable<int> numberOfArchivedJobs, bool fetchSnapshots) {
            JobManagerService.GetJobsListParameters inValue = new JobManagerService.GetJobsListParameters();
            inValue.macAddress = macAddress;
            inValue.numberOfArchivedJobs = numberOfArchivedJobs;
            inValue.fetchSnapshots = fetchSnapshots;
            JobManagerService.GetJobsListResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetJobsWithStatusList(inValue);
            return retVal.jobs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.GetJobsListResult> JobManagerService.IPrinterQueue.GetJobsWithStatusListAsync(JobManagerService.GetJobsListParameters request) {
            return base.Channel.GetJobsWithStatusListAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.GetJobsListResult> GetJobsWithStatusListAsync(string macAddress, System.Nullable<int> numberOfArchivedJobs, bool fetchSnapshots) {
            JobManagerService.GetJobsListParameters inValue = new JobManagerService.GetJobsListParameters();
            inValue.macAddress = macAddress;
            inValue.numberOfArchivedJobs = numberOfArchivedJobs;
            inValue.fetchSnapshots = fetchSnapshots;
            return ((JobManagerService.IPrinterQueue)(this)).GetJobsWithStatusListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobSpoolerStatusResult JobManagerService.IPrinterQueue.GetJobStatus(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.GetJobStatus(request);
        }
        
        public JobManagerService.JobStatusExtern GetJobStatus(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            JobManagerService.JobSpoolerStatusResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetJobStatus(inValue);
            return retVal.status;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobSpoolerStatusResult> JobManagerService.IPrinterQueue.GetJobStatusAsync(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.GetJobStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobSpoolerStatusResult> GetJobStatusAsync(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).GetJobStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.JobSnapshotResult JobManagerService.IPrinterQueue.GetJobSnapshot(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.GetJobSnapshot(request);
        }
        
        public JobManagerService.JobSnapshotStream GetJobSnapshot(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            JobManagerService.JobSnapshotResult retVal = ((JobManagerService.IPrinterQueue)(this)).GetJobSnapshot(inValue);
            return retVal.snapshot;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.JobSnapshotResult> JobManagerService.IPrinterQueue.GetJobSnapshotAsync(JobManagerService.JobSpecificBaseParameters request) {
            return base.Channel.GetJobSnapshotAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.JobSnapshotResult> GetJobSnapshotAsync(string jobToken, string macAddress) {
            JobManagerService.JobSpecificBaseParameters inValue = new JobManagerService.JobSpecificBaseParameters();
            inValue.jobToken = jobToken;
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).GetJobSnapshotAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JobManagerService.ClearQueueResult JobManagerService.IPrinterQueue.ClearQueue(JobManagerService.ClientData request) {
            return base.Channel.ClearQueue(request);
        }
        
        public JobManagerService.eErrorCode ClearQueue(string macAddress) {
            JobManagerService.ClientData inValue = new JobManagerService.ClientData();
            inValue.macAddress = macAddress;
            JobManagerService.ClearQueueResult retVal = ((JobManagerService.IPrinterQueue)(this)).ClearQueue(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JobManagerService.ClearQueueResult> JobManagerService.IPrinterQueue.ClearQueueAsync(JobManagerService.ClientData request) {
            return base.Channel.ClearQueueAsync(request);
        }
        
        public System.Threading.Tasks.Task<JobManagerService.ClearQueueResult> ClearQueueAsync(string macAddress) {
            JobManagerService.ClientData inValue = new JobManagerService.ClientData();
            inValue.macAddress = macAddress;
            return ((JobManagerService.IPrinterQueue)(this)).ClearQueueAsync(inValue);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IPrinterQueue)) {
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
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IPrinterQueue)) {
                return new System.ServiceModel.EndpointAddress("http://localhost:57001/PrinterQueue");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return PrinterQueueClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IPrinterQueue);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return PrinterQueueClient.GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IPrinterQueue);
        }
        
        public enum EndpointConfiguration {
            
            BasicHttpBinding_IPrinterQueue,
        }
    }
}
