/*
 * Writes one configured value to one configured register address through the data path wrapper.
 * The constructor copies Address and Value from configuration. DoWork performs the write on a pool
 * thread; it logs and returns false if the write or the task throws, and returns true otherwise.
 * Address and Value have public setters, so whatever they hold when DoWork runs is what gets
 * written.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class WriteHeadboardDriverReg : Primitive, IWriteHeadboardDriverReg
    {
        #region Fields

        private readonly IDataPathWrapper _dataPathWrapper;
        #endregion

        #region Constructors

        public WriteHeadboardDriverReg(IWriteHeadboardDriverRegConfiguration configuration, IPrinter printer, IDataPathWrapper dataPathWrapper,
            IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.WriteHeadboardDriverReg, configuration, printer, errorHandler, parameterManager)
        {

            Address = configuration.Address;
            Value = configuration.Value;
            _dataPathWrapper = dataPathWrapper;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Cancellation before the task starts surfaces as an exception and therefore as false.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            #region Error Handling

            try
            {
                await Task.Run(() =>
                {
                    // Runs on a pool thread so the caller is not blocked by the write.
                    _dataPathWrapper.WriteRegister(Address, Value);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during WriteHeadboardDriverReg");
                Logger.Log(ex);
                return false;
            }

            #endregion
            return true;
        }

        #endregion
        #region IWriteHeadboardDriverReg Members

        public uint Address { get; set; }
        public uint Value { get; set; }

        #endregion
    }
}
