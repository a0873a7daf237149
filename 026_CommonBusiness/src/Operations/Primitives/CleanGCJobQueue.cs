/*
 * Clears the job queue through the job queue manager, either with or without its history, as the
 * configuration chooses. A success result or a not-initialized result counts as success. After
 * clearing, it waits a fixed interval before reporting success.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.Logging;
using Common.Services;
using Common.Services.Errors;
using JobManagerService;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class CleanGCJobQueue : Primitive, ICleanGCJobQueue
    {
        private readonly IJobQueueManager _jobQueueManager;
        /// <summary>
        /// Set from configuration in the constructor, and can be changed later through WithHistory
        /// before DoWork runs.
        /// </summary>
        private bool withHistory;
        /// <summary>
        /// The pause in milliseconds after a successful clear.
        /// </summary>
        int PollInterval = 3000;

        public CleanGCJobQueue(ICleanGCJobQueueConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IJobQueueManager jobQueueManager) :
                 base(OperationPrimitive.CleanGCJobQueue, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) { throw new ArgumentNullException("configuration"); }
            if (configuration.IsValid != true) { throw new ArgumentOutOfRangeException("configuration"); }
            if (jobQueueManager == null) { throw new ArgumentNullException("jobQueueManager"); }

            _jobQueueManager = jobQueueManager;
            this.withHistory = configuration.WithHistory;
        }


        public bool WithHistory { get { return withHistory; } set { withHistory = value; } }


        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, "Running " + DisplayName + " ");
            try
            {
                eErrorCode res = _jobQueueManager.ClearGCQueue(WithHistory);
                // A not-initialized result is treated like success, so a queue that was never set
                // up does not fail the operation. Every other code is logged and returns false.
                if ((res != eErrorCode.eSuccess) && (res != eErrorCode.eErrorNotInitialized))
                {
                    Logger.Log(LogLevel.Error, "CleanGCJobQueue eError " + res.ToString());
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting " + DisplayName);
                Logger.Log(ex);
                return false;
            }
            // The delay is outside the try block, so a cancellation during the 3000 ms wait comes
            // out of DoWork as an exception instead of returning false.
            await Task.Delay(PollInterval, cancellationToken);
            return true;
        }

    }
}
