/*
 * Sends up to three independent notifications to the MRW manager: cleansers successful, HOW
 * finished successfully, and purge started. Each is enabled by a flag copied from configuration in
 * the constructor. The flags are settable and can be changed before DoWork runs. DoWork always
 * checks them in that fixed order.
 */
namespace Common.Business.Operations.Primitives
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Operations;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    public class SendMrwMessage : Primitive, ISendMrwMessage
    {
        private readonly IMrwManager _mrwManager;

        public bool IsSendCleansersMrwSuccessful { get; set; }
        public bool IsSendMrwHowSuccessful { get; set; }
        public bool IsSendMrwPurgeStarted { get; set; }

        public SendMrwMessage(ISendMrwMessageConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
            IParameterManager parameterManager, IMrwManager mrwManager)
            : base(OperationPrimitive.SendMrwMessage, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

            // A null MRW manager is rejected at construction, so DoWork never checks for null.
            _mrwManager = mrwManager ?? throw new ArgumentNullException(nameof(mrwManager));

            IsSendCleansersMrwSuccessful = configuration.IsSendCleansersMrwSuccessful;
            IsSendMrwHowSuccessful = configuration.IsSendMrwHowSuccessful;
            IsSendMrwPurgeStarted = configuration.IsSendMrwPurgeStarted;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Trace, $"Running {DisplayName}");

            // Throws if the token is already cancelled, so no notification is sent. Nothing in
            // this method catches that exception.
            await Task.Delay(0, cancellationToken);

            // The flags are checked one by one. If all are false, nothing is sent and the method
            // still returns true.
            if (IsSendCleansersMrwSuccessful)
            {
                _mrwManager.CleansersMrwSuccessful();
            }

            if (IsSendMrwHowSuccessful)
            {
                _mrwManager.ReportHowFinishedSuccessfully();
            }

            if (IsSendMrwPurgeStarted)
            {
                _mrwManager.MrwPurgeStarted();
            }

            // Any exception from a manager call is not caught here and leaves DoWork before true
            // is returned.
            return true;
        }
    }
}
