/*
 * Declares the material manager contract: channel, cartridge and material state exposed as arrays
 * and lists, queries keyed by a cartridge, channel or material index, setters for the intended
 * print and MRW settings, load-cell calibration and bay-selection steps, and a long set of boolean
 * aggregates. It extends INotifyPropertyChanged and also declares WithValuePropertyChanged, so
 * callers get two separate change-notification paths, and IDisposable makes the owner responsible
 * for disposing it. ErrorManagerReference and StateMachine have public setters, so those
 * collaborators can be attached after construction. IMrwManager.InitializeMrwManager takes an
 * instance of this interface, which links the two managers.
 */
#region ***************using directives**************

using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Models;
using Common.Hardware;
using Common.Hardware.Interfaces;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;

#endregion

namespace Common.Business.Interfaces.Managers
{
    public interface IMaterialManager : IManager, IInitializable, IEnabled, INotifyPropertyChanged, IDisposable
    {
        IList<IChannelInfo> Channels { get; }

        IMaterial[] Materials { get; }

        int BayCount { get; }

        int CartridgeCount { get; }

        int ChannelCount { get; }

        ActiveCartridgeInChannel[] ActiveCartridge { get; }

        bool[] ChannelsEnabled { get; }

        float[] CureFactors { get; }

        float[] ChannelVolumesPrinted { get; }

        float[] ChannelWeightPrinted { get; }

        double[] UpdatedMaterialWeightDifference { get; }

        IMaterial GetMaterialForCartridge(int cartridge);

        event EventHandler<CartridgeChangedEventArgs> CartridgeChanged;

        event EventHandler<MaterialConsumptionEventArgs> MaterialWeightChanged;

        event EventHandler<ChannelBayBoolEventArgs> ActiveCartridgeChanged;

        /// <summary>
        /// This event uses PropertyChangedWithValueEventArgs and is separate from the
        /// PropertyChanged event inherited from INotifyPropertyChanged, so subscribing to one does
        /// not deliver the other.
        /// </summary>
        event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        bool SimulatedApiWrapper { get; }

        string CurrentPackage { get; }

        bool[] GetFillingRestrictions();

        void MaterialsUpdate();

        /// <summary>
        /// Returns a bool, while SetIntendedMode and the other SetIntended setters return void, so
        /// this is the only mode call here whose outcome the caller can check.
        /// </summary>
        bool SetPrintMode(WorkingMode modeToSet);

        /// <summary>
        /// These setters take the same values that IMrwManager holds as IntendedWorkingMode,
        /// IntendedMrwPreset, IntendedMrwWithoutFlush, CurrentUserLevel and IntendedPartialMrw, and
        /// that its MrwPrepare and EvaluateMrwConfiguration receive as parameters.
        /// </summary>
        void SetIntendedMode(WorkingMode modeToSet);
        void SetIntendedMrwPreset(IntendedMrwPreset preset);

        void SetIntendedMrwWithoutFlush(bool mrwWithoutFlush);

        void SetCurrentUserLevel(string currentUserLevel);

        void SetIntendedPartialMrw(bool partialMrw);

        void SetCartridgesToChannelsByMode();

        /// <summary>
        /// The count is unsigned, so a negative number of skipped slices cannot be passed; zero is
        /// a valid value.
        /// </summary>
        void SliceCompleted(uint numOfSkippedSlices);

        /// <summary>
        /// Takes a list of doubles named milligrams; SetChannelInTransitionWeightCounter instead
        /// takes a single float counter for one channel and cartridge index.
        /// </summary>
        void UpdateMaterialUsed(IList<double> milligrams);

        ICartridgesInfo GetCartridgeInfo();

        ICartridgesInfo GetCartridgeInfoForQt();

        IChannelsForQt GetChannelsInfoForQt();

        bool IsCartridgePresent(int cartridge);

        int GetNumModelMaterialsInstalled();

        int GetNumModelMaterialsExpected();

        int GetNumSupportMaterialsExpected();

        bool IsModelMaterialValid(int materialIndex);

        bool IsModelCartridgeInChannel(int channel);

        int GetModelMaterialTotalWeight(int materialIndex);

        string GetModelMaterialName(int materialIndex);

        int GetNumSupportMaterialsInstalled();

        bool IsSupportMaterialValid(int materialIndex);

        int GetSupportMaterialTotalWeight(int materialIndex);

        string GetSupportMaterialName(int materialIndex);

        void ResetChannelsConsumption();

        void PrintChannelsConsumption();

        double GetAccumulatedConsumption(int cartridge);

        void ResetChannelMaterialAccumulator(int channel);

        IHaspStatus HaspStatus { get; }

