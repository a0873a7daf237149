/*
 * Asks the system power manager to power down or restart the machine as an asynchronous primitive.
 * The timeout and the CommitCache, MovePhToSs and IsRestart flags come from the configuration. The
 * flags have public setters, so a caller can change them before the run. DoStart reads them at
 * that moment, logs them and stores the id returned by PowerDown in AsyncId.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class PowerDown : AsyncPrimitive, IPowerDown, IAsyncPrimitive
    {
        /// <summary>
        /// Passed to the power manager as its own timeout; it is not assigned to the base class
        /// Timeout here.
        /// </summary>
        private TimeSpan _timeout;
        private readonly ISystemPowerManager _systemPowerManager;

        public PowerDown(
                IPowerDownConfiguration configuration,
                IPrinter printer,
                IErrorHandler errorHandler,
                IParameterManager parameterManager,
                ISystemPowerManager systemPowerManager)
            : base(OperationPrimitive.PowerDown, configuration, printer, errorHandler, parameterManager)
        {
            if(systemPowerManager == null)
                throw new ArgumentNullException(nameof(systemPowerManager));

            _systemPowerManager = systemPowerManager;
            _timeout = configuration.Timeout;
            IsRestart = configuration.IsRestart;
            CommitCache = configuration.CommitCache;
            MovePhToSs = configuration.MovePhToSs;
        }

        public bool IsRestart { get; set; }
        public bool CommitCache { get; set; }
        public bool MovePhToSs { get; set; }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(
                    () =>
                    {
                        Logger.Log(LogLevel.Debug,
                                   $"Running operation {DisplayName}; Timeout = {_timeout.TotalMilliseconds}; CommitCache = {CommitCache}; MovePhToSs = {MovePhToSs}; IsRestart = {IsRestart};");
                        // The id comes from the power manager rather than from Printer, and the
                        // final argument is always false in this primitive.
                        AsyncId = _systemPowerManager.PowerDown(CommitCache, MovePhToSs, _timeout, IsRestart, false);
                    }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during PowerDown");
                Logger.Log(ex);
                return false;
            }
            return true;
        }
    }
}
