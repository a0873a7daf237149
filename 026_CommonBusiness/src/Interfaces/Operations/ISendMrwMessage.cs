/*
 * Settable result flags for MRW messaging: whether the cleansers message succeeded, whether the
 * HOW message succeeded, and whether the purge has started.
 */
using Common.Services;

namespace Common.Business.Interfaces.Operations
{
    public interface ISendMrwMessage
    {
        #region //VariableAttributes
        public bool IsSendCleansersMrwSuccessful { get; set; }
        public bool IsSendMrwHowSuccessful { get; set; }
        public bool IsSendMrwPurgeStarted { get; set; }
        #endregion //VariableAttributes
    }
}
