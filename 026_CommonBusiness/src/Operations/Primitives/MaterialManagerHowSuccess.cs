/*
 * Calls ReportHowFinishedSuccessfully on the MRW manager once per run and then lets the sequence
 * continue.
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
    /// <summary>
    /// <para>Trigger how-successful to MRW </para>
    /// </summary>
    public class MaterialManagerHowSuccess : Primitive, IMaterialManagerHowSuccess
    {
        private IMrwManager _mrwManager;

        public MaterialManagerHowSuccess(IMaterialManagerHowSuccessConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager, IPrintManager printManager,
            IMrwManager mrwManager)
            : base(OperationPrimitive.MaterialManagerHowSuccess, configuration, printer, errorHandler, parameterManager)
        {
            // A null configuration gives ArgumentNullException and an invalid one
            // ArgumentOutOfRangeException. The MRW manager must also be present.
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            if (mrwManager == null)
                throw new ArgumentNullException(nameof(mrwManager));
            _mrwManager = mrwManager;
        }


        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running " + DisplayName);
            // An already cancelled token makes this await throw, so nothing is reported to the MRW
            // manager.
            await Task.Delay(0,cancellationToken);
            // No result is read back, so the step succeeds unless this call throws.
            _mrwManager.ReportHowFinishedSuccessfully();
            return true;
        }
    }
}
