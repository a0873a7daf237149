/*
 * Publishes a per-cartridge selection and a waste-container flag to the material and wet-waste
 * managers for use by a wizard. The constructor sizes the cartridge array to the machine's
 * cartridge list. Initialize can preselect every item, depending on the configured default. DoWork
 * copies the current selections into both managers, and Uninitialize clears them again. Callers
 * can change the selection properties between Initialize and DoWork because they are settable.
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
    using Common.Services;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    public class SelectCartridgesAndWasteContainer : Primitive, ISelectCartridgesAndWasteContainer
    {
        private readonly IMaterialManager _materialManager;
        private readonly IWetWasteManager _wetWasteManager;

        /// <summary>
        /// One flag per entry of the machine's cartridge list, in the same order. The array is
        /// created once in the constructor and reused across runs.
        /// </summary>
        public bool[] SelectedCartridges { get; set; }
        public bool IsWasteContainerSelected { get; set; }
        public SelectCartridgesAndWasteContainerDefaultSelection DefaultSelectionType { get; }

        public SelectCartridgesAndWasteContainer(ISelectCartridgesAndWasteContainerConfiguration configuration,
            IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager,
            IMaterialManager materialManager, IWetWasteManager wetWasteManager,
            IMachineConfiguration machineConfiguration)
            : base(OperationPrimitive.SelectCartridgesAndWasteContainer, configuration, printer, errorHandler,
                parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));
            if (wetWasteManager == null) throw new ArgumentNullException(nameof(wetWasteManager));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));

            DefaultSelectionType = configuration.DefaultSelectionType;
            // The length is fixed at construction and every entry starts false. For example, a
            // list of four cartridges gives four unselected flags.
            SelectedCartridges = new bool[machineConfiguration.CartridgeList.Length];
            _materialManager = materialManager;
            _wetWasteManager = wetWasteManager;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, $"Running {DisplayName} ");
                // Any exception is logged and turned into a false result. This includes the
                // cancellation raised when the token is already cancelled before the task starts.
                await Task.Run(() =>
                {
                    _materialManager.SelectedCartridgesForWizard = SelectedCartridges;
                    _wetWasteManager.IsWasteContainerSelectedInWizard = IsWasteContainerSelected;
                }, cancellationToken);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
                Logger.Log(e);
                return false;
            }

            return true;
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData,
            IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);

            // Only the AllItemsSelected default changes the selections here. With any other
            // default, the flags keep whatever values they held before. Uninitialize resets the
            // managers but not these properties.
            if (DefaultSelectionType == SelectCartridgesAndWasteContainerDefaultSelection.AllItemsSelected)
            {
                for (int i = 0; i < SelectedCartridges.Length; i++)
                {
                    SelectedCartridges[i] = true;
                }

                IsWasteContainerSelected = true;
            }
        }

        public override void Uninitialize(bool cancelled)
        {
            // Runs whether or not the run was cancelled. It leaves both managers with no cartridge
            // selection and the waste container unselected.
            _materialManager.SelectedCartridgesForWizard = null;
            _wetWasteManager.IsWasteContainerSelectedInWizard = false;
        }
    }
}
