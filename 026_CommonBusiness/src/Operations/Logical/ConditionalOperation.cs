/*
 * Base for operations that choose between two next steps. The constructor copies the OK and not-OK
 * indices, the title and the prompt from configuration. Run awaits DoWork and turns its boolean
 * into one of the two indices, always reporting success. Subclasses change the condition by
 * overriding DoWork, or replace Run entirely as CheckMachineRestrictions does.
 */
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Logical
{
    public class ConditionalOperation : Operation, ILogical
    {
        #region Constructors

        protected ConditionalOperation(OperationPrimitive primitive, IConditionalConfiguration configuration,
            IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(primitive, configuration, errorHandler, parameterManager)
        {
            OkOperationIndex = configuration.OkOperationIndex;
            NotOkOperationIndex = configuration.NotOkOperationIndex;
            Title = configuration.Title;
            Prompt = configuration.Prompt;
        }

        #endregion
        #region ILogical Members

        public string Prompt { get; }

        public string Title { get; }

        #endregion
        #region Methods

        public override async Task<OperationResult> Run(System.Threading.CancellationToken cancellationToken)
        {
            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Verbose, "Running operation " + DisplayName);
            var result = await DoWork(cancellationToken);
            // True selects OkOperationIndex and false selects NotOkOperationIndex; the chosen
            // index is also kept in NextOperationIndex.
            NextOperationIndex = result ? OkOperationIndex : NotOkOperationIndex;

            return new OperationResult(true, NextOperationIndex);
        }
        /// <summary>
        /// Default condition: it waits two seconds, honouring cancellation, and then always passes.
        /// </summary>
        protected virtual async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            await Task.Delay(2000, cancellationToken);

            return true;
        }

        #endregion
        #region Protected Fields

        /// <summary>
        /// These are set once in the constructor and read by subclasses that pick their own branch.
        /// </summary>
        protected readonly int OkOperationIndex;
        protected readonly int NotOkOperationIndex;

        #endregion
    }
}
