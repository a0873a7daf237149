/*
 * Prompt-to-continue variant that branches to one operation index on yes and another on no, with a
 * title.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IPromptYesNoConfiguration : IPromptToContinueConfiguration
    {
        int YesOperationIndex { get; }
        int NoOperationIndex { get; }
        string Title { get; }
    }
}
