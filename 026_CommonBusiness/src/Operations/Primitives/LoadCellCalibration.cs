/*
 * Drives one stage of a load cell calibration wizard for the cartridges and the wet waste
 * container. Each instance is fixed to the stage given by its configuration, and DoWork branches
 * on that stage. Selection stages 1 and 3 decide which items sit on the load cell in the current
 * cycle and write per-item LoadCellCalibWizardData into the material and wet waste managers.
 * Stages 2 and 4 ask those managers to record empty and full A2D readings; stage 5 turns the
 * readings and the known full weight into a slope and offset checked against parameter limits, and
 * Finalize writes them to the parameter store. The managers' wizard data and restart flags are the
 * state shared between stages, while cycle counters and selection snapshots live in the instance
 * and persist across repeated DoWork calls. Results reach MaintenanceOperationData through
 * PostResults only while the maintenance data object created by stage 1's Initialize exists.
 */
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Managers;
using Common.Business.Models;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Interfaces.Printer.Printhead;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using UsageGroup = Common.Services.ChannelType;

namespace Common.Business.Operations.Primitives
{
	/// <summary>
	/// The instance keeps state between calls: Stage 1 and Stage 3 each hold a cycle counter here.
	/// Calling DoWork again on the same instance moves on to the next cycle instead of repeating
	/// the first.
	/// </summary>
	public class LoadCellCalibration : Primitive, ILoadCellCalibration
	{
		#region Properties
		/// <summary>
		/// Set once from the configuration. Initialize, Uninitialize, DoWork and the selection
		/// helpers all branch on this value.
		/// </summary>
		public LoadCellCalibWizardStage WizardStage { get; }

		#endregion
		#region Fields
		readonly IMaterialManager _materialManager;
		readonly IWetWasteManager _wetWasteManager;
		readonly IParameterManager _parameterManager;
		/// <summary>
		/// Cartridge selection for the cycle now running, indexed by cartridge number. It is null
		/// until the first selection pass and is rebuilt by CalculateSelectionForCurrentCycle on
		/// each pass.
		/// </summary>
		bool[] _selectedCartridgesForCurrentCycle = null;
		bool _isWasteContainerSelectedForCurrentCycle = false;
		/// <summary>
		/// Selection captured at the start of a wizard run, or when Stage 3 restarts. Every later
		/// cycle is derived from this snapshot, not from the live manager state.
		/// </summary>
		bool[] _initialSelectedCartridges = null;
		bool _initialIsWasteContainerSelected = false;

		/// <summary>
		/// How Stage 3 spreads the snapshot over cycles. CalculateIfSeveralCyclesNeeded picks the
		/// value from the count of selected cartridges against _maxAllowedFullCartridgesToUse and
		/// from whether the waste container is selected.
		/// </summary>
		enum NumOfCyclesEnum
		{
			WasteCycleOnly = 0,
			OneCycleOnly_NoWasteSelected,
			OneCycleForCatrdiges_Plus_WasteCycle,
			SeveralCyclesForCartrdiges_NoWasteSelected,
			SeveralCyclesForCartrdiges_Plus_WasteCycle
		};
		NumOfCyclesEnum _numOfCyclesEnum = NumOfCyclesEnum.WasteCycleOnly;
		/// <summary>
		/// -1 means no cycle has started yet. Each selection pass increments it before use, so the
		/// first pass works on cycle 0.
		/// </summary>
		int _nCurrentCycle = -1;
		/// <summary>
		/// Upper bound on Stage 3 cycles in the several-cycles modes, read from the machine
		/// configuration.
		/// </summary>
		int _nCycles;
		/// <summary>
		/// Ensures the waste container is offered in only one Stage 3 cycle; see
		/// SetSelectedWasteContainerForCurrentCycle.
		/// </summary>
		bool _wasWasteAlreadySelected = false;
		/// <summary>
		/// Equals the channel count. Selecting more cartridges than this forces one of the
		/// several-cycles modes.
		/// </summary>
		readonly int _maxAllowedFullCartridgesToUse;

		/// <summary>
		/// Limits for computed slopes, read once in the constructor. A slope outside its InRange
		/// check marks the item Failed with slope and offset set to 0.
		/// </summary>
		readonly float _dbCartridgesLoadCellSlopeMax;
		readonly float _dbCartridgesLoadCellSlopeMin;
		readonly float _dbWetWasteSlopeMax;
		readonly float _dbWetWasteSlopeMin;

		/// <summary>
		/// Limits for the computed offset in grams, one pair for cartridges and one for the waste
		/// container, applied the same way as the slope limits.
		/// </summary>
		readonly int _dbCartridgesLoadCellOffsetInGramsMax;
		readonly int _dbCartridgesLoadCellOffsetInGramsMin;
		readonly int _dbWetWasteOffsetInGramsMax;
		readonly int _dbWetWasteOffsetInGramsMin;

