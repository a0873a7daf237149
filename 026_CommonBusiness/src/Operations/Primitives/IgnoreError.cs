/*
 * Adds or removes an (error code, sequence name) pair in a shared filter list, depending on the
 * configured IgnoreErrorType. The constructor resolves the configured error code to an Error
 * through the printer's error table, and Initialize records the sequence name. Both must be in
 * place before DoWork runs, since DoWork builds the pair from them. The filter list is injected,
 * so every IgnoreError built with the same list edits the same entries. Turning the filter off for
 * the last entry asks the printer to raise its active errors again.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.UniLogger;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using static Jaldetia.Common.Utilities.Logging.Logger;

namespace Common.Business.Operations.Primitives
{
    public class IgnoreError : Primitive
    {
        private readonly IgnoreErrorType _ignoreErrorType;
        private readonly IPrinter _printer;

        /// <summary>
        /// Entries are matched on both fields, so the same code ignored by two sequences gives two
        /// separate entries. On adds a new tuple on every run, even when an equal one is already
        /// present.
        /// </summary>
        private ConcurrentList<Tuple<uint /* Error code */, string /* Sequence name */>> _errorFilter;

        private string _sequenceName;

        public IgnoreError(IIgnoreErrorConfiguration configuration,
                            IPrintManager printManager,
                            IErrorHandler errorHandler,
                            IParameterManager parameterManager,
                            ConcurrentList<Tuple<uint /* Error code */, string /* Sequence name */>> errorFilter)
            : base(OperationPrimitive.IgnoreError, configuration, printManager.Printer, errorHandler, parameterManager)
        {
            if (parameterManager == null)
                throw new ArgumentNullException(nameof(parameterManager));

            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));

            if (errorFilter == null)
                throw new ArgumentNullException(nameof(errorFilter));

            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));

            _ignoreErrorType = configuration.IgnoreErrorType;
            _printer = printManager.Printer;
            Error = _printer.ErrorTable.FirstOrDefault(i => i.Key == configuration.ErrorCode).Value;
            // A code missing from the table, or one mapped to code 0, is replaced with
            // CycloneErrorsAlerts.None, so DoWork can read Code and Description without a null
            // check.
            if (Error == null || Error.Code == 0)
            {
                // this error is not mapped in our list of errors
                Log(LogLevel.Error, $"The Error: ({Error?.Code}) - \"{Error?.Description}\" from {Error?.Source} is unrecognized");
                Error = CycloneErrorsAlerts.None;
            }
            _errorFilter = errorFilter;
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);
            // Kept so that On and Off runs in the same sequence add and remove the same pair.
            _sequenceName = sequenceName;
        }

        private Error Error { get; set; }

        protected override Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Log(LogLevel.Debug,
                    $"Running operation {DisplayName}; Error = {Error.Description}; IgnoreErrorType = {_ignoreErrorType}");


                switch (_ignoreErrorType)
                {
                    case IgnoreErrorType.On:
                        lock (_errorFilter)
                            _errorFilter.Add(new Tuple<uint, string>(Error.Code, _sequenceName));
                        break;

                    case IgnoreErrorType.Off:
                        lock (_errorFilter.Lock)
                        {
                            var countBeforeRemove = _errorFilter.Count;
                            // Every matching tuple is selected, so one Off run removes all
                            // duplicates left by repeated On runs; ToArray materialises the query
                            // before RemoveMany edits the list.
                            var sequenceAndErrorCodeTupleToRemove =
                                _errorFilter.Where(t => t.Item1 == Error.Code && t.Item2 == _sequenceName);
                            _errorFilter.RemoveMany(sequenceAndErrorCodeTupleToRemove.ToArray());
                            // Raises only when this call emptied the list. With one entry before
                            // the call and that entry removed, the count goes from 1 to 0 and the
                            // printer is asked. If the list was already empty, or another
                            // sequence's entry remains, nothing is raised.
                            if (_errorFilter.Count == 0 && countBeforeRemove > 0)
                            {
                                Log(LogLevel.Debug, "Calling GetActiveErrors - _errorFilter is empty.");
                                _printer.RaiseActiveErrors();
                            }
                        }

                        break;
                }
            }
            catch (Exception e)
            {
                // Failures are logged and reported as false rather than rethrown.
                Log(LogLevel.Error, $"Exception thrown starting {DisplayName}");
                Log(e);
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }
    }
}
