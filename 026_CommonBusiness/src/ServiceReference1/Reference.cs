namespace ServiceReference1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedPackagesTypeListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedPackagesTypeListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedPackagesTypeListResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder packagesList;
        
        public GetLicensedPackagesTypeListResponse() {
        }
        
        public GetLicensedPackagesTypeListResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedPackagesTypeListResult, System.Text.StringBuilder packagesList) {
            this.GetLicensedPackagesTypeListResult = GetLicensedPackagesTypeListResult;
            this.packagesList = packagesList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedHaspFeatureListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedHaspFeatureListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedHaspFeatureListResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder haspFeatureList;
        
        public GetLicensedHaspFeatureListResponse() {
        }
        
        public GetLicensedHaspFeatureListResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedHaspFeatureListResult, System.Text.StringBuilder haspFeatureList) {
            this.GetLicensedHaspFeatureListResult = GetLicensedHaspFeatureListResult;
            this.haspFeatureList = haspFeatureList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedPackageNameListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedPackageNameListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedPackageNameListResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder packageNameList;
        
        public GetLicensedPackageNameListResponse() {
        }
        
        public GetLicensedPackageNameListResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedPackageNameListResult, System.Text.StringBuilder packageNameList) {
            this.GetLicensedPackageNameListResult = GetLicensedPackageNameListResult;
            this.packageNameList = packageNameList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedMaterialList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedMaterialListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string packageName;
        
        public GetLicensedMaterialListRequest() {
        }
        
        public GetLicensedMaterialListRequest(string packageName) {
            this.packageName = packageName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedMaterialListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedMaterialListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedMaterialListResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder licensedMaterialList;
        
        public GetLicensedMaterialListResponse() {
        }
        
        public GetLicensedMaterialListResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedMaterialListResult, System.Text.StringBuilder licensedMaterialList) {
            this.GetLicensedMaterialListResult = GetLicensedMaterialListResult;
            this.licensedMaterialList = licensedMaterialList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedDigitalMaterialsList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedDigitalMaterialsListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string packageName;
        
        public GetLicensedDigitalMaterialsListRequest() {
        }
        
        public GetLicensedDigitalMaterialsListRequest(string packageName) {
            this.packageName = packageName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedDigitalMaterialsListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedDigitalMaterialsListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedDigitalMaterialsListResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder digitalMaterialList;
        
        public GetLicensedDigitalMaterialsListResponse() {
        }
        
        public GetLicensedDigitalMaterialsListResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedDigitalMaterialsListResult, System.Text.StringBuilder digitalMaterialList) {
            this.GetLicensedDigitalMaterialsListResult = GetLicensedDigitalMaterialsListResult;
            this.digitalMaterialList = digitalMaterialList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedTrayPropertiesName", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedTrayPropertiesNameRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string packageName;
        
        public GetLicensedTrayPropertiesNameRequest() {
        }
        
        public GetLicensedTrayPropertiesNameRequest(string packageName) {
            this.packageName = packageName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedTrayPropertiesNameResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedTrayPropertiesNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedTrayPropertiesNameResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder trayPropertiesNameList;
        
        public GetLicensedTrayPropertiesNameResponse() {
        }
        
        public GetLicensedTrayPropertiesNameResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedTrayPropertiesNameResult, System.Text.StringBuilder trayPropertiesNameList) {
            this.GetLicensedTrayPropertiesNameResult = GetLicensedTrayPropertiesNameResult;
            this.trayPropertiesNameList = trayPropertiesNameList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedTrayPropertiesBitMask", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedTrayPropertiesBitMaskRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string packageName;
        
        public GetLicensedTrayPropertiesBitMaskRequest() {
        }
        
        public GetLicensedTrayPropertiesBitMaskRequest(string packageName) {
            this.packageName = packageName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedTrayPropertiesBitMaskResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedTrayPropertiesBitMaskResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedTrayPropertiesBitMaskResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder trayPropertiesBitMask;
        
        public GetLicensedTrayPropertiesBitMaskResponse() {
        }
        
        public GetLicensedTrayPropertiesBitMaskResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedTrayPropertiesBitMaskResult, System.Text.StringBuilder trayPropertiesBitMask) {
            this.GetLicensedTrayPropertiesBitMaskResult = GetLicensedTrayPropertiesBitMaskResult;
            this.trayPropertiesBitMask = trayPropertiesBitMask;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedAdditionalHostParamsList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedAdditionalHostParamsListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string packageName;
        
        public GetLicensedAdditionalHostParamsListRequest() {
        }
        
        public GetLicensedAdditionalHostParamsListRequest(string packageName) {
            this.packageName = packageName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedAdditionalHostParamsListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedAdditionalHostParamsListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedAdditionalHostParamsListResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder additionalHostParamsList;
        
        public GetLicensedAdditionalHostParamsListResponse() {
        }
        
        public GetLicensedAdditionalHostParamsListResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedAdditionalHostParamsListResult, System.Text.StringBuilder additionalHostParamsList) {
            this.GetLicensedAdditionalHostParamsListResult = GetLicensedAdditionalHostParamsListResult;
            this.additionalHostParamsList = additionalHostParamsList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedModesListShortName", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedModesListShortNameRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string packageName;
        
        public GetLicensedModesListShortNameRequest() {
        }
        
        public GetLicensedModesListShortNameRequest(string packageName) {
            this.packageName = packageName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedModesListShortNameResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedModesListShortNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedModesListShortNameResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder shortNamesList;
        
        public GetLicensedModesListShortNameResponse() {
        }
        
        public GetLicensedModesListShortNameResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedModesListShortNameResult, System.Text.StringBuilder shortNamesList) {
            this.GetLicensedModesListShortNameResult = GetLicensedModesListShortNameResult;
            this.shortNamesList = shortNamesList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedModesListFullName", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedModesListFullNameRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string packageName;
        
        public GetLicensedModesListFullNameRequest() {
        }
        
        public GetLicensedModesListFullNameRequest(string packageName) {
            this.packageName = packageName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedModesListFullNameResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedModesListFullNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedModesListFullNameResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder fullNamesList;
        
        public GetLicensedModesListFullNameResponse() {
        }
        
        public GetLicensedModesListFullNameResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedModesListFullNameResult, System.Text.StringBuilder fullNamesList) {
            this.GetLicensedModesListFullNameResult = GetLicensedModesListFullNameResult;
            this.fullNamesList = fullNamesList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedModesListTag", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedModesListTagRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string packageName;
        
        public GetLicensedModesListTagRequest() {
        }
        
        public GetLicensedModesListTagRequest(string packageName) {
            this.packageName = packageName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensedModesListTagResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedModesListTagResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicensedModesListTagResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder tagsList;
        
        public GetLicensedModesListTagResponse() {
        }
        
        public GetLicensedModesListTagResponse(SecurityApi.SECURITY_LICENSE_RC GetLicensedModesListTagResult, System.Text.StringBuilder tagsList) {
            this.GetLicensedModesListTagResult = GetLicensedModesListTagResult;
            this.tagsList = tagsList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetHostNameResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetHostNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetHostNameResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder hostName;
        
        public GetHostNameResponse() {
        }
        
        public GetHostNameResponse(SecurityApi.SECURITY_LICENSE_RC GetHostNameResult, System.Text.StringBuilder hostName) {
            this.GetHostNameResult = GetHostNameResult;
            this.hostName = hostName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPlugIDResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetPlugIDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetPlugIDResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder plugId;
        
        public GetPlugIDResponse() {
        }
        
        public GetPlugIDResponse(SecurityApi.SECURITY_LICENSE_RC GetPlugIDResult, System.Text.StringBuilder plugId) {
            this.GetPlugIDResult = GetPlugIDResult;
            this.plugId = plugId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPlugModelResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetPlugModelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetPlugModelResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder plugModel;
        
        public GetPlugModelResponse() {
        }
        
        public GetPlugModelResponse(SecurityApi.SECURITY_LICENSE_RC GetPlugModelResult, System.Text.StringBuilder plugModel) {
            this.GetPlugModelResult = GetPlugModelResult;
            this.plugModel = plugModel;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicenseTypeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicenseTypeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC GetLicenseTypeResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Text.StringBuilder licenseType;
        
        public GetLicenseTypeResponse() {
        }
        
        public GetLicenseTypeResponse(SecurityApi.SECURITY_LICENSE_RC GetLicenseTypeResult, System.Text.StringBuilder licenseType) {
            this.GetLicenseTypeResult = GetLicenseTypeResult;
            this.licenseType = licenseType;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HaspReadRWFileSizeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class HaspReadRWFileSizeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC HaspReadRWFileSizeResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public uint output;
        
        public HaspReadRWFileSizeResponse() {
        }
        
        public HaspReadRWFileSizeResponse(SecurityApi.SECURITY_LICENSE_RC HaspReadRWFileSizeResult, uint output) {
            this.HaspReadRWFileSizeResult = HaspReadRWFileSizeResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HaspReadFileInt", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class HaspReadFileIntRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int position;
        
        public HaspReadFileIntRequest() {
        }
        
        public HaspReadFileIntRequest(int position) {
            this.position = position;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HaspReadFileIntResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class HaspReadFileIntResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC HaspReadFileIntResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int output;
        
        public HaspReadFileIntResponse() {
        }
        
        public HaspReadFileIntResponse(SecurityApi.SECURITY_LICENSE_RC HaspReadFileIntResult, int output) {
            this.HaspReadFileIntResult = HaspReadFileIntResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HaspReadFileFloat", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class HaspReadFileFloatRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int position;
        
        public HaspReadFileFloatRequest() {
        }
        
        public HaspReadFileFloatRequest(int position) {
            this.position = position;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HaspReadFileFloatResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class HaspReadFileFloatResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SecurityApi.SECURITY_LICENSE_RC HaspReadFileFloatResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public float output;
        
        public HaspReadFileFloatResponse() {
        }
        
        public HaspReadFileFloatResponse(SecurityApi.SECURITY_LICENSE_RC HaspReadFileFloatResult, float output) {
            this.HaspReadFileFloatResult = HaspReadFileFloatResult;
            this.output = output;
        }
    }
}
