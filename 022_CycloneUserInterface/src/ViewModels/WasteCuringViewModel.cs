/*
 * Exposes the waste curing manager adapter's state as a dockable tool pane, reading every value
 * straight from the adapter rather than storing copies. For a fixed set of properties, the
 * adapter's PropertyChanged events are re-raised under the same names, so bindings to this view
 * model update when the adapter's values change. Dispose detaches that handler and drops the
 * adapter reference.
 */
using System;
using System.ComponentModel;
using Common.Business;
using Common.Business.Config;
using Common.Business.Interfaces.Data;
using Common.Business.Interfaces.Managers;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Dock;
using Jaldetia.Common.Utilities.Logging;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// Waste Curing Tab ViewModel
    /// </summary>
    public class WasteCuringViewModel : ToolViewModelBase, IWasteCuringViewModel, IWasteCuringManager
    {
        /// <summary>
        /// Not readonly because Dispose sets it to null; every getter below dereferences it, so
        /// properties must not be read after disposal.
        /// </summary>
        private IWasteCuringManagerAdapter _wasteCuringManagerAdapter;

        /// <summary>
        /// Constructor
        /// </summary>
        public WasteCuringViewModel()
            : base("WasteCuringViewModel", "WasteCuring", "Waste Curing")
        {
            _wasteCuringManagerAdapter = InterfaceRepository.Get<IWasteCuringManagerAdapter>();
            if (_wasteCuringManagerAdapter == null)
                throw new NullReferenceException("_wasteCuringManagerAdapter");

            // Without this subscription, the pass-through getters would never notify bindings of
            // changes.
            _wasteCuringManagerAdapter.PropertyChanged += OnWasteCuringManagerPropertyChanged;
        }

        #region Implementation of IWasteCuringManager

        public bool   PipelineRunning                { get => _wasteCuringManagerAdapter.PipelineRunning;       }
        public float  DosageUnitsInAccumulators      { get => _wasteCuringManagerAdapter.DosageUnitsInAccumulators;  }
        public float  DosageUnitsInPipeline          { get => _wasteCuringManagerAdapter.DosageUnitsInPipeline; }
        public float  DosageUnitsAccumulated         { get => _wasteCuringManagerAdapter.DosageUnitsAccumulated; }
        public float CalculatedWasteCartridgeVolume { get => _wasteCuringManagerAdapter.CalculatedWasteCartridgeVolume; }

        public bool WasteCureRunning            { get => _wasteCuringManagerAdapter.WasteCureRunning; }
        public int  WasteContainerLevelRaw      { get => _wasteCuringManagerAdapter.WasteContainerLevelRaw; }
        public int  WasteContainerReferenceLowerRaw    { get => _wasteCuringManagerAdapter.WasteContainerReferenceLowerRaw; }
        public int  WasteContainerReferenceUpperRaw   { get => _wasteCuringManagerAdapter.WasteContainerReferenceUpperRaw; }
        /// <summary>
        /// Returns CalculatedWasteCartridgeVolume from the adapter, so it always equals that
        /// property.
        /// </summary>
        public float WasteContainerCalculatedLevel       { get => _wasteCuringManagerAdapter.CalculatedWasteCartridgeVolume; }
        public int SideDuty                     { get => _wasteCuringManagerAdapter.SideDuty; }
        public int TopDuty                      { get => _wasteCuringManagerAdapter.TopDuty; }

        public DateTime? LastCureTime { get => _wasteCuringManagerAdapter.LastCureTime; }
        #endregion

        /// <summary>
        /// Read from the adapter on each call; no change notification covers this method's result.
        /// </summary>
        public float GetDosageUnitsInAccumulator(WasteInlet inlet) => _wasteCuringManagerAdapter.GetDosageUnitsInAccumulator(inlet);

        private void OnWasteCuringManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only names in this list are forwarded. WasteContainerCalculatedLevel is not listed; it
            // is refreshed together with CalculatedWasteCartridgeVolume.
            switch (e.PropertyName)
            {
                // nameof yields this class's own property names, so forwarding works only where
                // the adapter raises exactly the same spelling.
                case nameof(PipelineRunning):
                case nameof(DosageUnitsInAccumulators):
                case nameof(DosageUnitsInPipeline):
                case nameof(DosageUnitsAccumulated):
                case nameof(CalculatedWasteCartridgeVolume):
                case nameof(WasteCureRunning):
                case nameof(WasteContainerLevelRaw):
                case nameof(WasteContainerReferenceLowerRaw):
                case nameof(WasteContainerReferenceUpperRaw):
                case nameof(LastCureTime):
                case nameof(SideDuty):
                case nameof(TopDuty):
                    NotifyPropertyChanged(e.PropertyName);
                    if (e.PropertyName == nameof(CalculatedWasteCartridgeVolume))
                        NotifyPropertyChanged(nameof(WasteContainerCalculatedLevel));
                    break;
            }
        }

        #region Disposing

        /// <summary>
        /// Unhooking removes the adapter's event reference to this view model; the null check makes
        /// a second Dispose call skip this step.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_wasteCuringManagerAdapter != null)
                {
                    _wasteCuringManagerAdapter.PropertyChanged -= OnWasteCuringManagerPropertyChanged;
                    _wasteCuringManagerAdapter = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        public void RegisterToPrinter()
        {

        }
    }
}
