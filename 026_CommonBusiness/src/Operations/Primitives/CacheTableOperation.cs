/*
 * Clears or commits the parameter manager's cached tables when the primitive runs, depending on
 * the configured mode. The mode is read once in the constructor, which rejects a null or invalid
 * configuration and a null print manager. DoWork runs the cache calls on a thread-pool task and
 * turns any exception into a false result.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    public class CacheTableOperation : Primitive, ICacheTableOperation
    {
        private readonly IParameterManager _parameterManager;
        private readonly CacheTableOperationMode _mode;

        public CacheTableOperation(
            ICacheTableOperationConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IPrintManager printManager)
            : base(OperationPrimitive.CacheTableOperation, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));

            _mode = configuration.CacheTableOperationMode;
            _parameterManager = parameterManager;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running operation {nameof(CacheTableOperation)} with mode: {_mode}");
                // Because the token is passed here, a run cancelled before the task starts reports
                // false through the catch.
                await Task.Run(() =>
                {
                    switch(_mode)
                    {
                        case CacheTableOperationMode.Clear:
                            _parameterManager.ClearCacheAllTables();
                            break;

                        // Commit runs before clear, so the cached values are committed before the
                        // caches are emptied; both modes end with empty caches.
                        case CacheTableOperationMode.Commit:
                            _parameterManager.CommitCacheAllTables();
                            _parameterManager.ClearCacheAllTables();
                            break;

                        // An unrecognized mode throws, and the catch below turns it into a false
                        // result instead of letting it reach the caller.
                        default:
                            throw new InvalidOperationException();
                    }
                }, cancellationToken);
            }
            catch (Exception exception)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting CacheTableOperation primitive");
                Logger.Log(exception);
                return false;
            }

            return true;
        }
    }
}
