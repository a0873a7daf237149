/*
 * Shared state for maintenance operations: channel and head selections, one data object per wizard
 * or procedure, an error code, a recoverable print job, sequence timings and display text. It
 * extends INotifyPropertyChanged, so an implementer can raise change events that bound views
 * observe.
 */
using System.ComponentModel;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Models;

namespace Common.Business.Interfaces
{
    /// <summary>
    /// Interface for maintenance operation data.
    /// </summary>
    public interface IMaintenanceOperationData : INotifyPropertyChanged
    {
        #region Public Interfaces

        /// <summary>
        /// Flag arrays mark several channels or heads at once, while the index properties below
        /// hold a single choice; the interface fixes no array length.
        /// </summary>
        bool[] SelectedChannels { get; set; }

        bool[] SelectedHeads { get; set; }

        int SelectedChannelIndex { get; set; }

        int SelectedHeadIndex { get; set; }

        HowMainMaintenanceData HowMainMaintenanceData { get; set; }

        HRWMainMaintenanceData HRWMainMaintenanceData { get; set; }

        PatternTestMaintanenceData PatternTestMaintanenceData { get; set; }

        BlockStatusMaintenanceData BlockStatusMaintenanceData { get; set; }

        LoadCellCalibrationMaintenanceData LoadCellCalibrationMaintenanceData { get; set; }

        EnvironmentSettingsMaintenanceData EnvironmentSettingsMaintenanceData { get; set; }

        InitialPrinterSetupMaintenanceData InitialPrinterSetupMaintenanceData { get; set; }

        TrayHeightAdjustmentMaintenanceData TrayHeightAdjustmentMaintenanceData { get; set; }

        CollectServiceDataMaintenanceData CollectServiceDataMaintenanceData { get; set; }

        uint ErrorCode { get; set; }

        RecoverablePrintJob RecoverablePrintJob { get; set; }

        ISequenceTimingList SequenceTimingList { get; set; }

        string DisplayData { get; set; }

        /// <summary>
        /// Passes the model factory in after construction instead of through a constructor.
        /// </summary>
        void SetModelFactory(IModelFactory modelFactory);

        void UpdateSequenceTiming(string name, IOperation primitive);

        #endregion Public Interfaces
    }
}
