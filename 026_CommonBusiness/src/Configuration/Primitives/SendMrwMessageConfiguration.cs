/*
 * Holds the settings for a message-sending step through three flags: IsSendCleansersMrwSuccessful,
 * IsSendMrwHowSuccessful and IsSendMrwPurgeStarted. No validation is added beyond
 * OperationConfiguration's.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class SendMrwMessageConfiguration : OperationConfiguration, ISendMrwMessageConfiguration
    {
        private static readonly Version Version = new (1, 0);
        public bool IsSendCleansersMrwSuccessful { get; set; }
        public bool IsSendMrwHowSuccessful { get; set; }
        public bool IsSendMrwPurgeStarted { get; set; }

        /// <summary>
        /// All three flags stay false here, unlike the other constructor, where
        /// IsSendMrwHowSuccessful defaults to true.
        /// </summary>
        public SendMrwMessageConfiguration() : base(Version, OperationPrimitive.SendMrwMessage.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.SendMrwMessage;
        }

        /// <summary>
        /// Leaving out the optional arguments sets only IsSendMrwHowSuccessful; for example,
        /// (alias, 1, 2) gives false, true, false. Setting Primitive last has no effect on the
        /// flags.
        /// </summary>
        public SendMrwMessageConfiguration(string alias, int index, int nextOperationIndex, bool isSendCleansersMrwSuccessful = false, bool isSendMrwHowSuccessful = true, bool isSendMrwPurgeStarted = false) : base(Version, alias, index,
            nextOperationIndex)
        {
            IsSendCleansersMrwSuccessful = isSendCleansersMrwSuccessful;
            IsSendMrwHowSuccessful = isSendMrwHowSuccessful;
            IsSendMrwPurgeStarted = isSendMrwPurgeStarted;
            Primitive = OperationPrimitive.SendMrwMessage;
        }
    }
}
