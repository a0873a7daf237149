#pragma warning disable 1591

using SecurityApi;

namespace ServiceReference1 {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HaspReadFileLongResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class HaspReadFileLongResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SECURITY_LICENSE_RC HaspReadFileLongResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long output;
        
        public HaspReadFileLongResponse() {
        }
        
        public HaspReadFileLongResponse(SECURITY_LICENSE_RC HaspReadFileLongResult, long output) {
            this.HaspReadFileLongResult = HaspReadFileLongResult;
            this.output = output;
        }
    }
}