		#endregion
		#region CTOR
		/// <summary>
		/// Checks every collaborator before use, then reads the eight calibration limits from the
		/// parameter manager. The limit fields are readonly and read only here, so this instance
		/// does not see later changes to those parameters.
		/// </summary>
		public LoadCellCalibration(
			ILoadCellCalibrationConfiguration configuration,
			IPrinter printer,
			IErrorHandler errorHandler,
			IParameterManager parameterManager,
			IMaterialManager materialManager,
			IWetWasteManager wetWasteManager,
			IMachineConfiguration machineConfiguration)
			: base(OperationPrimitive.LoadCellCalibration, configuration, printer, errorHandler, parameterManager)
		{
			if (configuration == null)
				throw new ArgumentNullException(nameof(configuration));

			if (!configuration.IsValid)
				throw new ArgumentOutOfRangeException(nameof(configuration));

			if (materialManager == null)
				throw new ArgumentNullException(nameof(materialManager));

			if (wetWasteManager == null)
				throw new ArgumentNullException(nameof(wetWasteManager));

			if (parameterManager == null)
				throw new ArgumentNullException(nameof(parameterManager));

			if (machineConfiguration == null)
				throw new ArgumentNullException(nameof(machineConfiguration));

			_materialManager = materialManager;
			_wetWasteManager = wetWasteManager;
			_parameterManager = parameterManager;
			_nCycles = machineConfiguration.NumOfLoadCellCycles;
			WizardStage = configuration.WizardStage;
			_maxAllowedFullCartridgesToUse = _materialManager.ChannelCount;

			_dbCartridgesLoadCellOffsetInGramsMin = (int)_parameterManager.GetValue(ParameterIDs.CartridgesLoadCellOffsetInGramsMinValue, false);
			_dbCartridgesLoadCellOffsetInGramsMax = (int)_parameterManager.GetValue(ParameterIDs.CartridgesLoadCellOffsetInGramsMaxValue, false);
			_dbCartridgesLoadCellSlopeMin = (float)_parameterManager.GetValue(ParameterIDs.CartridgesLoadCellSlopeMinValue, false);
			_dbCartridgesLoadCellSlopeMax = (float)_parameterManager.GetValue(ParameterIDs.CartridgesLoadCellSlopeMaxValue, false);

			_dbWetWasteOffsetInGramsMin = (int)_parameterManager.GetValue(ParameterIDs.WetWasteOffsetInGramsMinValue, false);
			_dbWetWasteOffsetInGramsMax = (int)_parameterManager.GetValue(ParameterIDs.WetWasteOffsetInGramsMaxValue, false);
			_dbWetWasteSlopeMin = (float)_parameterManager.GetValue(ParameterIDs.WetWasteSlopeMinValue, false);
			_dbWetWasteSlopeMax = (float)_parameterManager.GetValue(ParameterIDs.WetWasteSlopeMaxValue, false);
		}

		#endregion
		/// <summary>
		/// Only Stage 1 starts a new wizard run here: it clears the cycle state, creates the
		/// maintenance data with an empty result slot per cartridge, and turns the waste pump
		/// bypass on. Stage 3 resets its own cycle state later, in DoWork, when it sees the restart
		/// flags.
		/// </summary>
		public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
		{
			base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);

			if (WizardStage == LoadCellCalibWizardStage.Stage_1_SelectItemsBeforeRemovingFromLoadCell)
			{
				_selectedCartridgesForCurrentCycle = null;
				_isWasteContainerSelectedForCurrentCycle = false;
				// Resetting the counter to -1 makes the next DoWork take the first-run path, which
				// snapshots the selection and wipes old wizard data.
				_nCurrentCycle = -1;

				// create LoadCellCalibrationMaintenanceData and store in on IMaterialManager.LoadCellCalibrationMaintenanceData
				CreateLoadCellCalibrationMaintenanceData(sequenceName, guid);

				// bypass WastePump
				BypassWastePump(true);
			}
			else if (WizardStage == LoadCellCalibWizardStage.Stage_3_SelectItemsBeforeFullCartridgesPlacement)
			{
			}
		}

		/// <summary>
		/// Creates one CartridgeLoadCellCalibrationResult per cartridge index and passes null for
		/// the waste result. PostResults later fills each Result from the managers' wizard data.
		/// The printer's PrintTime and OnTime are captured at this moment.
		/// </summary>
		void CreateLoadCellCalibrationMaintenanceData(string sequenceName, Guid guid)
		{
			_materialManager.LoadCellCalibrationMaintenanceData = new LoadCellCalibrationMaintenanceData(sequenceName, guid, Printer.PrintTime, Printer.OnTime);
			var cartridgesCalibResults = new CartridgeLoadCellCalibrationResult[_materialManager.CartridgeCount];
			for (int i = 0; i < _materialManager.CartridgeCount; ++i)
			{
				cartridgesCalibResults[i] = new CartridgeLoadCellCalibrationResult(i);
			}

			var isTissueLicensed = IsTissueLicensed();
			_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult = new LoadCellCalibrationWizardResult(cartridgesCalibResults, null, isTissueLicensed);
		}

