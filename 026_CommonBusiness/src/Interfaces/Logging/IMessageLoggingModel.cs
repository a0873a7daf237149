/*
 * Declares a disposable source that raises MessageReady with a string message.
 */
using System;

namespace Common.Business.Interfaces.Logging;

public interface IMessageLoggingModel : IDisposable
{
    event EventHandler<string> MessageReady;
}
