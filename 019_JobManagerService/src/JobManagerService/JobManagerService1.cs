namespace JobManagerService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "JobSpecificBaseParameters", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class JobSpecificBaseParameters
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public string jobToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string macAddress;

        public JobSpecificBaseParameters()
        {
        }

        public JobSpecificBaseParameters(string jobToken, string macAddress)
        {
            this.jobToken = jobToken;
            this.macAddress = macAddress;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "JobOperationResult", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class JobOperationResult
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public eErrorCode result;

        public JobOperationResult()
        {
        }

        public JobOperationResult(eErrorCode result)
        {
            this.result = result;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "JobSpecificRestartParameters", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class JobSpecificRestartParameters
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string jobToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string macAddress;

        public JobSpecificRestartParameters()
        {
        }

        public JobSpecificRestartParameters(string hostName, string jobToken, string macAddress)
        {
            this.hostName = hostName;
            this.jobToken = jobToken;
            this.macAddress = macAddress;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "JobSpecificResumeParameters", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class JobSpecificResumeParameters
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public string jobToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public uint sliceNo;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string macAddress;

        public JobSpecificResumeParameters()
        {
        }

        public JobSpecificResumeParameters(string jobToken, uint sliceNo, string macAddress)
        {
            this.jobToken = jobToken;
            this.sliceNo = sliceNo;
            this.macAddress = macAddress;
        }
    }
}
