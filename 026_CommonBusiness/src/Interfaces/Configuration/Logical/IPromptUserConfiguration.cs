/*
 * Base for operations that prompt the user: the prompt text, the action the user must take, and a
 * timeout.
 */
using System;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IPromptUserConfiguration : IOperationConfiguration, ILogicalConfiguration
    {
        string Prompt { get; set; }
        UserAction RequiredAction { get; set; }
        TimeSpan Timeout { get; set; }
    }
}
