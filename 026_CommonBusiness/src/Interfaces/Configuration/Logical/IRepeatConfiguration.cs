/*
 * Logical operation describing a repeat: a repeat count, the operation index to repeat from, an
 * optional parameter chosen by UseParameter, and a progress-update flag.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IRepeatConfiguration : IOperationConfiguration, ILogicalConfiguration
    {
        int NumRepeats { get; set; }
        int RepeatOperationIndex { get; set; }
        bool UseParameter { get; set; }
        ParameterIDs Parameter { get; set; }
        bool IsUpdateProgress { get; set; }
    }
}