        /// <summary>
        /// These flags share their names with IMrwManager properties; IsMrwWithoutFlush has no
        /// counterpart there, which holds only the IntendedMrwWithoutFlush setting.
        /// </summary>
        bool IsInMrw { get; }

        bool IsHowWarningNeeded { get; }

        bool IsHrwInProgress { get; }

        bool IsMrwApproved { get; }

        bool IsMrwWithoutFlush { get; }

        bool IsMrwReplaced { get; }

        bool IsHowRequired { get; }

        bool IsAirDuctRequired { get; }

        void PrintCartridgeLevelData();

        string GetExpectedMaterialName(int channel);

        IEnumerable<int> GetExpectedMaterialIds();
        int GetExpectedMaterialId(int channel);

        /// <summary>
        /// Returns a ParameterIDs value rather than a material, so the result can be passed to the
        /// ParameterIDs-based getters and SetValue of IParameterManager.
        /// </summary>
        ParameterIDs GetExpectedMaterial(int channel);

        bool IsExpectedMaterialSupport(int channel);

        bool IsCleanser(string materialName);

        void RegisterToPrinter();

		/// <summary>
		/// Settable so the error manager can be attached after construction; IParameterManager
		/// declares a property with the same name and type.
		/// </summary>
		IErrorManager ErrorManagerReference { get; set; }

        float GetDensity(int channel);

        void UpdateFillChannels(bool[] channels);

        int NeededAmountForWizard { get; set; }

        void UpdateMaterialAmountForWizard();

        void UpdateMaterialsPreconditionsMask();

        // Load Cell Calibration
        ICartridgeLoadCellCalibWizardData[] CartridgesLoadCellCalibWizardData { get; }

        bool LoadCellCalibrationWizardRestarted { get; set; }

        /// <summary>
        /// A settable mask of cartridges; set it before the two TakeWeightA2D calls below, whose
        /// names refer to selected cartridges and which take no cartridge argument themselves.
        /// </summary>
        bool[] SelectedCartridgesForWizard { get; set; }

        void TakeWeightA2DForSelectedCartridgesWhenLoadCellEmpty();

        void TakeWeightA2DForSelectedCartridgesWhenLoadCellFull();

        /// <summary>
        /// Completes calibration for one cartridge index, unlike the two weight-taking calls above,
        /// which work without an index.
        /// </summary>
        void LoadCellCalibrationFinished(int cartridge);

        LoadCellCalibrationMaintenanceData LoadCellCalibrationMaintenanceData { get; set; }

        /// <summary>
        /// Both load-cell lookups return ParameterIDs keys for one cartridge, which can be read or
        /// written through IParameterManager.GetFloatValue and SetValue.
        /// </summary>
        ParameterIDs GetCartridgeLoadCellSlopeParameterId(int cartridge);

        ParameterIDs GetCartridgeLoadCellOffsetParameterId(int cartridge);

        // BaySelection for HOW

        Dictionary<int, BaySelectionMode> BayToBaySelectionMode { get; }
        BaySelectionMode CurrentBaySelectionMode { get; }

        void StartStaticAllBaySelectionMode();

        /// <summary>
        /// isKeepIndex is optional and defaults to false, as it does on ExitBaySelectionMode; the
        /// IMrwManager methods of the same names take no such flag.
        /// </summary>
        void StartStaticCurrentPrintBaySelectionMode(bool isKeepIndex = false);

        void ResetCounterForStaticBaySelectionMode();

        /// <summary>
        /// Returns a bool that the caller can test after each advance;
        /// ResetCounterForStaticBaySelectionMode and the AllCyclesOfStaticBaySelectionModeFinished
        /// property are the matching reset and completion checks.
        /// </summary>
        bool NextCounterForStaticBaySelectionMode();

        void ExitBaySelectionMode(bool isKeepIndex = false);

        // End BaySelection for HOW

        bool OverrideExpectedMaterialParameterWithCurrentlyLoadedCartridge(int channel, int channelCartridgeIndex = 0);

        void SetAllExpectedMaterialParametersWithCleansers();

        void UpdateCompatibleMaterials();

        bool AllExpectedCleansers { get; }
        bool AllExpectedTrueDent { get; }
        bool AllExpectedTrueDentTough { get; }

        IScaleWrapper ScaleWrapper { get; }

        bool ScaleIsConnected { get; }

        bool ScaleCableIsConnected { get; }

        bool IsDongleGeneric();

		float GetDropWeightForChannel(int channel);

		IVirtualChannelConfiguration VirtualChannelConfiguration { get; }

		int[] GetMaterialToHeadMap();

        void CalculateActiveChannels();

		int[] GetVirtualChannelAssociations();

		/// <summary>
		/// The supported and current supported modes are separate arrays, and CurrentWorkingMode
		/// and UserWorkingMode are separate values; the interface itself does not fix how each pair
		/// relates.
		/// </summary>
		WorkingMode[] SupportedModes { get; }

