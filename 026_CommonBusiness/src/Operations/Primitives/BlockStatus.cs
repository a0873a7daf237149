/*
 * Runs one block-status step on the printer, chosen by the configured mode. Reset and Update write
 * the mode value to the printer and to the maintenance records. ReadLastStatus loads the newest
 * stored block-status record, pushes its last status to the printer, and creates a first record
 * when none exists. Initialize must run before DoWork, because it builds the maintenance data
 * object that every posting step fills. All instances share one static list of results, so each
 * posted update sends every status recorded so far in the process, not only the newest one.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Models;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    public class BlockStatus : Primitive, IBlockStatus
    {
        /// <summary>
        /// Static and shared by every BlockStatus instance. It only grows, by one entry per Update,
        /// Reset or first-time init, and its full contents are sent on each sequence-record update.
        /// </summary>
        private static readonly IList<BlockStatusData> BlockStatusResults = new List<BlockStatusData>();

        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private BlockStatusMaintenanceData _blockStatusMaintenanceData;
        private readonly BlockStatusMode _mode;
        private string _sequenceName;
        private Guid _guid;
        private IPrinter _printer;

        public BlockStatus(
            IBlockStatusConfiguration configuration, 
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IMaintenanceDataManager maintenanceDataManager) 
            : base(OperationPrimitive.BlockStatus, configuration, printer, errorHandler, parameterManager)
        {
            _maintenanceDataManager = maintenanceDataManager;
            _mode = configuration.BlockStatusMode;
            _printer = printer;
        }

        /// <summary>
        /// Forwards null as the error status to the base whatever the caller passes. The sequence
        /// name and guid are kept for the record calls made later.
        /// </summary>
        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, null);
            _sequenceName = sequenceName;
            _guid = guid;
            // Created once per Initialize. UpdateMaintenanceOperationDataAndPostResults writes
            // into this object, so Initialize has to come before DoWork.
            _blockStatusMaintenanceData = new BlockStatusMaintenanceData(sequenceName, guid, Printer.PrintTime, Printer.OnTime);
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running operation {nameof(BlockStatus)} with mode: {_mode}");
                // The switch runs on a thread-pool task. If the token is already cancelled before
                // the task starts, the await throws, and the catch below turns that into a false
                // result like any other exception.
                await Task.Run(() =>
                {
                    switch (_mode)
                    {
                        // Reset and Update share one path; only the numeric mode value written to
                        // the printer and stored in the record differs.
                        case BlockStatusMode.Reset:
                        case BlockStatusMode.Update:
                            UpdateBlockStatus();
                            break;

                        case BlockStatusMode.ReadLastStatus:
                            ReadLastStatus();
                            break;

                        // Any other mode throws here, and the catch below reports it as a failed
                        // run.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }, cancellationToken);
            }
            catch (Exception exception)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting BlockStatus primitive");
                Logger.Log(exception);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Used only when no earlier status was found. It stores the current mode value and creates
        /// a fresh sequence record instead of updating an existing one.
        /// </summary>
        private void BlockStatusInit()
        {
            Logger.Log(LogLevel.Debug, "Init");

            var tempList = new List<IBlockStatusData>();
            IBlockStatusData data = new BlockStatusData((int)_mode);
            tempList.Add(data);

            BlockStatusResults?.Add(data as BlockStatusData);
            UpdateMaintenanceOperationDataAndPostResults(tempList, true);
        }

        private void UpdateBlockStatus()
        {
            Logger.Log(LogLevel.Debug, "Update");

            // The printer receives the mode as an integer before the record is written, so the
            // printer holds the new status even if the record update that follows throws.
            _printer.SetLastBlockStatus((int)_mode);

            var tempList = new List<IBlockStatusData>();
            IBlockStatusData data = new BlockStatusData((int)_mode);
            tempList.Add(data);

            BlockStatusResults?.Add(data as BlockStatusData);
            UpdateMaintenanceOperationDataAndPostResults(tempList);
        }

        /// <summary>
        /// With init true it creates a new sequence record with zero durations; otherwise it
        /// updates the existing record with a copy of every status in the static list. In both
        /// cases the maintenance data attached to the operation gets only the statuses passed in,
        /// for example one entry after a single Update even if the static list already holds three.
        /// </summary>
        public void UpdateMaintenanceOperationDataAndPostResults(List<IBlockStatusData> blockStatusResults, bool init = false)
        {
            var listToUpdate = new List<IMaintenanceDataBase>(BlockStatusResults);

            if(init)
                _maintenanceDataManager.AddSequenceRecord(_sequenceName, _guid, CycloneErrorsAlerts.BlockStatusAlert.Code, TimeSpan.Zero, TimeSpan.Zero);
            else
                _maintenanceDataManager.UpdateSequenceRecord(CycloneErrorsAlerts.BlockStatusAlert.Code, listToUpdate);
            _blockStatusMaintenanceData.BlockStatuses = blockStatusResults.ToArray();
            MaintenanceOperationData.BlockStatusMaintenanceData = _blockStatusMaintenanceData;
        }

        private void ReadLastStatus()
        {
            Logger.Log(LogLevel.Debug, "Reading last status");
            // Prefers the Done record and falls back to the Processing one. A status of -1 means
            // there was no usable record or the payload was empty.
            var data = GetLastMaintenanceRecord();
            ISequenceMaintenanceData deserializedData = null;
            if (data != null)
                deserializedData = MaintenanceDataBase.FromJson(data) as ISequenceMaintenanceData;

            var lastStatus = -1;
            List<IMaintenanceDataBase> lastEntry = null;
            if (deserializedData != null)
                lastEntry = (List<IMaintenanceDataBase>)deserializedData.GetPayload();

            var lenght = 0;
            if (lastEntry != null)
                lenght = deserializedData.GetPayload().Count;
            if (deserializedData == null || lenght == 0)
            {
                lastStatus = -1;
            }
            else
            {
                // Takes the newest entry. A payload whose statuses are Reset, Update, Update has
                // lenght 3, so index 2 is read and the last status is Update's value.
                lastStatus = ((IBlockStatusData)deserializedData.GetPayload()[lenght - 1]).Status;
            }
            // The printer is told the value even when it is -1, and this happens before any new
            // record is created.
            _printer.SetLastBlockStatus(lastStatus);
            switch (lastStatus)
            {
                // No prior status was found, so a first record is created holding the current
                // mode's value.
                case -1:
                    Logger.Log(LogLevel.Debug, "Last status not found");
                    BlockStatusInit();
                    break;
                case (int)BlockStatusMode.Reset:
                case (int)BlockStatusMode.Update:
                    Logger.Log(LogLevel.Debug, $"Last status found: {(BlockStatusMode)lastStatus} ");
                    break;
                // Any other stored value leaves the records untouched; only the printer call above
                // took effect.
                default:
                    break;
            }
        }

        private IMaintenanceData GetLastMaintenanceRecord()
        {
            var dataInProcess = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.BlockStatusAlert.Code, MaintenanceDbStatus.Processing);
            var dataDone = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.BlockStatusAlert.Code, MaintenanceDbStatus.Done);
            // When both records exist, the Done one wins.
            return dataDone ?? dataInProcess;
        }
    }
}
