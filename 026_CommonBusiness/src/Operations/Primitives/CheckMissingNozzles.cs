/*
 * Evaluates per-channel missing-nozzle percentages, and optionally material-mismatch values, after
 * a pattern test. MissingNozzles holds one value per channel, and
 * MissingNozzlesAndMissmatchMaterials holds two values per channel, nozzles first and then
 * mismatch. The configured stage picks one path in DoWork. Either path publishes values to the
 * MTConnect adapter, copies nozzle values into WetHOWData and flags the printer when any value
 * passes the threshold. It then writes a per-head mask parameter and raises a heads-replace
 * warning when the mask is non-zero. The mismatch path also adds, then updates, a pattern-test
 * maintenance record, and stores it on MaintenanceOperationData. Initialize must therefore run
 * before DoWork.
 */
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Models;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Values;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using MTConnectCycloneAdapter;
using static MTConnectCycloneAdapter.MTConnectCommon;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    public class CheckMissingNozzles : Primitive, ICheckMissingNozzles
    {
        private readonly IPrinter _printer;
        private readonly IPrintManagerPrimitiveApi _printManagerApi;
        private readonly IParameterManager _parameterManager;
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private readonly CheckMissingNozzlesStage _currentStage;
        private string _sequenceName;
        private Guid _guid;
        private PatternTestMaintanenceData _patternTestMaintenanceData;
        /// <summary>
        /// The count of channels, taken from machine configuration. For example, 8 channels give 8
        /// nozzle items and 16 combined items, and combined indexes 8 to 15 hold mismatch values.
        /// </summary>
        private readonly int _numItemsNozzles;
        private readonly int _numItemsNozzlesAndMaterials;
        private readonly int _materialMissmatchStart;
        private readonly int _currentNumOfHeads;
        /// <summary>
        /// The threshold is compared with a strict greater-than, so a value equal to it is not
        /// counted as exceeded.
        /// </summary>
        private readonly int _missingNozzlesMaxAllowed;

        public CheckMissingNozzles(ICheckMissingNozzlesConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IMaintenanceDataManager maintenanceDataManager, IMaintenanceManager maintenanceManager,
            IShutdownStateRepository shutownStateRespository, IPrintManager printManager)
            : base(OperationPrimitive.CheckMissingNozzles, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            if (printer == null) throw new ArgumentNullException("printer");
            if (parameterManager == null) throw new ArgumentNullException("parameterManager");
            if (shutownStateRespository == null)
            {
                throw new ArgumentNullException("shutownStateRespository");
            }
            if (printManager == null) throw new ArgumentNullException("printManager");

            _parameterManager = parameterManager;
            _printer = printer;
            _printManagerApi = printManager;
            _maintenanceDataManager = maintenanceDataManager;
            _maintenanceManager = maintenanceManager;
            _currentStage = configuration.CheckMissingNozzlesStage;
            _numItemsNozzles = parameterManager.MachineConfiguration.NumberOfChannels;
            _materialMissmatchStart = parameterManager.MachineConfiguration.NumberOfChannels;
            _numItemsNozzlesAndMaterials = parameterManager.MachineConfiguration.NumberOfChannels * 2;
            _currentNumOfHeads = parameterManager.MachineConfiguration.NumberOfHeads;

            // The MissingNozzlesId stage uses the missing-nozzles threshold parameter. Every other
            // stage uses the threshold for when air was detected.
            _missingNozzlesMaxAllowed = _currentStage == CheckMissingNozzlesStage.MissingNozzlesId
                ? _parameterManager.GetIntegerValue(ParameterIDs.Wa2MissingNozzlesThreshold, false)
                : _parameterManager.GetIntegerValue(ParameterIDs.MaxMissingNozzlesWhenAirWasDetected, false);

            // Both lists are pre-filled with zero values at their full size. DoWork reads whatever
            // values they hold when it runs, and the later loops index them up to these counts.
            MissingNozzles = new List<IIntegerCoreValue>(_numItemsNozzles);

            for (var i = 0; i < _numItemsNozzles; i++)
            {
                MissingNozzles.Add(
                    new IntegerCoreValue($"Missing Nozzles Ch {i}", "MissingNozzles", Units.PurePercent,
                        0));
            }

            MissingNozzlesAndMissmatchMaterials = new List<IIntegerCoreValue>(_numItemsNozzlesAndMaterials);

            for (var i = 0; i < _numItemsNozzlesAndMaterials; i++)
            {
                MissingNozzlesAndMissmatchMaterials.Add(
                    new IntegerCoreValue($"MissingNozzlesAndMissmatchMaterials {i} ",
                        "MissingNozzlesAndMissmatchMaterials", Units.PurePercent, 0));
            }
        }

        public IList<IIntegerCoreValue> MissingNozzles { get; set; }
        public IList<IIntegerCoreValue> MissingNozzlesAndMissmatchMaterials { get; set; }

        /// <summary>
        /// Keeps the sequence name and guid for the maintenance record calls. It also builds the
        /// pattern-test container from the printer's current print and on times, which the mismatch
        /// path fills and attaches.
        /// </summary>
        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, null);
            _sequenceName = sequenceName;
            _guid = guid;
            _patternTestMaintenanceData = new PatternTestMaintanenceData(sequenceName, guid, Printer.PrintTime,
                Printer.OnTime);
        }

        /// <summary>
        /// The stage logic runs on a thread-pool task. Any exception, including cancellation, is
        /// logged and turned into a false result. A stage value that matches neither case does
        /// nothing and returns true.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Info, "Running operation " + DisplayName);

                await Task.Run(() =>
                {
                    switch (_currentStage)
                    {
                        case (CheckMissingNozzlesStage.MissingNozzlesId):
                            MissingNozzlesLogic();
                            break;

                        case (CheckMissingNozzlesStage.MissingNozzlesAndMismatchMaterialsId):
                            MissingNozzlesAndMismatchMaterialsLogic();
                            break;
                    }
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
                Logger.Log(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Publishes each channel's percentage to the MTConnect PercentageOfMissingNozzles item,
        /// using the channel index. It then applies the threshold and the mask, using the
        /// nozzle-only list.
        /// </summary>
        private void MissingNozzlesLogic()
        {
            for (var i = 0; i < MissingNozzles.Count; i++)
            {
                Logger.Log(LogLevel.Info,
                    $"Inserted missing nozzles item {MissingNozzles[i].Value} at channel {i}");

                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(
                    DataItemIds.PercentageOfMissingNozzles, MissingNozzles[i].Value,
                    i);
            }

            CheckMissingNozzlesMaxExceeded(false);
            UpdateMaskIfNeeded(false);
        }

        /// <summary>
        /// Init adds the sequence record first, so that the update call that follows has a record
        /// to change. Both calls are built from the same current values.
        /// </summary>
        private void MissingNozzlesAndMismatchMaterialsLogic()
        {
            Init();
            var combinedPatternTestData = new List<IPatternTestData>();
            foreach (var item in MissingNozzlesAndMissmatchMaterials)
            {
                IPatternTestData combinedItem = new PatternTestData(item.Value);
                combinedPatternTestData.Add(combinedItem);
            }

            UpdateMaintenanceOperationDataAndPostResults(combinedPatternTestData);

            for (var i = 0; i < MissingNozzlesAndMissmatchMaterials.Count; i++)
            {
                // Indexes below the channel count are nozzle percentages and are published. Higher
                // indexes are mismatch values and are only logged.
                if (i < _materialMissmatchStart)
                {
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(
                        DataItemIds.PercentageOfMissingNozzles, MissingNozzlesAndMissmatchMaterials[i].Value, i);
                    Logger.Log(LogLevel.Info,
                        $"Inserted missing nozzles item {MissingNozzlesAndMissmatchMaterials[i].Value} at channel {i}");
                    continue;
                }

                Logger.Log(LogLevel.Info, $"Inserted Missmatch item {MissingNozzlesAndMissmatchMaterials[i].Value} at channel {i}");
                //there is no dataitem for Materials Missmatch
            }

            CheckMissingNozzlesMaxExceeded(true);
            UpdateMaskIfNeeded(true);
        }

        private void Init()
        {
            var initializePatternTestData = new List<IPatternTestData>();
            foreach (var item in MissingNozzlesAndMissmatchMaterials)
            {
                IPatternTestData combinedItem = new PatternTestData(item.Value);
                initializePatternTestData.Add(combinedItem);
            }

            UpdateMaintenanceOperationDataAndPostResults(initializePatternTestData, true);
        }

        /// <summary>
        /// Every nozzle channel is copied into WetHOWData.MissingNozzles, whether or not it exceeds
        /// the threshold. In the combined list only the first half is examined, so mismatch values
        /// never set the printer flag.
        /// </summary>
        private void CheckMissingNozzlesMaxExceeded(bool mismatchMaterialsIncluded)
        {

            bool missingNozzlesMaxExceeded = false;

            if (mismatchMaterialsIncluded)
            {
                for (var i = 0; i < _materialMissmatchStart; i++)
                {
                    var missingNozzlesItem = MissingNozzlesAndMissmatchMaterials[i].Value;
                    if (missingNozzlesItem > _missingNozzlesMaxAllowed)
                    {
                        missingNozzlesMaxExceeded = true;
                        _printManagerApi.WetHOWData.MissingNozzles[i] = missingNozzlesItem;
                        Logger.Log(LogLevel.Info,
                            $"Was found missing nozzles > {_missingNozzlesMaxAllowed} at channel {i}");
                    }
                    else
                    {
                        _printManagerApi.WetHOWData.MissingNozzles[i] = missingNozzlesItem;
                    }
                }
            }
            else
            {
                for (var i = 0; i < _numItemsNozzles; i++)
                {
                    var missingNozzlesItem = MissingNozzles[i].Value;
                    if (missingNozzlesItem > _missingNozzlesMaxAllowed)
                    {
                        missingNozzlesMaxExceeded = true;
                        _printManagerApi.WetHOWData.MissingNozzles[i] = missingNozzlesItem;
                        Logger.Log(LogLevel.Info,
                            $"Was found missing nozzles > {_missingNozzlesMaxAllowed} at channel {i}");

                        continue;
                    }

                    _printManagerApi.WetHOWData.MissingNozzles[i] = missingNozzlesItem;
                }
            }

            // The flag is written on every run, so a run with no channel over the threshold sets
            // it back to false.
            _printer.SetMissingNozzlesMaxExceeded(missingNozzlesMaxExceeded);
        }

        /// <summary>
        /// ORs the bit of every item into one mask. A non-zero mask is stored and the heads-replace
        /// warning is raised. A zero mask is still stored, which clears any bits left from an
        /// earlier run.
        /// </summary>
        private void UpdateMaskIfNeeded(bool mismatchMaterialsIncluded)
        {
            var mask = 0;

            var countOfItems = mismatchMaterialsIncluded
                    ? MissingNozzlesAndMissmatchMaterials.Count
                    : MissingNozzles.Count;

            for (var j = 0; j < countOfItems; j++)
            {
                mask |= GetMaskForConfiguration(mismatchMaterialsIncluded, j);
            }

            if (mask != 0)
            {
                Logger.Log(LogLevel.Info, $"Before setting mask {mask}");
                ParameterManager.SetValue(ParameterIDs.MissingNozzlesMaskForIndividualErrorReset, mask, false, false);
                ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HeadsReplaceNeededWarning.Code));
                return;
            }

            Logger.Log(LogLevel.Info, $"Clean mask {mask}");
            ParameterManager.SetValue(ParameterIDs.MissingNozzlesMaskForIndividualErrorReset, mask, false, false);
        }

        /// <summary>
        /// Returns the bit for the head that owns the item, or 0. Each pair of channels maps to one
        /// head index, and head 0 takes the highest bit because the shift is numberOfHeads - 1 -
        /// headIndex; subtraction binds tighter than the shift. With 8 channels and 4 heads, item 5
        /// gives head 2, then bit 1, then mask 2. Item 13 gives 13 % 8 = 5 and the same mask.
        /// </summary>
        private int GetMaskForConfiguration(bool mismatchMaterialsIncluded, int currentItem)
        {
            var mask = 0;
            var headIndex = (currentItem % _numItemsNozzles) / 2;
            if (currentItem < _numItemsNozzles)
            {
                var missingNozzlesExceeded = mismatchMaterialsIncluded
                    ? MissingNozzlesAndMissmatchMaterials[currentItem].Value
                    : MissingNozzles[currentItem].Value;

                if (missingNozzlesExceeded > _missingNozzlesMaxAllowed)
                {
                    mask |= 1 << _currentNumOfHeads - 1 - headIndex;

                    Logger.Log(LogLevel.Info,
                        $"Mask MissingNozzles = {mask}, channel = {currentItem}");
                }
            }
            else
            {
                // A mismatch item sets its head's bit for any non-zero value, with no threshold
                // applied.
                if (MissingNozzlesAndMissmatchMaterials[currentItem].Value != 0)
                {
                    mask |= 1 << _currentNumOfHeads - 1 - headIndex;

                    Logger.Log(LogLevel.Info,
                        $"Mask MissmatchMaterials = {mask}, channel = {currentItem%_numItemsNozzles}");
                }
            }

            return mask;
        }

        /// <summary>
        /// With init true a new record is added with zero durations; otherwise the existing record
        /// is updated with the patternTest argument.
        /// </summary>
        private void UpdateMaintenanceOperationDataAndPostResults(List<IPatternTestData> patternTest, bool init = false)
        {
            // The pattern-test items are cast to the base maintenance-data type that
            // UpdateSequenceRecord accepts. The copy is only used on the update path.
            var patternTestData = new List<IMaintenanceDataBase>(patternTest.Cast<IMaintenanceDataBase>());
            if (init)
                _maintenanceDataManager.AddSequenceRecord(_sequenceName, _guid,
                    CycloneErrorsAlerts.PatternTestDataAlert.Code, TimeSpan.Zero, TimeSpan.Zero);
            else
                _maintenanceDataManager.UpdateSequenceRecord(CycloneErrorsAlerts.PatternTestDataAlert.Code,
                    patternTestData);

            // The list is attached to the shared container and exposed through
            // MaintenanceOperationData on both the init and update paths.
            _patternTestMaintenanceData.PatternTestData = patternTest;
            MaintenanceOperationData.PatternTestMaintanenceData = _patternTestMaintenanceData;
        }
    }
}
