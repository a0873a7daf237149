/*
 * Declares a disposable logger with a Start call that raises LogMessageReady carrying an
 * ILogMessage as its data.
 */
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging.Interfaces;

namespace Common.Business.Interfaces.Logging;

public interface ILogModel : ILogger, IDisposable
{
    event EventHandler<DataEventArgs<ILogMessage>> LogMessageReady;

    void Start();
}
