/*
 * Shared base for the editable view models of single primitives. It keeps the cancellation source,
 * the configuration factory and a maintenance-sequences adapter fetched from the
 * InterfaceRepository, and it stores the initial configuration. Each derived class supplies
 * CreateConfiguration. Run calls it to build a configuration from the current edits, then hands
 * that configuration and the shared token to the adapter, which executes the primitive.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.Interfaces.Primitives;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public abstract class PrimitiveViewModel : DataSharingViewModel, IPrimitiveViewModel, IOperationViewModel
    {
        #region Fields

        /// <summary>
        /// Derived classes build a configuration from their current property values; Run calls this
        /// with no arguments, so id 1 and nextId -1 are used for manual runs.
        /// </summary>
        public abstract IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1);
        protected IOperationConfigurationFactory OperationConfigurationFactory { get; private set; }
        /// <summary>
        /// Owned by the caller and shared; its token goes to every manual run, so cancelling the
        /// source signals that token.
        /// </summary>
        protected readonly CancellationTokenSource TokenSource;
        protected IMaintenanceSequencesAdapter _maintenanceSequencesAdapter;

        #endregion Fields
        #region Constructors

        protected PrimitiveViewModel(OperationPrimitive typePrimitive, CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration configuration, IDragCanvas? dragCanvas = null) : base(typePrimitive, operationConfigurationFactory, configuration, dragCanvas)
        {
            // Fails fast on a missing token source, since Run reads its token without a check.
            if (tokenSource == null) throw new ArgumentNullException(nameof(tokenSource));
            
            _maintenanceSequencesAdapter = InterfaceRepository.Get<IMaintenanceSequencesAdapter>();
            // The adapter must be registered before any primitive view model is built, otherwise
            // construction throws.
            if (_maintenanceSequencesAdapter == null) throw new NullReferenceException(nameof(_maintenanceSequencesAdapter));
            

            TokenSource = tokenSource;
            OperationConfigurationFactory = operationConfigurationFactory;

            // Derived constructors read their initial values separately, but HasChanges and Cancel
            // use this Configuration as their baseline.
            Configuration = configuration;
        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Used when the user runs manually the primitive
        /// </summary>
        public async Task<OperationResult> Run()
        {
            // ConfigureAwait(false) lets the continuation resume off the caller's context.
            return await _maintenanceSequencesAdapter.RunPrimitive(CreateConfiguration(), TokenSource.Token).ConfigureAwait(false);
        }

        public string? Name { get; protected set; }
        #endregion Public Methods
    }
}
