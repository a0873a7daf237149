/*
 * Hands the global test id from configuration to the diagnostic report manager. The id is read
 * once in the constructor, and DoWork passes it on unchanged.
 */
namespace Common.Business.Operations.Primitives
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Business.Interfaces;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Operations;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services.Interfaces;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    public class SetBitId : Primitive, ISetBitId
    {
        private readonly IDiagnosticReport _diagnosticReportManager;
        private IGlobalTestId _globalTestId; 

        public SetBitId(ISetBitIdConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, 
            IParameterManager parameterManager, IDiagnosticReport diagnosticReportManager)
            : base(OperationPrimitive.SetBitId, configuration, printer, errorHandler, parameterManager)
        {
            // A missing diagnostic report manager is rejected at construction.
            _diagnosticReportManager = diagnosticReportManager ?? throw new ArgumentNullException(nameof(diagnosticReportManager));
            _globalTestId = configuration.GlobalTestId;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Trace, $"Running {DisplayName} {_globalTestId}");

            // Throws if the token is already cancelled, so the id is not set. This method does not
            // catch the exception.
            await Task.Delay(0, cancellationToken);

            // Exceptions from the manager are not caught here and leave DoWork before true is
            // returned.
            _diagnosticReportManager.SetBitId(_globalTestId);

            return true;
        }
    }
}
