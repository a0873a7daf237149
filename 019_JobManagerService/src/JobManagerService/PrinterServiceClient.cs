namespace JobManagerService {
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    public class PrinterServiceClient : System.ServiceModel.ClientBase<IPrinterService>, IPrinterService {
        
        public PrinterServiceClient() : 
                base(GetDefaultBinding(), GetDefaultEndpointAddress()) {
            base.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IPrinterService.ToString();
        }
        
        public PrinterServiceClient(EndpointConfiguration endpointConfiguration) : 
                base(GetBindingForEndpoint(endpointConfiguration), GetEndpointAddress(endpointConfiguration)) {
            base.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterServiceClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            base.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterServiceClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            base.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public PrinterServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }


        public bool IsAlive() {
            return base.Channel.IsAlive();
        }
        
        public System.Threading.Tasks.Task<bool> IsAliveAsync() {
            return base.Channel.IsAliveAsync();
        }
        
        public System.String GetApiVersion() {
            return base.Channel.GetApiVersion();
        }
        
        public System.Threading.Tasks.Task<System.String> GetApiVersionAsync() {
            return base.Channel.GetApiVersionAsync();
        }
        
        public System.String GetServerInstalledVersion() {
            return base.Channel.GetServerInstalledVersion();
        }
        
        public System.Threading.Tasks.Task<System.String> GetServerInstalledVersionAsync() {
            return base.Channel.GetServerInstalledVersionAsync();
        }


        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        KeepAliveResult IPrinterService.KeepAlive(KeepAliveParameters request) {
            return base.Channel.KeepAlive(request);
        }
        
        public System.Boolean KeepAlive(System.String macAddress) {
            KeepAliveParameters inValue = new KeepAliveParameters();
            inValue.macAddress = macAddress;
            KeepAliveResult retVal = ((IPrinterService)(this)).KeepAlive(inValue);
            return retVal.isAlive;
        }


        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<KeepAliveResult> IPrinterService.KeepAliveAsync(KeepAliveParameters request) {
            return base.Channel.KeepAliveAsync(request);
        }
        
        public System.Threading.Tasks.Task<KeepAliveResult> KeepAliveAsync(System.String macAddress) {
            KeepAliveParameters inValue = new KeepAliveParameters();
            inValue.macAddress = macAddress;
            return ((IPrinterService)(this)).KeepAliveAsync(inValue);
        }


        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrinterUniqueIdResult IPrinterService.GetPrinterUniqueId(GetPrinterUniqueIdRequest request) {
            return base.Channel.GetPrinterUniqueId(request);
        }
        
        public System.String GetPrinterUniqueId() {
            GetPrinterUniqueIdRequest inValue = new GetPrinterUniqueIdRequest();
            GetPrinterUniqueIdResult retVal = ((IPrinterService)(this)).GetPrinterUniqueId(inValue);
            return retVal.uniqueId;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPrinterUniqueIdResult> IPrinterService.GetPrinterUniqueIdAsync(GetPrinterUniqueIdRequest request) {
            return base.Channel.GetPrinterUniqueIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync() {
            GetPrinterUniqueIdRequest inValue = new GetPrinterUniqueIdRequest();
            return ((IPrinterService)(this)).GetPrinterUniqueIdAsync(inValue);
        }


        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrinterTypeIdResult IPrinterService.GetPrinterTypeId(GetPrinterTypeIdRequest request) {
            return base.Channel.GetPrinterTypeId(request);
        }
        
        public System.Int32 GetPrinterTypeId() {
            GetPrinterTypeIdRequest inValue = new GetPrinterTypeIdRequest();
            GetPrinterTypeIdResult retVal = ((IPrinterService)(this)).GetPrinterTypeId(inValue);
            return retVal.typeId;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPrinterTypeIdResult> IPrinterService.GetPrinterTypeIdAsync(GetPrinterTypeIdRequest request) {
            return base.Channel.GetPrinterTypeIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPrinterTypeIdResult> GetPrinterTypeIdAsync() {
            GetPrinterTypeIdRequest inValue = new GetPrinterTypeIdRequest();
            return ((IPrinterService)(this)).GetPrinterTypeIdAsync(inValue);
        }


        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrinterNameResult IPrinterService.GetPrinterName(GetPrinterNameRequest request) {
            return base.Channel.GetPrinterName(request);
        }
        
        public System.Boolean GetPrinterName(out System.String machineDisplayName, out System.String machineName) {
            GetPrinterNameRequest inValue = new GetPrinterNameRequest();
            GetPrinterNameResult retVal = ((IPrinterService)(this)).GetPrinterName(inValue);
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
        GetPrinterFilesZippedResult IPrinterService.GetPrinterFilesZipped(GetPrinterFilesZippedParameters request) {
            return base.Channel.GetPrinterFilesZipped(request);
        }
        
        public System.IO.Stream GetPrinterFilesZipped(System.String[] pathsToCollect, ulong watermark) {
            GetPrinterFilesZippedParameters inValue = new GetPrinterFilesZippedParameters();
            inValue.pathsToCollect = pathsToCollect;
            inValue.watermark = watermark;
            GetPrinterFilesZippedResult retVal = ((IPrinterService)(this)).GetPrinterFilesZipped(inValue);
            return retVal.zippedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPrinterFilesZippedResult> IPrinterService.GetPrinterFilesZippedAsync(GetPrinterFilesZippedParameters request) {
            return base.Channel.GetPrinterFilesZippedAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(System.String[] pathsToCollect, ulong watermark) {
            GetPrinterFilesZippedParameters inValue = new GetPrinterFilesZippedParameters();
            inValue.pathsToCollect = pathsToCollect;
            inValue.watermark = watermark;
            return ((IPrinterService)(this)).GetPrinterFilesZippedAsync(inValue);
        }


        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEmbeddedFilesZippedResult IPrinterService.GetEmbeddedParametersFilesZipped(GetEmbeddedFilesParameters request) {
            return base.Channel.GetEmbeddedParametersFilesZipped(request);
        }
        
        public System.IO.Stream GetEmbeddedParametersFilesZipped(System.Int32 numOfFiles, ulong watermark) {
            GetEmbeddedFilesParameters inValue = new GetEmbeddedFilesParameters();
            inValue.numOfFiles = numOfFiles;
            inValue.watermark = watermark;
            GetEmbeddedFilesZippedResult retVal = ((IPrinterService)(this)).GetEmbeddedParametersFilesZipped(inValue);
            return retVal.zippedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetEmbeddedFilesZippedResult> IPrinterService.GetEmbeddedParametersFilesZippedAsync(GetEmbeddedFilesParameters request) {
            return base.Channel.GetEmbeddedParametersFilesZippedAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEmbeddedFilesZippedResult> GetEmbeddedParametersFilesZippedAsync(System.Int32 numOfFiles, ulong watermark) {
            GetEmbeddedFilesParameters inValue = new GetEmbeddedFilesParameters();
            inValue.numOfFiles = numOfFiles;
            inValue.watermark = watermark;
            return ((IPrinterService)(this)).GetEmbeddedParametersFilesZippedAsync(inValue);
        }


        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrayImageResult IPrinterService.GetTrayImage(GetTrayImageRequest request) {
            return base.Channel.GetTrayImage(request);
        }
        
        public System.Boolean GetTrayImage(out System.String trayImage) {
            GetTrayImageRequest inValue = new GetTrayImageRequest();
            TrayImageResult retVal = ((IPrinterService)(this)).GetTrayImage(inValue);
            trayImage = retVal.trayImage;
            return retVal.success;
        }
        
        public System.Threading.Tasks.Task<TrayImageResult> GetTrayImageAsync(GetTrayImageRequest request) {
            return base.Channel.GetTrayImageAsync(request);
        }



        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IPrinterService)) {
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
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IPrinterService)) {
                return new System.ServiceModel.EndpointAddress("http://localhost:57001/PrinterService");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return PrinterServiceClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IPrinterService);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return PrinterServiceClient.GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IPrinterService);
        }

        public enum EndpointConfiguration {
            BasicHttpBinding_IPrinterService,
        }
    }
}
