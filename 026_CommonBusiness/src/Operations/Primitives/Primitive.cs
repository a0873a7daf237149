using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// Base for single-step operations; DoWork carries out the step and its bool becomes the
    /// OperationResult success flag.
    /// </summary>
    public abstract class Primitive : Operation, IPrimitive
    {
        protected abstract Task<bool> DoWork(CancellationToken cancellationToken);

        protected Primitive(OperationPrimitive primitive, IOperationConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager) : base(primitive, configuration, errorHandler, parameterManager)
        {
            // Printer is required by every derived step, so a missing printer fails at
            // construction rather than on first use.
            if (printer == null)
                throw new ArgumentNullException(nameof(printer));
            Printer = printer;
        }

        protected IPrinter Printer { get; private set; }

        // We provide a default implementation here, because operations don't usually
        // return an error code/details; They indicate success or failure simply by throwing
        // an exception. The exception is captured in the DoWork implementation
        // in the derived class.
        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            var success = await DoWork(cancellationToken);
            // The next index is passed through unchanged on failure too; the caller decides what
            // to do with success being false.
            return new OperationResult(success, NextOperationIndex);
        }
    }
}
