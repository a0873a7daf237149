#pragma warning disable 1591

using SecurityApi;

namespace ServiceReference1 {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HaspReadFileDoubleResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class HaspReadFileDoubleResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SECURITY_LICENSE_RC HaspReadFileDoubleResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public double output;
        
        public HaspReadFileDoubleResponse() {
        }
        
        public HaspReadFileDoubleResponse(SECURITY_LICENSE_RC HaspReadFileDoubleResult, double output) {
            this.HaspReadFileDoubleResult = HaspReadFileDoubleResult;
            this.output = output;
        }
    }
}
