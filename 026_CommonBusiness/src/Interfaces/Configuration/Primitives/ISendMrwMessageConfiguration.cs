using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Defines interface for SendMrwMessageConfiguration. 
    /// </summary>
    public interface ISendMrwMessageConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets the status of sending the message.
        /// </summary>
        public bool IsSendCleansersMrwSuccessful { get; set; }

        /// <summary>
        /// Set after sending the HOW message; true when the send succeeded. Kept apart from the
        /// cleansers and purge results.
        /// </summary>
        public bool IsSendMrwHowSuccessful { get; set; }

        /// <summary>
        /// Gets if machine PurgeStarted is send is success or not
        /// </summary>
        public bool IsSendMrwPurgeStarted { get; set; }
    }
}
