#pragma warning disable 1591

namespace ServiceReference1 {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HaspReadFileDouble", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class HaspReadFileDoubleRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int position;
        
        public HaspReadFileDoubleRequest() {
        }
        
        public HaspReadFileDoubleRequest(int position) {
            this.position = position;
        }
    }
}
