/*
 * Writes one configured value to one configured head board register through the printer interface.
 * The constructor copies Address and Value from configuration. DoWork issues the write on a pool
 * thread; it logs any exception, cancellation included, and returns false, and returns true
 * otherwise. It differs from WriteHeadboardDriverReg only in sending the write through IPrinter
 * rather than a data path wrapper.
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
    public class WriteHeadboardReg : Primitive, IWriteHeadboardReg
    {
        #region Constructors

        public WriteHeadboardReg(IWriteHeadboardRegConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.WriteHeadboardReg, configuration, printer, errorHandler, parameterManager)
        {

            Address = configuration.Address;
            Value = configuration.Value;
        }

        #endregion
        #region Methods

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            // Taken into a local before the lambda runs on the pool thread.
            var printer = Printer;
            #region Error Handling

            try
            {
                await Task.Run(() =>
                {
                    printer.WriteHeadboardReg(Address, Value);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during WriteHeadboardReg");
                Logger.Log(ex);
                return false;
            }

            #endregion
            return true;
        }

        #endregion
        #region IWriteHeadboardReg Members

        /// <summary>
        /// Settable after construction; DoWork writes whatever these hold when it runs.
        /// </summary>
        public uint Address { get; set; }
        public uint Value { get; set; }

        #endregion
    }
}
