/*
 * Raises a configured error either at once, as an event, or later, by storing it on an error
 * accessor so it is thrown when the user cancels. The constructor resolves the configured code
 * against the known error list. Set must supply the accessor before DoWork runs the cancel
 * variant.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class RaiseErrorOperation : Primitive, IErrorAccessorSet
    {
        private IErrorAccessor? _errorAccessor;
        private readonly RaiseErrorType _type;

        public RaiseErrorOperation(IRaiseErrorOperationConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.RaiseErrorOperation, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
            { 
                throw new ArgumentNullException(nameof(configuration));
            }

            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));

            _type = configuration.RaiseErrorType;

            // A code that is not in the list, or a matching entry whose code is 0, resolves to
            // CycloneErrorsAlerts.None, so Error is never null after construction.
            Error = CycloneErrorsAlerts.Errors.FirstOrDefault(i => i.Code == configuration.ErrorCode);
            if ((Error == null) || (Error.Code == 0))
            {
                Error = CycloneErrorsAlerts.None;
            }
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            // import to eliminate warning (this statement is added to remove the warning about
            // the lack of an await statement in this method. Although it doesn't use
            // the async/await feature, there should be no issue with the warning being present
            await Task.Delay(0, cancellationToken);

            Logger.Log(LogLevel.Debug, $"Running operation {DisplayName}; Error = {Error.Description}; RaiseErrorType = {_type}");

            // A type that matches neither case does nothing, and the result is still true.
            switch(_type)
            {
                case RaiseErrorType.RaiseErrorAfterUserCancel:
                    // Uses the accessor passed to Set; without an earlier Set call this line
                    // throws, and nothing in this method catches it.
                    _errorAccessor.ErrorThrownOnCancel = Error;
                    break;

                case RaiseErrorType.RaiseErrorImmediately:
                    RaiseEvent(this, new ErrorEventArgs(Error.Code));
                    break;
            }

            return true;
        }

        private Error Error { get; set; }

        /// <summary>
        /// Null is rejected; a later call replaces the stored accessor.
        /// </summary>
        public void Set(IErrorAccessor errorAccessor)
        {
            if (errorAccessor == null)
            {
                throw new ArgumentNullException(nameof(errorAccessor));
            }

            _errorAccessor = errorAccessor;
        }
    }
}
