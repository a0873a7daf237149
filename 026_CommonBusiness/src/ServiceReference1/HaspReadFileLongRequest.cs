#pragma warning disable 1591

namespace ServiceReference1 {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HaspReadFileLong", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class HaspReadFileLongRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int position;
        
        public HaspReadFileLongRequest() {
        }
        
        public HaspReadFileLongRequest(int position) {
            this.position = position;
        }
    }
}