		/// <summary>
		/// Returns true as soon as a material known to the parameter manager is both among the
		/// licensed materials and has the Tissue bit set in its UsageGroup mask. A mask with
		/// several bits set still matches if one of them is Tissue.
		/// </summary>
		bool IsTissueLicensed()
		{
			var materials = _parameterManager.GetMaterials();
			foreach (var material in materials)
			{
				if (_materialManager.AllLicensedMaterials.Contains(material.LicenseName)
					&& (material.UsageGroup & (int)UsageGroup.Tissue) != 0) // tissue material is licensed
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// For Stage 1 this ends the whole run: both restart flags are cleared, and every item's
		/// wizard data and the maintenance data are dropped. PostResults runs after that, so it
		/// finds the maintenance data null and publishes null. The waste pump bypass is turned off
		/// only on cancellation; otherwise this method leaves it unchanged.
		/// </summary>
		public override void Uninitialize(bool cancelled)
		{
			base.Uninitialize(cancelled);

			if (WizardStage == LoadCellCalibWizardStage.Stage_1_SelectItemsBeforeRemovingFromLoadCell)
			{
				_materialManager.LoadCellCalibrationWizardRestarted = false;
				_wetWasteManager.LoadCellCalibrationWizardRestarted = false;
				for (int i = 0; i < _materialManager.CartridgeCount; ++i)
				{
					if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData != null)
						_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData = null;
				}

				if (_wetWasteManager.LoadCellCalibWizardData != null)
				{
					_wetWasteManager.LoadCellCalibWizardData = null;
				}
				_materialManager.LoadCellCalibrationMaintenanceData = null;

				PostResults();

				if (cancelled)
					BypassWastePump(false);
			}
		}

		/// <summary>
		/// Runs the stage's work on the thread pool. Any exception is logged and reported as false
		/// instead of propagating, including the cancellation Task.Run raises when the token is
		/// already cancelled before the task starts.
		/// </summary>
		protected override async Task<bool> DoWork(CancellationToken cancellationToken)
		{
			try
			{
				Logger.Log(LogLevel.Debug, "Running " + DisplayName + " ");
				await Task.Run(() =>
				{
					Logger.Log(LogLevel.Debug, $"LoadCellCalibration {WizardStage} stage.");
					switch (WizardStage)
					{
						case LoadCellCalibWizardStage.Stage_1_SelectItemsBeforeRemovingFromLoadCell:
							// Both restart flags are raised so that a later Stage 3 pass rebuilds
							// its cycle plan from this run's selection.
							_materialManager.LoadCellCalibrationWizardRestarted = true;
							_wetWasteManager.LoadCellCalibrationWizardRestarted = true;
							// First pass after Initialize: snapshot the operator's selection,
							// choose the cycle mode, and clear all wizard data so that SelectItems
							// creates fresh entries. The snapshot must come before
							// CalculateIfSeveralCyclesNeeded, which counts it. Later passes
							// without a new Initialize skip this block and retry only the failed
							// items.
							if (_nCurrentCycle == -1)
							{
								StoreInitialSelection();
								CalculateIfSeveralCyclesNeeded();
								ResetInitialLoadCellWizardDataInManagers();
							}

							SelectItems();
							PostResults();
							break;
						case LoadCellCalibWizardStage.Stage_2_TakeMeasurementsWhenLoadCellEmpty:
							TakeMeasurementsWhenLoadCellEmpty();
							break;
						case LoadCellCalibWizardStage.Stage_3_SelectItemsBeforeFullCartridgesPlacement:
							// A Stage 1 pass has run since this instance last planned its cycles.
							// It resets the counter and the one-time waste flag, rebuilds the
							// snapshot from the IsItemSelectedInWizard flags Stage 1 left behind,
							// and plans again. It then lowers both flags so the reset happens once
							// per run.
							if (_materialManager.LoadCellCalibrationWizardRestarted || _wetWasteManager.LoadCellCalibrationWizardRestarted)
							{
								_selectedCartridgesForCurrentCycle = null;
								_isWasteContainerSelectedForCurrentCycle = false;
								_nCurrentCycle = -1;
								_wasWasteAlreadySelected = false;
								StoreInitialSelection();
								CalculateIfSeveralCyclesNeeded();
								_materialManager.LoadCellCalibrationWizardRestarted = false;
								_wetWasteManager.LoadCellCalibrationWizardRestarted = false;
							}

							// Without a restart, each call advances to the next cycle of the plan
							// already in place.
							SelectItems();
							PostResults();
							break;
						case LoadCellCalibWizardStage.Stage_4_TakeMeasurementsWhenLoadCellFull:
							TakeMeasurementsWhenLoadCellFull();
							break;
						case LoadCellCalibWizardStage.Stage_5_Calculate:
							// Results are published right after calculation so that each item's Ok
							// or Failed status is visible before Finalize.
							Calculate();
							PostResults();
							break;
						case LoadCellCalibWizardStage.Finalize:
							WizardFinalize();
							break;
					}
				}, cancellationToken);
			}
			catch (Exception exception)
			{
				Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
				Logger.Log(exception);
				return false;
			}

			return true;
		}

		void TakeMeasurementsWhenLoadCellEmpty()
		{
			_materialManager.TakeWeightA2DForSelectedCartridgesWhenLoadCellEmpty();
			_wetWasteManager.TakeWeightA2DForSelectedWasteContainerWhenLoadCellEmpty();
		}

		/// <summary>
		/// Stages 2 and 4 differ only in which reading they ask both managers for. Calculate later
		/// uses the two readings as the ends of the line from A2D counts to grams.
		/// </summary>
		void TakeMeasurementsWhenLoadCellFull()
		{
			_materialManager.TakeWeightA2DForSelectedCartridgesWhenLoadCellFull();
			_wetWasteManager.TakeWeightA2DForSelectedWasteContainerWhenLoadCellFull();
		}

		/// <summary>
		/// Applies the current cycle's selection to the managers' wizard data. A selected item gets
		/// new data or is marked selected again; an unselected item keeps its data but is unmarked
		/// and its error mask cleared. Stage 1 also wipes the status, readings, slope and offset of
		/// items selected again, so they are measured afresh. Stage 3 keeps them, which preserves
		/// the Stage 2 empty reading that Calculate needs.
		/// </summary>
		void SelectItems()
		{
			// Returns false for stages other than 1 and 3, leaving all wizard data untouched.
			if (!CalculateSelectionForCurrentCycle())
				return;

			//select cartridges
			for (int i = 0; i < _materialManager.CartridgeCount; ++i)
			{
				// Guards against a selection array shorter than CartridgeCount. Such indexes are
				// logged and left unchanged.
				if (i >= _selectedCartridgesForCurrentCycle.Length)
				{
					Logger.Log(LogLevel.Error, $"Cannot set selected cartridge in Materials[{i}] because cartridgeIndex [{i}] is greater than [{_selectedCartridgesForCurrentCycle.Length}] during {DisplayName}");
				}
				else
				{
					if (_selectedCartridgesForCurrentCycle[i])
					{
						if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData == null)
						{
							// New entries start as NotTested with zero readings, so Calculate
							// processes them once both readings have been taken.
							_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData = new LoadCellCalibWizardData($"Cartridge {i}")
							{
								IsItemSelectedInWizard = true,
								LoadCellCalibStatus = LoadCellCalibStatus.NotTested,
								LoadCellCalibErrorsMask = 0,
								WeightA2DEmptyLoadCell = 0,
								WeightA2DFullContainerLoadCell = 0,
								Slope = 0,
								Offset = 0,
							};
						}
						else
						{
							_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.IsItemSelectedInWizard = true;
							//WizardStage==2 means that we alredy removed the cartridges and restored itit. When we redired this stage - errors and results should not be cleared.
							if (WizardStage == LoadCellCalibWizardStage.Stage_1_SelectItemsBeforeRemovingFromLoadCell)
							{
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.NotTested;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DEmptyLoadCell = 0;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DFullContainerLoadCell = 0;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Slope = 0;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Offset = 0;
							}
						}
					}
					else
					{
						// Unselected items keep their status and results, so an item that passed
						// in an earlier cycle still reports Ok.
						if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData != null)
						{
							_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.IsItemSelectedInWizard = false;
							_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
						}
					}
				}
			}

