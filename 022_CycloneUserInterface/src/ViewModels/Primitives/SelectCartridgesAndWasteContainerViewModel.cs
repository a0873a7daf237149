/*
 * A workflow step editor holds the step's default cartridge-selection choice in one enum field and
 * shows it as two radio-style booleans. The constructor reads the supplied configuration, or the
 * factory's stored one when none is given, and seeds that field from it. HasChanges compares the
 * field with Configuration, Cancel restores it from Configuration, and CreateConfiguration builds
 * a new configuration from it and stores it back into Configuration. Later HasChanges and Cancel
 * calls therefore measure against whatever CreateConfiguration last produced.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;

using Common.Business;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class SelectCartridgesAndWasteContainerViewModel : PrimitiveViewModel
    {
        /// <summary>
        /// The cartridge list is set and read only through SelectedCartridges. None of HasChanges,
        /// Cancel or CreateConfiguration uses it.
        /// </summary>
        private ObservableCollection<CartridgeItemViewModel> _cartridgesList;
        private bool _isWasteContainerSelected;
        /// <summary>
        /// This field is the only state behind DefaultSelectionType, AllItemsSelected and
        /// AccordingToLastSelection. Each of those properties is derived from it, so they always
        /// agree.
        /// </summary>
        private SelectCartridgesAndWasteContainerDefaultSelection _defaultSelectionType;

        public SelectCartridgesAndWasteContainerViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null) :
            base(OperationPrimitive.SelectCartridgesAndWasteContainer, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A configuration passed in takes precedence over the factory default. If the one
            // found is not a select-cartridges configuration, the cast yields null and the enum
            // keeps its default value.
            var config =
                opConfiguration == null
                    ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SelectCartridgesAndWasteContainer) as ISelectCartridgesAndWasteContainerConfiguration
                    : opConfiguration as ISelectCartridgesAndWasteContainerConfiguration;
            if (config != null)
            {
                // The backing field is written directly, so no change notification is raised
                // during construction.
                _defaultSelectionType = config.DefaultSelectionType;
            }

            Name = "Select Cartridges and Waste Container";
        }

        [DisplayName("Select cartridges")]
        public ObservableCollection<CartridgeItemViewModel> SelectedCartridges
        {
            get => _cartridgesList;
            set
            {
                _cartridgesList = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Select waste container")]
        public bool IsWasteContainerSelected
        {
            get => _isWasteContainerSelected;
            private set
            {
                _isWasteContainerSelected = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Default Selection Type")]
        public SelectCartridgesAndWasteContainerDefaultSelection DefaultSelectionType
        {
            get { return _defaultSelectionType; }
            private set
            {
                _defaultSelectionType = value;
                // Only the two radio booleans are notified here. DefaultSelectionType itself is
                // not named in any notification.
                NotifyDefaultSelectionTypeChanged();
            }
        }

        /// <summary>
        /// Both booleans depend on the same field, so both are refreshed together. This lets a
        /// bound radio pair uncheck the option that was just left.
        /// </summary>
        private void NotifyDefaultSelectionTypeChanged()
        {
            NotifyPropertyChanged(nameof(AllItemsSelected));
            NotifyPropertyChanged(nameof(AccordingToLastSelection));
        }

        public bool AllItemsSelected
        {
            get { return _defaultSelectionType == SelectCartridgesAndWasteContainerDefaultSelection.AllItemsSelected; }
            // The setter selects this option only when true is written; a radio binding that
            // writes false on uncheck changes nothing.
            set
            {
                if (!value) return;
                _defaultSelectionType = SelectCartridgesAndWasteContainerDefaultSelection.AllItemsSelected;
                NotifyDefaultSelectionTypeChanged();
            }
        }

        public bool AccordingToLastSelection
        {
            get { return _defaultSelectionType == SelectCartridgesAndWasteContainerDefaultSelection.AccordingToLastSelection; }
            set
            {
                // The same true-only rule applies as in AllItemsSelected, so each option is
                // switched on only by its own radio button.
                if (!value) return;
                _defaultSelectionType = SelectCartridgesAndWasteContainerDefaultSelection.AccordingToLastSelection;
                NotifyDefaultSelectionTypeChanged();
            }
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                // When Configuration is absent or of another type, only base.HasChanges decides
                // the result.
                if (Configuration is ISelectCartridgesAndWasteContainerConfiguration current)
                {
                    if (hasChanges == false && _defaultSelectionType != current.DefaultSelectionType) hasChanges = true;
                }
                return hasChanges || base.HasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            if (Configuration is ISelectCartridgesAndWasteContainerConfiguration current)
            {
                // The field is reset without going through a property setter, so the explicit
                // notifications that follow are needed to refresh the radios.
                _defaultSelectionType = current.DefaultSelectionType;
                NotifyDefaultSelectionTypeChanged();
                // By the INotifyPropertyChanged convention, an empty name asks bindings to re-read
                // every property of this object, not only the two radios.
                NotifyPropertyChanged(string.Empty);
            }
        }

        public override Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The returned configuration also becomes the new baseline, so HasChanges reads false
            // right after this call unless the base reports changes.
            Configuration = OperationConfigurationFactory.CreateSelectCartridgesAndWasteContainerConfiguration(Alias, id, nextId, _defaultSelectionType);
            return Configuration;
        }
    }
}
