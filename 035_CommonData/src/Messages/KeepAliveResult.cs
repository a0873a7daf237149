/*
 * WCF message contract whose body holds a single boolean element named isAlive.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of KeepAlive.
    /// </summary>
    [MessageContract]
    public class KeepAliveResult
    {
        [MessageBodyMember(Name = "isAlive")]
        public bool IsAlive { get; set; }
    }
}
