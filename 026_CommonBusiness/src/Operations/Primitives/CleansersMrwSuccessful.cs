/*
 * Reports that a cleansers MRW step succeeded by calling the MRW manager once when the primitive
 * runs. The constructor rejects a null configuration, an invalid configuration and a null manager.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Jaldetia.Common.Utilities.Logging;
using Common.Services;
using Common.Services.Errors;
using Common.Business.Configuration.Primitives;
using Common.Hardware.Interfaces.Printer;

using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class CleansersMrwSuccessful : Primitive, ICleansersMrwSuccessful
    {
        IMrwManager _mrwManager;

        public CleansersMrwSuccessful(ICleansersMrwSuccessfulConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IMrwManager mrwManager) :
           base(OperationPrimitive.CleansersMrwSuccessful, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) { throw new ArgumentNullException("configuration"); }
            if (configuration.IsValid != true) { throw new ArgumentOutOfRangeException("configuration"); }
            if (mrwManager== null) { throw new ArgumentNullException("mrwManager"); }
            _mrwManager = mrwManager;
    }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, "Running " + DisplayName + " ");
            // A token that is already cancelled stops the run here, before the manager is
            // notified. Otherwise the notification is sent and the result is always true.
            await Task.Delay(0, cancellationToken);
            _mrwManager.CleansersMrwSuccessful();
            return true;
        }
    }
}
