using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Errors;
using Jaldetia.Common.Utilities.Events;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations
{
    /// <summary>
    /// User Operation Base
    /// </summary>
    public abstract class Operation : PrinterClientBase, IOperation
    {
        #region members

        /// <summary>
        /// Kept so Dispose can detach the same handler that the constructor attached.
        /// </summary>
        protected readonly IErrorHandler ErrorHandler;
        protected readonly IParameterManager ParameterManager;

        #endregion

        #region events

        /// <summary>
        /// An event that occurs when an error occurs within the operation
        /// </summary>
        private event EventHandler<ErrorEventArgs> Error;

        #endregion

        #region Constructor

        protected Operation(OperationPrimitive primitive, IOperationConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager)
        {
            // None is not a usable primitive, so constructing with it throws.
            if (primitive == OperationPrimitive.None)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            // An invalid configuration throws here, so every operation starts from a valid alias,
            // index and next index.
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));

            ErrorHandler = errorHandler;
            ParameterManager = parameterManager;

            Primitive = primitive;
            Alias = configuration.Alias;
            Index = configuration.Index;
            // Copied from the configuration but settable later, so the sequence can jump out of
            // index order.
            NextOperationIndex = configuration.NextOperationIndex;

            // Attached for the lifetime of the operation; Dispose detaches it, and without that
            // the error handler keeps the operation reachable.
            Error += ErrorHandler.OnError;
        }

        #endregion

        #region IOperation

        /// <summary>
        /// Gets the primitive
        /// </summary>
        /// <remarks>operations leverage 'building block' operations</remarks>
        public OperationPrimitive Primitive { get; protected set; }

        /// <summary>
        /// Gets the operation alias (human-readable name)
        /// </summary>
        /// <remarks>should be unique within the operation sequence from the maintenance state</remarks>
        public string Alias { get; }

        /// <summary>
        /// Gets the operation index (should be unique within the operation sequence)
        /// </summary>
        /// <remarks>sequence ids are index ordered</remarks>
        public int Index { get; }

        /// <summary>
        /// Gets or sets the next operation index (the operation sequence doesn't need to be executed in order)
        /// <remarks>operation sequences can be executed out-of-order</remarks>
        /// </summary>
        public int NextOperationIndex { get; set; }

        /// <summary>
        /// Gets a name to display in the user interface
        /// <remarks>used to check if the operation is shown or not in the machine programming page</remarks>
        /// </summary>
        public string DisplayName => CamelCaseConverter.CamelCaseToFullString(Primitive.ToString());

        /// <summary>
        /// Initialize the operation (put method in public interface for interface testing)
        /// </summary>
        public virtual void OperationsAccessor(IOperationsAccessor operationsAccessor = null)
        {

        }

        /// <summary>
        /// Initialize the operation
        /// </summary>
        /// <param name="sequenceName">sequence name the operation will execute within</param>
        /// <param name="guid">unique identifier of the operation</param>
        /// <param name="cancellationToken">allows the user to cancel the operation</param>
        /// <param name="maintenanceOperationData">configuration data for the operation</param>
        /// <param name="errorStatus">error status at the point of operation invocation</param>
        public virtual void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            // Overrides that change this method should call the base, otherwise
            // MaintenanceOperationData stays null.
            MaintenanceOperationData = maintenanceOperationData;
        }

        /// <summary>
        /// Uninitialize the operation
        /// </summary>
        /// <param name="cancelled">true - cancelled, false otherwise</param>
        public virtual void Uninitialize(bool cancelled)
        {
        }

        /// <summary>
        /// Cancel the operation
        /// </summary>
        public virtual void Cancel(CancellationToken cancellationToken, bool userCancel = false, bool runPrintJobCancel = false, bool timeoutCancel = false)
        {
        }

        /// <summary>
        /// Run the operation
        /// </summary>
        /// <param name="token">cancellation token</param>
        public abstract Task<OperationResult> Run(CancellationToken token);

        #endregion

        protected IMaintenanceOperationData MaintenanceOperationData { get; private set; }

        #region methods

        /// <summary>
        /// Raise an event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">error event args</param>
        protected void RaiseEvent(object sender, ErrorEventArgs e)
        {
            Error?.Invoke(sender, e);
        }

        /// <summary>
        /// Raise an error event
        /// </summary>
        /// <param name="errorCode">error code</param>
        protected void RaiseEvent(uint errorCode)
        {
            // The code is wrapped in ErrorData before it reaches the handler.
            Error?.Invoke(this, new ErrorEventArgs(new ErrorData(errorCode)));
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The base Dispose is not called here.
                if (ErrorHandler != null) Error -= ErrorHandler.OnError;
            }
        }
        #endregion
    }
}
