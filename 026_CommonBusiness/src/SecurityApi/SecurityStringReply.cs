/*
 * Pairs a license status code with an optional string result for serialization; a reply built
 * without arguments reads as a failure with no text.
 */
using System.Runtime.Serialization;


namespace SecurityApi
{
    [DataContract]
    public class SecurityStringReply
    {
        /// <summary>
        /// DataContractSerializer can still fill these private setters when deserializing.
        /// </summary>
        [DataMember]
        public SECURITY_LICENSE_RC Status { get; private set; }

        [DataMember]
        public string Reply { get; private set; }

        public SecurityStringReply()
        {
            Status = SECURITY_LICENSE_RC.RC_FAIL;
            Reply = null;
        }

        public SecurityStringReply(SECURITY_LICENSE_RC aStatus, string aReply)
        {
            Status = aStatus;
            Reply = aReply;
        }
    }
}
