/*
 * Reads one headboard register at the configured address through the printer, as a synchronous
 * primitive whose result only reports whether the read call threw; the value read is not kept
 * here.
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
    public class ReadHeadboardReg : Primitive, IReadHeadboardReg
    {
        public ReadHeadboardReg(IReadHeadboardRegConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager) : base(OperationPrimitive.ReadHeadboardReg, configuration, printer, errorHandler, parameterManager)
        {
            Address = configuration.Address;
        }
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                // Cancellation before the task runs surfaces as an exception and is reported as
                // false, like any other failure.
                await Task.Run(() =>
                {
                    Printer.ReadHeadboardReg(Address);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during ReadHeadboardReg");
                Logger.Log(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Settable after construction; DoWork reads it at the time it runs.
        /// </summary>
        public int Address { get; set; }
    }
}
