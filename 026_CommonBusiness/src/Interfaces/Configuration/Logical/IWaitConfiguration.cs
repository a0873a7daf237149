/*
 * Base for wait operations: the required wait action, a timeout and prompt text;
 * IParameterWaitConfiguration extends it.
 */
using System;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IWaitConfiguration : IOperationConfiguration, ILogicalConfiguration
    {
        WaitAction RequiredAction { get; set; }
        TimeSpan Timeout { get; set; }
        string Prompt { get; set; }
    }
}