			//select waste container
			if (_isWasteContainerSelectedForCurrentCycle)
			{
				if (_wetWasteManager.LoadCellCalibWizardData == null)
				{
					_wetWasteManager.LoadCellCalibWizardData = new LoadCellCalibWizardData("Waste")
					{
						IsItemSelectedInWizard = true,
						LoadCellCalibStatus = LoadCellCalibStatus.NotTested,
						LoadCellCalibErrorsMask = 0,
						WeightA2DEmptyLoadCell = 0,
						WeightA2DFullContainerLoadCell = 0,
						Slope = 0,
						Offset = 0,
					};
				}
				else
				{
					_wetWasteManager.LoadCellCalibWizardData.IsItemSelectedInWizard = true;
					//WizardStage==2 means that we alredy removed the waste and restored itit. When we redired this stage - errors and results should not be cleared.
					if (WizardStage == LoadCellCalibWizardStage.Stage_1_SelectItemsBeforeRemovingFromLoadCell)
					{
						_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.NotTested;
						_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
						_wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell = 0;
						_wetWasteManager.LoadCellCalibWizardData.WeightA2DFullContainerLoadCell = 0;
						_wetWasteManager.LoadCellCalibWizardData.Slope = 0;
						_wetWasteManager.LoadCellCalibWizardData.Offset = 0;
					}
				}
			}
			else
			{
				if (_wetWasteManager.LoadCellCalibWizardData != null)
				{
					_wetWasteManager.LoadCellCalibWizardData.IsItemSelectedInWizard = false;
					_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
				}
			}
		}

		/// <summary>
		/// Stage 1 copies the operator's choice from the managers. Stage 3 rebuilds it from wizard
		/// data instead, treating any item with no data, or with IsItemSelectedInWizard false, as
		/// unselected. In both cases the array length comes from SelectedCartridgesForWizard.
		/// </summary>
		void StoreInitialSelection()
		{
			_initialSelectedCartridges = new bool[_materialManager.SelectedCartridgesForWizard.Length]; //must be cartridgeCount
			if (WizardStage == LoadCellCalibWizardStage.Stage_1_SelectItemsBeforeRemovingFromLoadCell)
			{
				Array.Copy(_materialManager.SelectedCartridgesForWizard, _initialSelectedCartridges, _materialManager.SelectedCartridgesForWizard.Length);
				_initialIsWasteContainerSelected = _wetWasteManager.IsWasteContainerSelectedInWizard;
			}
			else
			{
				for (int i = 0; i < _materialManager.CartridgeCount; ++i)
				{
					if (i >= _initialSelectedCartridges.Length)
					{
						Logger.Log(LogLevel.Error, $"Cannot set selected cartridge because cartridgeIndex [{i}] is greater than [{_selectedCartridgesForCurrentCycle.Length}] during {DisplayName}");
					}
					else
					{
						if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData != null && _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.IsItemSelectedInWizard)
							_initialSelectedCartridges[i] = true;
						else
							_initialSelectedCartridges[i] = false;
					}
				}
				if (_wetWasteManager.LoadCellCalibWizardData != null && _wetWasteManager.LoadCellCalibWizardData.IsItemSelectedInWizard)
					_initialIsWasteContainerSelected = true;
				else
					_initialIsWasteContainerSelected = false;
			}
		}

		/// <summary>
		/// Example with ChannelCount 4: waste plus 0 cartridges gives WasteCycleOnly, waste plus 3
		/// gives OneCycleForCatrdiges_Plus_WasteCycle, and 6 without waste gives
		/// SeveralCyclesForCartrdiges_NoWasteSelected. Exactly 4 still counts as one cycle. With no
		/// waste and no cartridges the result is OneCycleOnly_NoWasteSelected.
		/// </summary>
		void CalculateIfSeveralCyclesNeeded()
		{
			int calibratedCatridigesCount = _initialSelectedCartridges.Count(isCartridgeSelected => isCartridgeSelected == true);

			if (_initialIsWasteContainerSelected)
			{
				if (calibratedCatridigesCount == 0)
					_numOfCyclesEnum = NumOfCyclesEnum.WasteCycleOnly;
				else if (calibratedCatridigesCount > _maxAllowedFullCartridgesToUse)
					_numOfCyclesEnum = NumOfCyclesEnum.SeveralCyclesForCartrdiges_Plus_WasteCycle;
				else
					_numOfCyclesEnum = NumOfCyclesEnum.OneCycleForCatrdiges_Plus_WasteCycle;
			}
			else
			{
				if (calibratedCatridigesCount > _maxAllowedFullCartridgesToUse)
					_numOfCyclesEnum = NumOfCyclesEnum.SeveralCyclesForCartrdiges_NoWasteSelected;
				else
					_numOfCyclesEnum = NumOfCyclesEnum.OneCycleOnly_NoWasteSelected;
			}
		}

		/// <summary>
		/// Drops every item's wizard data so that Stage 1's SelectItems starts from fresh NotTested
		/// entries, not from leftovers of an earlier run.
		/// </summary>
		void ResetInitialLoadCellWizardDataInManagers()
		{
			_wetWasteManager.LoadCellCalibWizardData = null;
			for (int i = 0; i < _materialManager.CartridgeCount; ++i)
			{
				_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData = null;
			}
		}

		/// <summary>
		/// Retry selection for Stage 1 passes after the first. Only items whose status is Failed
		/// are selected; items that are Ok or NotTested, and items without data, are not.
		/// </summary>
		void SelectOnlyFailedItems()
		{
			// Rebuilt from scratch on each retry, so items that passed in the previous pass drop
			// out of the selection.
			_selectedCartridgesForCurrentCycle = new bool[_initialSelectedCartridges.Length]; //must be cartridgeCount

			for (int i = 0; i < _materialManager.CartridgeCount; ++i)
			{
				if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData != null && _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.Failed)
				{
					if (i >= _selectedCartridgesForCurrentCycle.Length)
					{
						Logger.Log(LogLevel.Error, $"Cannot set selected Failed cartridges for next iteration because cartridgeIndex [{i}] is greater than [{_selectedCartridgesForCurrentCycle.Length}] during {DisplayName}");
					}
					else
					{
						_selectedCartridgesForCurrentCycle[i] = true;
					}
				}
			}

			if (_wetWasteManager.LoadCellCalibWizardData != null && _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.Failed)
				_isWasteContainerSelectedForCurrentCycle = true;
			else
				_isWasteContainerSelectedForCurrentCycle = false;
		}

		/// <summary>
		/// Sets the selection for the next cycle and advances _nCurrentCycle. Stage 1 uses the full
		/// snapshot on cycle 0 and only failed items afterwards, while Stage 3 follows the plan in
		/// _numOfCyclesEnum. For stages 1 and 3 it always returns true, even when nothing ends up
		/// selected.
		/// </summary>
		bool CalculateSelectionForCurrentCycle()
		{
			if (WizardStage == LoadCellCalibWizardStage.Stage_1_SelectItemsBeforeRemovingFromLoadCell)
			{
				_nCurrentCycle++;
				if (_nCurrentCycle == 0)
				{
					_selectedCartridgesForCurrentCycle = new bool[_initialSelectedCartridges.Length]; //must be cartridgeCount
					Array.Copy(_initialSelectedCartridges, _selectedCartridgesForCurrentCycle, _initialSelectedCartridges.Length);
					_isWasteContainerSelectedForCurrentCycle = _initialIsWasteContainerSelected;
				}
				else
				{
					SelectOnlyFailedItems();
				}
				return true;
			}
			else if (WizardStage == LoadCellCalibWizardStage.Stage_3_SelectItemsBeforeFullCartridgesPlacement)
			{
				// Each Stage 3 cycle starts with nothing selected, waste included; the branches
				// below turn items on.
				_selectedCartridgesForCurrentCycle = new bool[_initialSelectedCartridges.Length]; //must be cartridgeCount
				_isWasteContainerSelectedForCurrentCycle = false;

				if (_numOfCyclesEnum == NumOfCyclesEnum.SeveralCyclesForCartrdiges_Plus_WasteCycle
					|| _numOfCyclesEnum == NumOfCyclesEnum.SeveralCyclesForCartrdiges_NoWasteSelected)
				{
					//skip empty cycles
					do
					{
						_nCurrentCycle++;
						if (_nCurrentCycle >= _nCycles)
							break;

						SetSelectedCartridgesForCurrentCycle();
						
					} while (!_selectedCartridgesForCurrentCycle.Any(cartridge => cartridge));

					// The waste container gets its turn only when no cartridge remains for this
					// call, and only once.
					if (!_selectedCartridgesForCurrentCycle.Any(cartridge => cartridge) && _numOfCyclesEnum == NumOfCyclesEnum.SeveralCyclesForCartrdiges_Plus_WasteCycle)
					{
						SetSelectedWasteContainerForCurrentCycle();
					}
					return true;
				}
				else
				{
					// Single-cycle modes still advance the counter. Calls after the ones that
					// select something therefore leave the selection empty.
					_nCurrentCycle++;
					if (_numOfCyclesEnum == NumOfCyclesEnum.OneCycleOnly_NoWasteSelected)
					{
						if (_nCurrentCycle == 0)
						{
							Array.Copy(_initialSelectedCartridges, _selectedCartridgesForCurrentCycle, _initialSelectedCartridges.Length);
							_isWasteContainerSelectedForCurrentCycle = _initialIsWasteContainerSelected;
						}
					}
					else if (_numOfCyclesEnum == NumOfCyclesEnum.OneCycleForCatrdiges_Plus_WasteCycle)
					{
						if (_nCurrentCycle == 0)
						{
							Array.Copy(_initialSelectedCartridges, _selectedCartridgesForCurrentCycle, _initialSelectedCartridges.Length);
							_isWasteContainerSelectedForCurrentCycle = false;
						}
						else
						{
							SetSelectedWasteContainerForCurrentCycle();
						}
					}
					else
					{
						// WasteCycleOnly: the waste container is selected on the first call and
						// nothing on later calls.
						SetSelectedWasteContainerForCurrentCycle();
					}
					return true;
				}
			}
			else
				return false;
		}

		/// <summary>
		/// Maps the current cycle to one cartridge per channel, at index = channel * BayCount +
		/// cycle, and copies that cartridge's snapshot value. For example, BayCount 4 and cycle 2
		/// touch indexes 2, 6, 10 and so on. Indexes outside the array are logged and skipped.
		/// </summary>
		void SetSelectedCartridgesForCurrentCycle()
		{
			for (int i = 0; i < _materialManager.ChannelCount; ++i)
			{
				var index = i * _materialManager.BayCount + _nCurrentCycle;

				if (index >= _selectedCartridgesForCurrentCycle.Length || index > _materialManager.CartridgeCount)//calculated invalid index
					Logger.Log(LogLevel.Error, $"Calculated invalid index of selected cartridge [{index}] while Current Cycle [{_nCurrentCycle}] during {DisplayName}");
				else
					_selectedCartridgesForCurrentCycle[index] = _initialSelectedCartridges[index];
			}
		}

		/// <summary>
		/// Selects the waste container on the first call, and only if it was in the snapshot; every
		/// later call deselects it. The return value mirrors the new selection, and the callers in
		/// this class ignore it.
		/// </summary>
		bool SetSelectedWasteContainerForCurrentCycle()
		{
			if (!_wasWasteAlreadySelected)
				_isWasteContainerSelectedForCurrentCycle = _initialIsWasteContainerSelected;
			else
				_isWasteContainerSelectedForCurrentCycle = false;
			_wasWasteAlreadySelected = true;
			return _isWasteContainerSelectedForCurrentCycle;
		}

		/// <summary>
		/// Cartridges are processed first, then the waste container. Each item is judged on its
		/// own, so one failure does not change another item's result.
		/// </summary>
		void Calculate()
		{
			CalculateCartridgesSlopeAndOffsetIfNeeded();
			CalculateWasteSlopeAndOffsetIfNeeded();
		}

		/// <summary>
		/// For each qualifying cartridge, the line through (empty reading, 0 g) and (full reading,
		/// full weight) gives slope = FullContainerWeightInGrams / (full − empty) and offset =
		/// −slope × empty. Example: 500 g with empty 1000 and full 6000 gives slope 0.1 and offset
		/// −100, so a reading of 6000 maps back to 500 g. Any failed check sets slope and offset to
		/// 0 and the status to Failed.
		/// </summary>
		void CalculateCartridgesSlopeAndOffsetIfNeeded()
		{
			for (int i = 0; i < _materialManager.CartridgeCount; ++i)
			{
				// Only selected NotTested items are calculated. Items already marked Ok or Failed in an
				// earlier pass keep their values and status.
				if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData != null && _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.IsItemSelectedInWizard && _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.NotTested)
				{
					// A full reading that is not above the empty one would make the divisor zero
					// or negative, so the item fails before any division.
					if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DEmptyLoadCell >= _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DFullContainerLoadCell)
					{//wrong A2 data
						Logger.Log(LogLevel.Error, $"Invalid A2D values for cartridge {i} during {DisplayName}: " +
							$"WeightA2DEmptyLoadCell = [{_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DEmptyLoadCell}], " +
							$"WeightA2DFullContainerLoadCell = [{_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DFullContainerLoadCell}]. " +
							$"Slope and Intercept will = 0, Status = Failed");
						_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Slope = 0;
						_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Offset = 0;
						_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.Failed;
						_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
					}
					else if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.FullContainerWeightInGrams.Equals7DigitPrecision(0))
					{ // measured weight=0. Incidet that cartridge was not inserted, like board was contacted properly while previous removal
						Logger.Log(
							LogLevel.Error,
							$"Error: measured full cartridge weight for cartridge = {i} during {DisplayName}: " +
							$"FullContainerWeightInGrams = [{_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.FullContainerWeightInGrams}]" +
							$"Slope and Intercept will = 0, Status = Failed");
						_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Slope = 0;
						_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Offset = 0;
						_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.Failed;
						_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
					}
					else
					{
						float slope = _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.FullContainerWeightInGrams /
							(_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DFullContainerLoadCell -
							_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DEmptyLoadCell);
						Logger.Log(
							LogLevel.Debug,
							$"Calculate for cartridge {i} Load Cell: FullContainerWeightInGrams = {_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.FullContainerWeightInGrams}, " +
							$"WeightA2DFullContainerLoadCell = {_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DFullContainerLoadCell}, " +
							$"WeightA2DEmptyLoadCell = {_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DEmptyLoadCell}, " +
							$"deltaA2D = {_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DFullContainerLoadCell - _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DEmptyLoadCell}, " +
							$"Slope = {slope} CartridgesLoadCellSlopeMinValue = {_dbCartridgesLoadCellSlopeMin}, CartridgesLoadCellSlopeMaxValue = {_dbCartridgesLoadCellSlopeMax}..");
						if (!slope.InRange(_dbCartridgesLoadCellSlopeMin, _dbCartridgesLoadCellSlopeMax))
						{//wrong __slope
							Logger.Log(
								LogLevel.Error,
								$"Calculated Slope is not in valid range for cartridge {i} during {DisplayName}: " +
								$"slope = {slope}, minValue = {_dbCartridgesLoadCellSlopeMin}, maxValue = {_dbCartridgesLoadCellSlopeMax}." +
								$"Slope and Intercept will = 0, Status = Failed");
							_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Slope = 0;
							_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Offset = 0;
							_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.Failed;
							_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
						}
						else
						{
							// The cast to int truncates toward zero before the range check; for
							// example −100.7 becomes −100.
							int offset = (int)(-slope * _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DEmptyLoadCell);
							if (!offset.InRange(_dbCartridgesLoadCellOffsetInGramsMin, _dbCartridgesLoadCellOffsetInGramsMax))
							{//wrong _intercept
								Logger.Log(
									LogLevel.Error,
									$"Calculated Offset is not in valid range for cartridge {i} during {DisplayName}: " +
									$"offset = {offset} in grams, minValue = {_dbCartridgesLoadCellOffsetInGramsMin}, maxValue = {_dbCartridgesLoadCellOffsetInGramsMax}." +
									$"Slope and Intercept will = 0, Status = Failed");
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Slope = 0;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Offset = 0;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.Failed;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
							}
							else
							{
								Logger.Log(LogLevel.Debug, $"Calculate for cartridge {i} Load Cell: Slope = {slope} and Offset = {offset}.");
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Slope = slope;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Offset = offset;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.Ok;
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
							}
						}
					}
				}
			}//for
		}

		/// <summary>
		/// Uses the same formula and checks as the cartridge path, but with the waste limits.
		/// Unlike cartridges, a zero full weight is not rejected separately: it yields slope 0 and
		/// is judged only by the slope range.
		/// </summary>
		void CalculateWasteSlopeAndOffsetIfNeeded()
		{
			if (_wetWasteManager.LoadCellCalibWizardData != null && _wetWasteManager.LoadCellCalibWizardData.IsItemSelectedInWizard && _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.NotTested)
			{
				if (_wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell >= _wetWasteManager.LoadCellCalibWizardData.WeightA2DFullContainerLoadCell)
				{//wrong A2 data
					Logger.Log(LogLevel.Error, $"Invalid A2D values for Waste Container during {DisplayName}: " +
						$"WeightA2DEmptyLoadCell = [{_wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell}], " +
						$"WeightA2DFullContainerLoadCell = [{_wetWasteManager.LoadCellCalibWizardData.WeightA2DFullContainerLoadCell}]. " +
						$"Slope and Intercept will = 0, Status = Failed");
					_wetWasteManager.LoadCellCalibWizardData.Slope = 0;
					_wetWasteManager.LoadCellCalibWizardData.Offset = 0;
					_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.Failed;
					_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
				}
				else
				{
					float slope = _wetWasteManager.LoadCellCalibWizardData.FullContainerWeightInGrams /
						(_wetWasteManager.LoadCellCalibWizardData.WeightA2DFullContainerLoadCell -
						_wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell);
					if (!slope.InRange(_dbWetWasteSlopeMin, _dbWetWasteSlopeMax))
					{
						//wrong __slope
						Logger.Log(LogLevel.Error, $"Calculated Waste Slope is not in valid range during {DisplayName}: " +
							$"slope = {slope}, minValue = {_dbWetWasteSlopeMin}, maxValue = {_dbWetWasteSlopeMax}." +
							$"Slope and Intercept will = 0, Status = Failed");
						_wetWasteManager.LoadCellCalibWizardData.Slope = 0;
						_wetWasteManager.LoadCellCalibWizardData.Offset = 0;
						_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.Failed;
						_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
					}
					else
					{
						int offset = (int)(-slope * _wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell);
						if (!offset.InRange(_dbWetWasteOffsetInGramsMin, _dbWetWasteOffsetInGramsMax))
						{//wrong _intercept
							Logger.Log(
								LogLevel.Error,
								$"Calculated Waste Offset is not in valid range during {DisplayName}: " +
								$"offset = {offset} in grams, minValue = {_dbWetWasteOffsetInGramsMin}, maxValue = {_dbWetWasteOffsetInGramsMax}." +
								$"Slope and Intercept will = 0, Status = Failed");
							_wetWasteManager.LoadCellCalibWizardData.Slope = 0;
							_wetWasteManager.LoadCellCalibWizardData.Offset = 0;
							_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.Failed;
							_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
						}
						else
						{
							Logger.Log(LogLevel.Debug, $"Calculate for Waste Load Cell: Slope = {slope} and Offset = {offset}.");
							_wetWasteManager.LoadCellCalibWizardData.Slope = slope;
							_wetWasteManager.LoadCellCalibWizardData.Offset = offset;
							_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus = LoadCellCalibStatus.Ok;
							_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes whatever each item's wizard data holds. It therefore depends on the earlier
		/// stages having left that data in the managers.
		/// </summary>
		void WizardFinalize()
		{
			SaveInDBCartridgesSlopeAndOffsetIfNeeded();
			SaveInDBWasteSlopeAndOffsetIfNeeded();
            Logger.Log(LogLevel.Debug, $"WizardFinalize called for {DisplayName}, stage {WizardStage}");
		}

		/// <summary>
		/// Writes slope and offset for every cartridge that has wizard data, whatever its status or
		/// selection, so a Failed item stores 0 and 0. The material manager is then notified for
		/// that cartridge. Cartridges without data keep their stored parameters.
		/// </summary>
		void SaveInDBCartridgesSlopeAndOffsetIfNeeded()
		{
			for (int i = 0; i < _materialManager.CartridgeCount; ++i)
			{
				if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData != null)
				{
					var cartridgeSlopeId = _materialManager.GetCartridgeLoadCellSlopeParameterId(i);
					var cartridgeOffsetId = _materialManager.GetCartridgeLoadCellOffsetParameterId(i);

					_parameterManager.SetValue(cartridgeSlopeId, _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Slope);
					_parameterManager.SetValue(cartridgeOffsetId, _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Offset);

					Logger.Log(LogLevel.Debug, $"Save in DB for cartridge{i} Load Cell: Slope = {_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Slope} and Offset = {_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.Offset}.");

					_materialManager.LoadCellCalibrationFinished(i);
				}
			}
		}

		/// <summary>
		/// With no waste wizard data, the bypass that Stage 1 turned on is switched off here.
		/// Otherwise the values are saved and the wet waste manager is told calibration has
		/// finished.
		/// </summary>
		void SaveInDBWasteSlopeAndOffsetIfNeeded()
		{
			if (_wetWasteManager.LoadCellCalibWizardData != null)
			{
				_parameterManager.SetValue(ParameterIDs.WetWasteCalibrationSlope, _wetWasteManager.LoadCellCalibWizardData.Slope);
				_parameterManager.SetValue(ParameterIDs.WetWasteCalibrationOffset, _wetWasteManager.LoadCellCalibWizardData.Offset);

				Logger.Log(LogLevel.Debug, $"Save in DB for Waste Load Cell: Slope = {_wetWasteManager.LoadCellCalibWizardData.Slope} and Offset = {_wetWasteManager.LoadCellCalibWizardData.Offset}.");

				_wetWasteManager.LoadCellCalibrationFinished();
			}
			else
			{
				BypassWastePump(false);
			}
		}

		/// <summary>
		/// The single point through which the bypass is toggled: on in Stage 1 Initialize, off in a
		/// cancelled Stage 1 Uninitialize or in a Finalize without waste data.
		/// </summary>
		void BypassWastePump(bool bBypass)
		{
			_wetWasteManager.BypassWastePump(bBypass);
		}

		/// <summary>
		/// Copies each item's selection flag, error mask and status into the result objects held by
		/// the material manager's maintenance data. A result is created on the first post and
		/// updated in place afterwards, and a null wizard data entry clears its result. The whole
		/// object is then assigned to MaintenanceOperationData, or null is assigned when the
		/// maintenance data or its wizard result is missing.
		/// </summary>
		public void PostResults()
		{
			// Update MaintenanceOperationData from IMaterialManager.LoadCellCalibrationMaintenanceData->OperationMaintenanceData
			if (_materialManager.LoadCellCalibrationMaintenanceData == null)
			{
				Logger.Log(LogLevel.Debug, $"LoadCellCalibrationMaintenanceData is 'null' in Materials Manager. Set LoadCellCalibrationMaintenanceData Maintenance Data to 'null'.");
				MaintenanceOperationData.LoadCellCalibrationMaintenanceData = null;
			}
			else if (_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult == null)
			{
				Logger.Log(LogLevel.Debug, $"LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult is 'null' in Materials Manager. Set LoadCellCalibrationMaintenanceData Maintenance Data to 'null'.");
				MaintenanceOperationData.LoadCellCalibrationMaintenanceData = null;
			}
			else
			{
				// Indexes CartridgesCalibResults by cartridge number, relying on
				// CreateLoadCellCalibrationMaintenanceData having created one entry per cartridge.
				for (int i = 0; i < _materialManager.CartridgeCount; ++i)
				{
					if (_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData == null)
					{
						_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.CartridgesCalibResults[i].Result = null;
					}
					else
					{
						if (_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.CartridgesCalibResults[i].Result == null)
							_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.CartridgesCalibResults[i].Result = new LoadCellCalibrationResult(
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.IsItemSelectedInWizard,
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibErrorsMask,
								_materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus);
						else
						{
							_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.CartridgesCalibResults[i].Result.IsItemSelectedInWizard = _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.IsItemSelectedInWizard;
							_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.CartridgesCalibResults[i].Result.LoadCellCalibErrorsMask = _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibErrorsMask;
							_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.CartridgesCalibResults[i].Result.Status = _materialManager.CartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus;
						}
					}
				}

				if (_wetWasteManager.LoadCellCalibWizardData == null)
				{
					_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.WasteCalibResult = null;
				}
				else
				{
					if (_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.WasteCalibResult == null)
						_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.WasteCalibResult = new LoadCellCalibrationResult(
							_wetWasteManager.LoadCellCalibWizardData.IsItemSelectedInWizard,
							_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask,
							_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus);
					else
					{
						_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.WasteCalibResult.IsItemSelectedInWizard = _wetWasteManager.LoadCellCalibWizardData.IsItemSelectedInWizard;
						_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.WasteCalibResult.LoadCellCalibErrorsMask = _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask;
						_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.WasteCalibResult.Status = _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus;
					}
				}

				MaintenanceOperationData.LoadCellCalibrationMaintenanceData = _materialManager.LoadCellCalibrationMaintenanceData;
			}
		}
	}
}
