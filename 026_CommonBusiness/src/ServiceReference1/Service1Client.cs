#pragma warning disable 1591

using SecurityApi;

namespace ServiceReference1 {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        public Service1Client() : 
                base(Service1Client.GetDefaultBinding(), Service1Client.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IService1.ToString();
        }
        
        public Service1Client(EndpointConfiguration endpointConfiguration) : 
                base(Service1Client.GetBindingForEndpoint(endpointConfiguration), Service1Client.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public Service1Client(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(Service1Client.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public Service1Client(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(Service1Client.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public Service1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LicenseManagerConnectionStatus InitSecurityLicense(string licensePackageFile) {
            return base.Channel.InitSecurityLicense(licensePackageFile);
        }
        
        public System.Threading.Tasks.Task<LicenseManagerConnectionStatus> InitSecurityLicenseAsync(string licensePackageFile) {
            return base.Channel.InitSecurityLicenseAsync(licensePackageFile);
        }
        
        public void DeInit() {
            base.Channel.DeInit();
        }
        
        public System.Threading.Tasks.Task DeInitAsync() {
            return base.Channel.DeInitAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedPackagesTypeListResponse ServiceReference1.IService1.GetLicensedPackagesTypeList(GetLicensedPackagesTypeListRequest request) {
            return base.Channel.GetLicensedPackagesTypeList(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedPackagesTypeList(out System.Text.StringBuilder packagesList) {
            GetLicensedPackagesTypeListRequest inValue = new GetLicensedPackagesTypeListRequest();
            GetLicensedPackagesTypeListResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedPackagesTypeList(inValue);
            packagesList = retVal.packagesList;
            return retVal.GetLicensedPackagesTypeListResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedPackagesTypeListResponse> GetLicensedPackagesTypeListAsync(GetLicensedPackagesTypeListRequest request) {
            return base.Channel.GetLicensedPackagesTypeListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedHaspFeatureListResponse ServiceReference1.IService1.GetLicensedHaspFeatureList(GetLicensedHaspFeatureListRequest request) {
            return base.Channel.GetLicensedHaspFeatureList(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedHaspFeatureList(out System.Text.StringBuilder haspFeatureList) {
            GetLicensedHaspFeatureListRequest inValue = new GetLicensedHaspFeatureListRequest();
            GetLicensedHaspFeatureListResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedHaspFeatureList(inValue);
            haspFeatureList = retVal.haspFeatureList;
            return retVal.GetLicensedHaspFeatureListResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedHaspFeatureListResponse> GetLicensedHaspFeatureListAsync(GetLicensedHaspFeatureListRequest request) {
            return base.Channel.GetLicensedHaspFeatureListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedPackageNameListResponse ServiceReference1.IService1.GetLicensedPackageNameList(GetLicensedPackageNameListRequest request) {
            return base.Channel.GetLicensedPackageNameList(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedPackageNameList(out System.Text.StringBuilder packageNameList) {
            GetLicensedPackageNameListRequest inValue = new GetLicensedPackageNameListRequest();
            GetLicensedPackageNameListResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedPackageNameList(inValue);
            packageNameList = retVal.packageNameList;
            return retVal.GetLicensedPackageNameListResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedPackageNameListResponse> GetLicensedPackageNameListAsync(GetLicensedPackageNameListRequest request) {
            return base.Channel.GetLicensedPackageNameListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedMaterialListResponse ServiceReference1.IService1.GetLicensedMaterialList(GetLicensedMaterialListRequest request) {
            return base.Channel.GetLicensedMaterialList(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedMaterialList(string packageName, out System.Text.StringBuilder licensedMaterialList) {
            GetLicensedMaterialListRequest inValue = new GetLicensedMaterialListRequest();
            inValue.packageName = packageName;
            GetLicensedMaterialListResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedMaterialList(inValue);
            licensedMaterialList = retVal.licensedMaterialList;
            return retVal.GetLicensedMaterialListResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedMaterialListResponse> GetLicensedMaterialListAsync(GetLicensedMaterialListRequest request) {
            return base.Channel.GetLicensedMaterialListAsync(request);
        }
        
        public bool IsMaterialLicensed(string materialName) {
            return base.Channel.IsMaterialLicensed(materialName);
        }
        
        public System.Threading.Tasks.Task<bool> IsMaterialLicensedAsync(string materialName) {
            return base.Channel.IsMaterialLicensedAsync(materialName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedDigitalMaterialsListResponse ServiceReference1.IService1.GetLicensedDigitalMaterialsList(GetLicensedDigitalMaterialsListRequest request) {
            return base.Channel.GetLicensedDigitalMaterialsList(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedDigitalMaterialsList(string packageName, out System.Text.StringBuilder digitalMaterialList) {
            GetLicensedDigitalMaterialsListRequest inValue = new GetLicensedDigitalMaterialsListRequest();
            inValue.packageName = packageName;
            GetLicensedDigitalMaterialsListResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedDigitalMaterialsList(inValue);
            digitalMaterialList = retVal.digitalMaterialList;
            return retVal.GetLicensedDigitalMaterialsListResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedDigitalMaterialsListResponse> GetLicensedDigitalMaterialsListAsync(GetLicensedDigitalMaterialsListRequest request) {
            return base.Channel.GetLicensedDigitalMaterialsListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedTrayPropertiesNameResponse ServiceReference1.IService1.GetLicensedTrayPropertiesName(GetLicensedTrayPropertiesNameRequest request) {
            return base.Channel.GetLicensedTrayPropertiesName(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedTrayPropertiesName(string packageName, out System.Text.StringBuilder trayPropertiesNameList) {
            GetLicensedTrayPropertiesNameRequest inValue = new GetLicensedTrayPropertiesNameRequest();
            inValue.packageName = packageName;
            GetLicensedTrayPropertiesNameResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedTrayPropertiesName(inValue);
            trayPropertiesNameList = retVal.trayPropertiesNameList;
            return retVal.GetLicensedTrayPropertiesNameResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedTrayPropertiesNameResponse> GetLicensedTrayPropertiesNameAsync(GetLicensedTrayPropertiesNameRequest request) {
            return base.Channel.GetLicensedTrayPropertiesNameAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedTrayPropertiesBitMaskResponse ServiceReference1.IService1.GetLicensedTrayPropertiesBitMask(GetLicensedTrayPropertiesBitMaskRequest request) {
            return base.Channel.GetLicensedTrayPropertiesBitMask(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedTrayPropertiesBitMask(string packageName, out System.Text.StringBuilder trayPropertiesBitMask) {
            GetLicensedTrayPropertiesBitMaskRequest inValue = new GetLicensedTrayPropertiesBitMaskRequest();
            inValue.packageName = packageName;
            GetLicensedTrayPropertiesBitMaskResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedTrayPropertiesBitMask(inValue);
            trayPropertiesBitMask = retVal.trayPropertiesBitMask;
            return retVal.GetLicensedTrayPropertiesBitMaskResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedTrayPropertiesBitMaskResponse> GetLicensedTrayPropertiesBitMaskAsync(GetLicensedTrayPropertiesBitMaskRequest request) {
            return base.Channel.GetLicensedTrayPropertiesBitMaskAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedAdditionalHostParamsListResponse ServiceReference1.IService1.GetLicensedAdditionalHostParamsList(GetLicensedAdditionalHostParamsListRequest request) {
            return base.Channel.GetLicensedAdditionalHostParamsList(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedAdditionalHostParamsList(string packageName, out System.Text.StringBuilder additionalHostParamsList) {
            GetLicensedAdditionalHostParamsListRequest inValue = new GetLicensedAdditionalHostParamsListRequest();
            inValue.packageName = packageName;
            GetLicensedAdditionalHostParamsListResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedAdditionalHostParamsList(inValue);
            additionalHostParamsList = retVal.additionalHostParamsList;
            return retVal.GetLicensedAdditionalHostParamsListResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedAdditionalHostParamsListResponse> GetLicensedAdditionalHostParamsListAsync(GetLicensedAdditionalHostParamsListRequest request) {
            return base.Channel.GetLicensedAdditionalHostParamsListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedModesListShortNameResponse ServiceReference1.IService1.GetLicensedModesListShortName(GetLicensedModesListShortNameRequest request) {
            return base.Channel.GetLicensedModesListShortName(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedModesListShortName(string packageName, out System.Text.StringBuilder shortNamesList) {
            GetLicensedModesListShortNameRequest inValue = new GetLicensedModesListShortNameRequest();
            inValue.packageName = packageName;
            GetLicensedModesListShortNameResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedModesListShortName(inValue);
            shortNamesList = retVal.shortNamesList;
            return retVal.GetLicensedModesListShortNameResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedModesListShortNameResponse> GetLicensedModesListShortNameAsync(GetLicensedModesListShortNameRequest request) {
            return base.Channel.GetLicensedModesListShortNameAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedModesListFullNameResponse ServiceReference1.IService1.GetLicensedModesListFullName(GetLicensedModesListFullNameRequest request) {
            return base.Channel.GetLicensedModesListFullName(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedModesListFullName(string packageName, out System.Text.StringBuilder fullNamesList) {
            GetLicensedModesListFullNameRequest inValue = new GetLicensedModesListFullNameRequest();
            inValue.packageName = packageName;
            GetLicensedModesListFullNameResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedModesListFullName(inValue);
            fullNamesList = retVal.fullNamesList;
            return retVal.GetLicensedModesListFullNameResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedModesListFullNameResponse> GetLicensedModesListFullNameAsync(GetLicensedModesListFullNameRequest request) {
            return base.Channel.GetLicensedModesListFullNameAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensedModesListTagResponse ServiceReference1.IService1.GetLicensedModesListTag(GetLicensedModesListTagRequest request) {
            return base.Channel.GetLicensedModesListTag(request);
        }
        
        public SECURITY_LICENSE_RC GetLicensedModesListTag(string packageName, out System.Text.StringBuilder tagsList) {
            GetLicensedModesListTagRequest inValue = new GetLicensedModesListTagRequest();
            inValue.packageName = packageName;
            GetLicensedModesListTagResponse retVal = ((ServiceReference1.IService1)(this)).GetLicensedModesListTag(inValue);
            tagsList = retVal.tagsList;
            return retVal.GetLicensedModesListTagResult;
        }
        
        public System.Threading.Tasks.Task<GetLicensedModesListTagResponse> GetLicensedModesListTagAsync(GetLicensedModesListTagRequest request) {
            return base.Channel.GetLicensedModesListTagAsync(request);
        }
        
        public TDongleConnectionStatus CheckPlugValidityDirectly() {
            return base.Channel.CheckPlugValidityDirectly();
        }

        public System.Threading.Tasks.Task<TDongleConnectionStatus> CheckPlugValidityDirectlyAsync() {
            return base.Channel.CheckPlugValidityDirectlyAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetHostNameResponse ServiceReference1.IService1.GetHostName(GetHostNameRequest request) {
            return base.Channel.GetHostName(request);
        }
        
        public SECURITY_LICENSE_RC GetHostName(out System.Text.StringBuilder hostName) {
            GetHostNameRequest inValue = new GetHostNameRequest();
            GetHostNameResponse retVal = ((ServiceReference1.IService1)(this)).GetHostName(inValue);
            hostName = retVal.hostName;
            return retVal.GetHostNameResult;
        }
        
        public System.Threading.Tasks.Task<GetHostNameResponse> GetHostNameAsync(GetHostNameRequest request) {
            return base.Channel.GetHostNameAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPlugIDResponse ServiceReference1.IService1.GetPlugID(GetPlugIDRequest request) {
            return base.Channel.GetPlugID(request);
        }
        
        public SECURITY_LICENSE_RC GetPlugID(out System.Text.StringBuilder plugId) {
            GetPlugIDRequest inValue = new GetPlugIDRequest();
            GetPlugIDResponse retVal = ((ServiceReference1.IService1)(this)).GetPlugID(inValue);
            plugId = retVal.plugId;
            return retVal.GetPlugIDResult;
        }
        
        public System.Threading.Tasks.Task<GetPlugIDResponse> GetPlugIDAsync(GetPlugIDRequest request) {
            return base.Channel.GetPlugIDAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPlugModelResponse ServiceReference1.IService1.GetPlugModel(GetPlugModelRequest request) {
            return base.Channel.GetPlugModel(request);
        }
        
        public SECURITY_LICENSE_RC GetPlugModel(out System.Text.StringBuilder plugModel) {
            GetPlugModelRequest inValue = new GetPlugModelRequest();
            GetPlugModelResponse retVal = ((ServiceReference1.IService1)(this)).GetPlugModel(inValue);
            plugModel = retVal.plugModel;
            return retVal.GetPlugModelResult;
        }
        
        public System.Threading.Tasks.Task<GetPlugModelResponse> GetPlugModelAsync(GetPlugModelRequest request) {
            return base.Channel.GetPlugModelAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicenseTypeResponse ServiceReference1.IService1.GetLicenseType(GetLicenseTypeRequest request) {
            return base.Channel.GetLicenseType(request);
        }
        
        public SECURITY_LICENSE_RC GetLicenseType(out System.Text.StringBuilder licenseType) {
            GetLicenseTypeRequest inValue = new GetLicenseTypeRequest();
            GetLicenseTypeResponse retVal = ((ServiceReference1.IService1)(this)).GetLicenseType(inValue);
            licenseType = retVal.licenseType;
            return retVal.GetLicenseTypeResult;
        }
        
        public System.Threading.Tasks.Task<GetLicenseTypeResponse> GetLicenseTypeAsync(GetLicenseTypeRequest request) {
            return base.Channel.GetLicenseTypeAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HaspReadRWFileSizeResponse ServiceReference1.IService1.HaspReadRWFileSize(HaspReadRWFileSizeRequest request) {
            return base.Channel.HaspReadRWFileSize(request);
        }
        
        public SECURITY_LICENSE_RC HaspReadRWFileSize(out uint output) {
            HaspReadRWFileSizeRequest inValue = new HaspReadRWFileSizeRequest();
            HaspReadRWFileSizeResponse retVal = ((ServiceReference1.IService1)(this)).HaspReadRWFileSize(inValue);
            output = retVal.output;
            return retVal.HaspReadRWFileSizeResult;
        }
        
        public System.Threading.Tasks.Task<HaspReadRWFileSizeResponse> HaspReadRWFileSizeAsync(HaspReadRWFileSizeRequest request) {
            return base.Channel.HaspReadRWFileSizeAsync(request);
        }
        
        public SECURITY_LICENSE_RC HaspWriteFileInt(int position, int input) {
            return base.Channel.HaspWriteFileInt(position, input);
        }
        
        public System.Threading.Tasks.Task<SECURITY_LICENSE_RC> HaspWriteFileIntAsync(int position, int input) {
            return base.Channel.HaspWriteFileIntAsync(position, input);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HaspReadFileIntResponse ServiceReference1.IService1.HaspReadFileInt(HaspReadFileIntRequest request) {
            return base.Channel.HaspReadFileInt(request);
        }
        
        public SECURITY_LICENSE_RC HaspReadFileInt(int position, out int output) {
            HaspReadFileIntRequest inValue = new HaspReadFileIntRequest();
            inValue.position = position;
            HaspReadFileIntResponse retVal = ((ServiceReference1.IService1)(this)).HaspReadFileInt(inValue);
            output = retVal.output;
            return retVal.HaspReadFileIntResult;
        }
        
        public System.Threading.Tasks.Task<HaspReadFileIntResponse> HaspReadFileIntAsync(HaspReadFileIntRequest request) {
            return base.Channel.HaspReadFileIntAsync(request);
        }
        
        public SECURITY_LICENSE_RC HaspWriteFileFloat(int position, float input) {
            return base.Channel.HaspWriteFileFloat(position, input);
        }
        
        public System.Threading.Tasks.Task<SECURITY_LICENSE_RC> HaspWriteFileFloatAsync(int position, float input) {
            return base.Channel.HaspWriteFileFloatAsync(position, input);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HaspReadFileFloatResponse ServiceReference1.IService1.HaspReadFileFloat(HaspReadFileFloatRequest request) {
            return base.Channel.HaspReadFileFloat(request);
        }
        
        public SECURITY_LICENSE_RC HaspReadFileFloat(int position, out float output) {
            HaspReadFileFloatRequest inValue = new HaspReadFileFloatRequest();
            inValue.position = position;
            HaspReadFileFloatResponse retVal = ((ServiceReference1.IService1)(this)).HaspReadFileFloat(inValue);
            output = retVal.output;
            return retVal.HaspReadFileFloatResult;
        }
        
        public System.Threading.Tasks.Task<HaspReadFileFloatResponse> HaspReadFileFloatAsync(HaspReadFileFloatRequest request) {
            return base.Channel.HaspReadFileFloatAsync(request);
        }
        
        public SECURITY_LICENSE_RC HaspWriteFileLong(int position, long input) {
            return base.Channel.HaspWriteFileLong(position, input);
        }
        
        public System.Threading.Tasks.Task<SECURITY_LICENSE_RC> HaspWriteFileLongAsync(int position, long input) {
            return base.Channel.HaspWriteFileLongAsync(position, input);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HaspReadFileLongResponse ServiceReference1.IService1.HaspReadFileLong(HaspReadFileLongRequest request) {
            return base.Channel.HaspReadFileLong(request);
        }
        
        public SECURITY_LICENSE_RC HaspReadFileLong(int position, out long output) {
            HaspReadFileLongRequest inValue = new HaspReadFileLongRequest();
            inValue.position = position;
            HaspReadFileLongResponse retVal = ((ServiceReference1.IService1)(this)).HaspReadFileLong(inValue);
            output = retVal.output;
            return retVal.HaspReadFileLongResult;
        }
        
        public System.Threading.Tasks.Task<HaspReadFileLongResponse> HaspReadFileLongAsync(HaspReadFileLongRequest request) {
            return base.Channel.HaspReadFileLongAsync(request);
        }
        
        public SECURITY_LICENSE_RC HaspWriteFileDouble(int position, double input) {
            return base.Channel.HaspWriteFileDouble(position, input);
        }
        
        public System.Threading.Tasks.Task<SECURITY_LICENSE_RC> HaspWriteFileDoubleAsync(int position, double input) {
            return base.Channel.HaspWriteFileDoubleAsync(position, input);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HaspReadFileDoubleResponse ServiceReference1.IService1.HaspReadFileDouble(HaspReadFileDoubleRequest request) {
            return base.Channel.HaspReadFileDouble(request);
        }
        
        public SECURITY_LICENSE_RC HaspReadFileDouble(int position, out double output) {
            HaspReadFileDoubleRequest inValue = new HaspReadFileDoubleRequest();
            inValue.position = position;
            HaspReadFileDoubleResponse retVal = ((ServiceReference1.IService1)(this)).HaspReadFileDouble(inValue);
            output = retVal.output;
            return retVal.HaspReadFileDoubleResult;
        }
        
        public System.Threading.Tasks.Task<HaspReadFileDoubleResponse> HaspReadFileDoubleAsync(HaspReadFileDoubleRequest request) {
            return base.Channel.HaspReadFileDoubleAsync(request);
        }
        
        public SECURITY_LICENSE_RC GenerateC2VFile(string filePath) {
            return base.Channel.GenerateC2VFile(filePath);
        }
        
        public System.Threading.Tasks.Task<SECURITY_LICENSE_RC> GenerateC2VFileAsync(string filePath) {
            return base.Channel.GenerateC2VFileAsync(filePath);
        }
        
        public SECURITY_LICENSE_RC LoadV2CFile(string filePath) {
            return base.Channel.LoadV2CFile(filePath);
        }
        
        public System.Threading.Tasks.Task<SECURITY_LICENSE_RC> LoadV2CFileAsync(string filePath) {
            return base.Channel.LoadV2CFileAsync(filePath);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IService1)) {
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
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IService1)) {
                return new System.ServiceModel.EndpointAddress("http://localhost:52000/Service1.svc");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return Service1Client.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IService1);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return Service1Client.GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IService1);
        }
        
        public enum EndpointConfiguration {
            
            BasicHttpBinding_IService1,
        }
    }
}
