/*
 * Holds one IOperationSequenceConfiguration in a settable property, which either constructor can
 * fill.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common
{
    /// <summary>
    /// Wrapper class around IOperationSequenceConfiguration.
    /// </summary>
    public sealed class OperationSequenceConfigurationWrapper
    {
        public IOperationSequenceConfiguration OperationSequenceConfiguration { get; set; }

        /// <summary>
        /// Leaves OperationSequenceConfiguration null until the property is set.
        /// </summary>
        public OperationSequenceConfigurationWrapper()
        {
        }

        public OperationSequenceConfigurationWrapper(IOperationSequenceConfiguration operationSequenceConfiguration)
        {
            OperationSequenceConfiguration = operationSequenceConfiguration;
        }
    }
}
