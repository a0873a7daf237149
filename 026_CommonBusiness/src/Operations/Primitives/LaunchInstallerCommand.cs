/*
 * Asks the job queue manager's command handler to launch its preset installer command, after the
 * constructor has checked the configuration and the job queue manager.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.UniLogger;
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Services;
using Jaldetia.Common.Utilities.Logging;
using static Jaldetia.Common.Utilities.Logging.Logger;

namespace Common.Business.Operations.Primitives
{
    public class LaunchInstallerCommand : Primitive, ILaunchInstallerCommand
    {
        private readonly IJobQueueManager _jobQueueManager;

        public LaunchInstallerCommand(ILaunchInstallerCommandConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IJobQueueManager jobQueueManager)
            : base(OperationPrimitive.LaunchInstallerCommand, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));

            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            
            if (jobQueueManager == null)
                throw new ArgumentNullException(nameof(jobQueueManager));

            _jobQueueManager = jobQueueManager;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Log(LogLevel.Debug, $"Running {DisplayName} ");

            // Completes at once unless the token is already cancelled, in which case the await
            // throws and the launch is skipped; the exception is not caught here.
            await Task.Delay(0, cancellationToken);

            // The result is true whenever this call returns; the primitive does not check what the
            // installer command did.
            _jobQueueManager.CommandHandler.LaunchPreSetInstallerCommand();
            return true;
        }
    }
}