		WorkingMode[] CurrentSupportedModes { get; }

		IList<string> AllLicensedMaterials { get; }

		WorkingMode CurrentWorkingMode { get; }

		WorkingMode UserWorkingMode { get; }

		void SetActiveBaySuspicious(int channel);

        string StandardMaintenancePrintModeName { get; }

        List<TContainerInfo> GetLoadedModelTContainerInfo();
        
        List<TContainerInfo> GetLoadedSupportTContainerInfo();

        List<TCartridgeInfo> GetLoadedTCartridgeInfoList();

        bool AllCartridgesPresent { get; }

        bool AnyCartridgesPresent { get; }

        bool AllUpperBayCartridgesPresent { get; }

        bool AllLowerBayCartridgesPresent { get; }

        bool AllCartridgesNotPresent { get; }

        bool AllUpperBayCartridgesEnabled { get; }

        bool AllLowerBayCartridgesEnabled { get; }

        bool AllUpperBayCartridgesNotPresent { get; }

        bool AllLowerBayCartridgesNotPresent { get; }

        /// <summary>
        /// The per-index checks take a plain int channelCartridgeIndex, whereas
        /// SetChannelInTransitionWeightCounter takes a CartridgeIndex value.
        /// </summary>
        bool AllBayIndexCartridgesPresent(int channelCartridgeIndex);

        bool AllBayIndexCartridgesEnabled(int channelCartridgeIndex);

        bool AllBayIndexCartridgesNotPresent(int channelCartridgeIndex);

        bool IsCurrentHOWChannelLoadedWithToughMaterial { get; }

        bool AllCartridgesExpectedMaterialCleanser { get; }

        bool AllCartridgesExpectedMaterialNotCleanser { get; }

        bool AllCyclesOfStaticBaySelectionModeFinished { get; }
        bool AllChannelsEnabled { get; }

        bool AllPrinterBaysEnabled { get; }

        bool AllChannelsCalibrated { get; }

        bool AllCartridgesCleanser { get; }

        bool AllUpperBayCartridgesCleanser { get; }

        bool AllLowerBayCartridgesCleanser { get; }

        bool AllBayIndexCartridgesCleanser(int channelCartridgeIndex);

        bool AllCartridgesNotCleanser { get; }

        bool AreNoCleansersOrCleansersAllowedIfExist { get; }

        bool AllChannelsNetWeightForWizard { get; }

        bool AllChannelsNetWeightForPreheaterFlush { get; }

        bool AllChannelsNetWeightForBIT { get; }

        bool AllChannelsUsable { get; }

        bool AllUpperBayCartridgesNetWeightsMatchForLongShutdown { get; }

        bool AllCartridgesNetWeightsMatchForLongShutdown { get; }

        bool IsWasteContainerLevelMatchForLongShutdown { get; }
        bool IsWasteContainerLevelMatchForBIT { get; }

        bool AnyLoadCellDisconnectedChannel { get; }

        bool AnyCartridgeLoadCellDisconnected { get; }

        bool IsFlexPrintModeEnabled();

        bool IsToughLoaded();
        
        bool IsToughMaterialLoadedInChannel(int channel);

        void RefreshActiveCartridges();

        float[] MaterialRefillAlarmThresholdParam { get;  }

        /// <summary>
        /// Settable, like ErrorManagerReference, so the state machine can be assigned after
        /// construction.
        /// </summary>
        IStateMachine StateMachine { get; set; }

        bool IsCartridgeError(uint errorCode);

        /// <summary>
        /// Each list entry is an Error array, so every item carries a list of errors rather than a
        /// single one.
        /// </summary>
        IList<Error[]> AllCartridgesErrors { get; }
        IList<Error[]> AllChannelsErrors { get; }

        bool IsChannelUsable(int channel);
        /// <summary>
        /// Returns an int array rather than a single index, so one error code can be reported
        /// against several channels; IsCartridgeError takes the same uint code.
        /// </summary>
        int[] GetChannelFromErrorCode(uint errorCode);

        void SetChannelInTransitionWeightCounter(int channel, CartridgeIndex cartridgeIndex, float counterMg);

        /// <summary>
        /// Write-only: callers can set this flag but cannot read it back through this interface.
        /// </summary>
        bool IsUpdateCompatibleMaterialsNeeded { set; }

        /// <summary>
        /// One initializer is named for the current mode and one for the intended mode, paralleling
        /// CurrentWorkingMode and SetIntendedMode.
        /// </summary>
        void InitChannelRelatedCartridgesInTransitionInfoByMode();
        void InitIntendedChannelRelatedCartridgesInTransitionInfoByIntendedMode();
    }
}
