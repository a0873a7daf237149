/*
 * Base for branching operations: adds the operation indices to take on OK and not-OK outcomes,
 * plus title, prompt and tooltip text.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IConditionalConfiguration : IOperationConfiguration, ILogicalConfiguration
    {
        int OkOperationIndex { get; }
        int NotOkOperationIndex { get; }
        string Title { get; }
        string Prompt { get; }
        string Tooltip { get; }
    } 
}
