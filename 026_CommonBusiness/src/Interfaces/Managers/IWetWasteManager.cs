using System;
using System.ComponentModel;
using Common.Business.Interfaces.Models;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Managers
{
    /// <summary>
    /// Contract for wet waste monitoring, covering weight, door, container and full flags. It also
    /// drives the load cell calibration wizard for the waste container. Changes are reported
    /// through PropertyChanged and WithValuePropertyChanged.
    /// </summary>
    public interface IWetWasteManager : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Gets Weight
        /// </summary>
        int WetWasteWeight { get; }

        /// <summary>
        /// Gets WetWasteDoorOpen
        /// </summary>
        bool WetWasteDoorOpen { get; }

        /// <summary>
        /// Gets WetWasteContainerInplace
        /// </summary>
        bool WetWasteContainerInplace { get; }

        /// <summary>
        /// Gets WetWasteContainerSync
        /// </summary>
        bool WetWasteContainerSync { get; }

        ///<summary>
        /// Gets WetWasteFull
        ///</summary>
        bool WetWasteFull { get; }

        /// <summary>
        /// Gets the wet waste almost full flag.
        /// </summary>
        bool WetWasteAlmostFull { get; }

        /// <summary>
        /// Gets WetWasteInfo
        /// </summary>
        IWetWasteInfo GetWetWasteInfo();

        /// <summary>
        /// Gets Wet Waste Pumps Data
        /// </summary>
        IWetWastePumpsData GetWetWastePumpsData();

        /// <summary>
        /// Gets AlertManager
        /// </summary>
        IAlertManager AlertManager { get; set; }

        /// <summary>
        /// Gets IsWasteEnabled
        /// </summary>
        bool IsWasteEnabled();

        /// <summary>
        /// A reference to the Error Manager
        /// </summary>
        IErrorManager ErrorManagerReference { get; set; }

        /// <summary>
        /// the needed amount for the wizard
        /// </summary>
        int NeededAmountForWizard { get; set; }
        /// <summary>
        /// Updates waste amount for wizard.
        /// </summary>
        void UpdateWasteAmountForWizard();

        /// <summary>
        /// Gets or sets whether the load-cell calibration wizard restarted.
        /// </summary>
        bool LoadCellCalibrationWizardRestarted { get; set; }

        /// <summary>
        /// Gets or sets the load cell calib wizard data.
        /// </summary>
        /// <value>
        /// The load cell calib wizard data.
        /// </value>
        ILoadCellCalibWizardData LoadCellCalibWizardData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is waste container selected in wizard.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is waste container selected in wizard; otherwise, <c>false</c>.
        /// </value>
        bool IsWasteContainerSelectedInWizard { get; set; }

        /// <summary>
        /// Takes weight A2D for selected waste container when load cell empty.
        /// </summary>
        void TakeWeightA2DForSelectedWasteContainerWhenLoadCellEmpty();

        /// <summary>
        /// Takes weight A2D for selected waste container when load cell full.
        /// </summary>
        void TakeWeightA2DForSelectedWasteContainerWhenLoadCellFull();

        /// <summary>
        /// Gets the current weight A2D.
        /// </summary>
        int CurrentWeightA2D { get; }

        /// <summary>
        /// Loads the cell calibration finished.
        /// </summary>
        void LoadCellCalibrationFinished();

        /// <summary>
        /// Bypasses the waste pump.
        /// </summary>
        /// <param name="bBypass">if set to <c>true</c> [b bypass].</param>
        void BypassWastePump(bool bBypass);

        /// <summary>
        /// Occurs when property changed with value.
        /// </summary>
        event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;
    }
}
