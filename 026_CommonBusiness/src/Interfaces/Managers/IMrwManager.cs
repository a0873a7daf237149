/*
 * Declares the MRW manager contract: settable intended mode, preset, flush, user-level and partial
 * options, read-only status flags, and calls for preparing, evaluating and reporting MRW steps.
 * InitializeMrwManager hands it the channel array, the active bay-selection mode and the
 * IMaterialManager. ErrorManager and MaintenanceManager can be injected through setters.
 */
#region

using Common.Business.Models;
using Common.Services;
using Common.Services.Interfaces;
using System.Collections.Generic;

#endregion

namespace Common.Business.Interfaces.Managers
{
    public interface IMrwManager
    {
        WorkingMode IntendedWorkingMode { get; set; }

        IntendedMrwPreset IntendedMrwPreset { get; set; }

        bool IntendedMrwWithoutFlush { get; set; }

        string CurrentUserLevel { get; set; }

        bool IntendedPartialMrw { get; set; }

        bool IsInMrw { get; }

        bool IsHrwInProgress { get; }

        bool IsMrwApproved { get; }

        bool IsMrwReplaced { get; }

        bool IsHowRequired { get; }

        bool IsHowWarningNeeded { get; }
        
        BaySelectionMode ActiveBaySelectionMode { get; }

        IErrorManager ErrorManager { get; set; }

        IMaintenanceManager MaintenanceManager { get; set; }

        /// <summary>
        /// Takes the material ids per channel plus the same option set that
        /// EvaluateMrwConfiguration receives, with an added howRun flag; evaluation returns an
        /// IMrwSelectionEvaluation, while preparation returns nothing.
        /// </summary>
        void MrwPrepare(
            int[] channelsMaterialIds,
            bool howRun,
            WorkingMode mode,
            WorkingMode[] supportedModes,
            IntendedMrwPreset preset,
            bool mrwWithoutFlush,
            string currentUserLevel,
            bool partialMrw);

        /// <summary>
        /// Receives the IPrintManager as an argument rather than holding a reference to it.
        /// </summary>
        void ReportStartMrwPrint(IPrintManager printManager);

        void CleansersMrwSuccessful();

        void MrwWithoutFlushStartedAndCompleted();

        void MrwPurgeStarted();

        void SaveMrwSnapshot(bool isUpdateTypeBegin);

        void ReportHowFinishedSuccessfully();

        void StartStaticBaySelectionMode();

        void ExitBaySelectionMode();

        void InitializeMrwManager(ChannelInfo[] channels, BaySelectionMode activeBaySelectionMode, IMaterialManager materialManager);

        IMrwSelectionEvaluation EvaluateMrwConfiguration(
            WorkingMode printMode,
            int[] selectedMaterials,
            IntendedMrwPreset preset,
            WorkingMode[] supportedMaterials,
            bool mrwWithoutFlush,
            string currentUserLevel,
            bool partialMrw);

        IMrwPresetsConfiguration GetMrwPresetsConfiguration();

        IList<ChannelMrwStatus> RecoverMrwStatus();

        void RegisterToPrinter();

        (float counterMg, ParameterIDs counterParameterId) GetCurrentChannelInTransitionWeightCounterMgFromDb(int channel, CartridgeIndex cartridgeIndex);
    }
}
