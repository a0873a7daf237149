/*
 * Keeps a database log of maintenance events and hands out the records, using a factory to build
 * each record and a repository to read, save, update and close them. Most "Update…Record" methods
 * find the last alert record with a given code and then either change its JSON payload or save a
 * new record when none is found. Wizard progress comes in as JSON events from a second repository
 * and is held in private fields. UpdateRecordState later writes one held value into a sequence
 * record and then closes it. Repository change events are passed on through MaintenanceDataUpdate,
 * and Dispose removes both subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Models;
using Common.DataAccess;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Resources;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Business.Managers {
    
    /// <summary>
    /// Registers itself with InterfaceRepository on construction and subscribes to two repository
    /// events, so each instance should be disposed to drop those subscriptions.
    /// </summary>
    public class MaintenanceDataManager : DisposableModelBase, IMaintenanceDataManager {
        private readonly IMaintenanceDataFactory _maintenanceDataFactory;
        private readonly IMaintenanceDataRepository _repository;
        private readonly IMaintenanceOperationRepository _maintenanceOperationRepository;
        /// <summary>
        /// Holds the HowMainMaintenanceData from the latest operation event that carried one;
        /// GetMaintenanceOperationData hands it out, and UpdateRecordMaintenanceOperationData
        /// writes it into a sequence record.
        /// </summary>
        private object _maintenanceOperationData;
        /// <summary>
        /// These three hold the matching wizard payload types; each is stored as object and checked
        /// by type before it is written into a record.
        /// </summary>
        private object _headsReplacementData;
        private object _patternTestData;
        private object _blockStatusData;
        /// <summary>
        /// Channel and head indexes from wizard events; -1 means nothing selected, and the closing
        /// step skips the selection write when both are still -1.
        /// </summary>
        private int _selectedChannel;
        private int _selectedHead;

        public event EventHandler<WizardUserSelectionChangedEventArgs> WizardUserSelectionChanged;

        /// <summary>
        /// All three dependencies are required; a null one throws ArgumentNullException before any
        /// field or subscription is set up.
        /// </summary>
        public MaintenanceDataManager(IMaintenanceDataFactory maintenanceDataFactory, 
                                      IMaintenanceOperationRepository maintenanceOperationRepository, IMaintenanceDataRepository repository) {
            if (maintenanceDataFactory == null) {
                throw new ArgumentNullException(nameof (maintenanceDataFactory));
            }
            if (maintenanceOperationRepository == null) {
                throw new ArgumentNullException(nameof (maintenanceOperationRepository));
            }
            if (repository == null) { 
                throw new ArgumentNullException(nameof (repository));
            }
            _maintenanceDataFactory = maintenanceDataFactory;
            _maintenanceOperationRepository = maintenanceOperationRepository;
            _repository = repository;
            // Starting both selections at -1 matches the "nothing selected" value tested in
            // UpdateRecordMaintenanceOperationData and in the event handler.
            _selectedHead = -1;
            _selectedChannel = -1;
            // Subscriptions are made last, after every field they use has been set; Dispose
            // removes these same two handlers.
            _repository.MaintenanceDataUpdate += OnMaintenanceDataChanged;
            _maintenanceOperationRepository.MaintenanceOperationDataUpdate += OnMaintenanceOperationDataChanged;
            // Puts this instance in the shared InterfaceRepository under the
            // IMaintenanceDataManager type, so code that looks up that interface gets this object.
            InterfaceRepository.Add(typeof(IMaintenanceDataManager), this);
        }

        public event EventHandler<MaintenanceDataEventArgs> MaintenanceDataUpdate;

        #region Public Functions

        #region Sequence Record functions

        /// <summary>
        /// Always creates a new Open sequence record and saves it; it does not check whether an
        /// open record already exists for the same alert.
        /// </summary>
        public IMaintenanceData AddSequenceRecord(string name, Guid guid, uint alert, TimeSpan printTime, TimeSpan systemOnTime) {
            IMaintenanceData record = _maintenanceDataFactory.CreateSequenceMaintenanceData(name, guid, alert, printTime, systemOnTime, MaintenanceDbStatus.Open);
            _repository.SaveMaintenanceData(record);
            return record;
        }

        /// <summary>
        /// Looks up the Open sequence record for the alert and merges the payload into it through
        /// the factory. It returns the record that was found, not the object the factory built, and
        /// returns null when no open record exists. A null payload leaves the stored record
        /// unchanged.
        /// </summary>
        public IMaintenanceData UpdateSequenceRecord(uint alert, IList<IMaintenanceDataBase> payload) {
            IMaintenanceData oldRecord = GetSequenceRecord(alert, MaintenanceDbStatus.Open);
            if (oldRecord != null && payload != null) {
                IMaintenanceData newRecord = _maintenanceDataFactory.UpdateSequenceMaintenanceRecord(oldRecord, payload);
                _repository.UpdateMaintenanceData(newRecord);
            }
            return oldRecord;
        }

        /// <summary>
        /// Unlike the alert overload, this one returns the record built by the factory, and it
        /// skips the database update when the factory returns null.
        /// </summary>
        public IMaintenanceData UpdateSequenceRecord(long id, IList<IMaintenanceDataBase> payload) {
            IMaintenanceData record = GetSequenceRecord(id);
            if (record != null && payload != null) {
                record = _maintenanceDataFactory.UpdateSequenceMaintenanceRecord(record, payload);
                if (record != null) _repository.UpdateMaintenanceData(record);
            }
            return record;
        }

        public IMaintenanceData GetSequenceRecord(long id) {
            return _repository.GetMaintenanceData(id);
        }

        public IMaintenanceData GetSequenceRecord(uint alert, MaintenanceDbStatus status) {
            return _repository.GetMaintenanceData(alert, status);
        }

        // For PromptWhenFull
        public IMaintenanceData GetDataRecord(uint alert, MaintenanceDbStatus status = MaintenanceDbStatus.Archived | MaintenanceDbStatus.Closed | MaintenanceDbStatus.Open) {
            IList<IMaintenanceData> dataList = _repository.GetMaintenanceData(MaintenanceDbAction.Alert, status, alert); 
            return dataList?.LastOrDefault();
        }

        #endregion

        // Maintenance History Screen Data Read
        public IList<IMaintenanceData> GetPrintJobRecords(MaintenanceDbStatus status = MaintenanceDbStatus.None) {
            return _repository.GetMaintenanceData(MaintenanceDbAction.PrintJob, status);
        }

        // Maintenance History Forecast Data Read
        public IMaintenanceData[] GetMaintenanceRecords(DateTime start, DateTime end) {
            IMaintenanceData[] dataArray = _repository.GetMaintenanceData(start, end);
            if (dataArray != null) {
                foreach (IMaintenanceData data in dataArray) {
                    IMaintenanceDataBase decodedData = MaintenanceDataBase.FromJson(data);
                    if (decodedData != null) {
                        data.JsonDisplayData = decodedData.DisplayData;
                    }
                }
            }
            return dataArray;
        }

        //return the last records failed or succcessed.
        public IMaintenanceData GetLastRecord(MaintenanceDbAction action, MaintenanceDbStatus status) {
            return _repository.GetLastMaintenanceData(action, status);
        }

        // return the last record even if printing job not completed
        // used to return job history info to cloud if print job might not be completed, i.e. user closed studio while printing job was still in progress
        public IMaintenanceData GetLastRecord(MaintenanceDbAction action) {
            return _repository.GetLastMaintenanceData(action);
        }

        // return the record with the given job id
        public IMaintenanceData GetRecordById(int jobId) {
            return _repository.GetMaintenanceData(jobId);
        }

        #region PrintJob Record functions

        /// <summary>
        /// Shorthand for the overload below with status Open; no recoverable job is attached when
        /// the record is created.
        /// </summary>
        public IMaintenanceData AddPrintJobRecord(string name, string[] materialTypeUsed) {
            IMaintenanceData record = _maintenanceDataFactory.CreatePrintJobMaintenanceData(name, MaintenanceDbStatus.Open, materialTypeUsed, null);
            _repository.SaveMaintenanceData(record);
            return record;
        }

        public IMaintenanceData AddPrintJobRecord(string name, MaintenanceDbStatus status, string[] materialTypeUsed) {
            IMaintenanceData record = _maintenanceDataFactory.CreatePrintJobMaintenanceData(name, status, materialTypeUsed, null);
            _repository.SaveMaintenanceData(record);
            return record;
        }

        /// <summary>
        /// The record is read by id, and only its JsonData is replaced with a freshly built Open
        /// print-job payload that carries the recoverable job state; the row's status and other
        /// fields are kept.
        /// </summary>
        public void UpdatePrintJobRecord(long id, string name, RecoverablePrintJob recoverablePrintJob) {
            IMaintenanceData record = _repository.GetMaintenanceData(id);
            IMaintenanceData updatedRecord = _maintenanceDataFactory.CreatePrintJobMaintenanceData(name, MaintenanceDbStatus.Open, null, recoverablePrintJob);
            record.JsonData = updatedRecord.JsonData;
            _repository.UpdateMaintenanceData(record);
        }

        //  for closing print job with failed / successful
        public void ClosePrintJobRecord(long id, string name, MaintenanceDbStatus status, string[] materialTypeUsed, RecoverablePrintJob recoverablePrintJob) {
            IMaintenanceData record = _repository.GetMaintenanceData(id);
            IMaintenanceData updatedRecord = _maintenanceDataFactory.CreatePrintJobMaintenanceData(name, MaintenanceDbStatus.Open, materialTypeUsed, recoverablePrintJob);
            record.JsonData = updatedRecord.JsonData;
            _repository.UpdateMaintenanceData(record);
            _repository.CloseRecord(id, status);
        }

        public void DeletePrintJobRecord(long id) {
            _repository.DeleteMaintenanceData(id);
        }

        #endregion

        // SW Alert Record functions
        public IMaintenanceData AddAlertRecord(uint alert) {
            IMaintenanceData record = _maintenanceDataFactory.CreateAlertMaintenanceData(alert);
            _repository.SaveMaintenanceData(record);
            return record;
        }

        #region Cartridge Event functions

        public IMaintenanceData AddCartridgeRecord(MaintenanceDbStatus status, ICartridgeInfo cartridgeInfo) {
            IMaintenanceData record = _maintenanceDataFactory.CreateCartridgeMaintenanceData(status, cartridgeInfo);
            _repository.SaveMaintenanceData(record);
            return record;
        }
        #endregion

        #region Hardware Event -- EEPROM functions
        public IMaintenanceData AddHeadboardEepromRecord(IHeadboardInfoResource headboardInfo) {
            IMaintenanceData record = _maintenanceDataFactory.CreateHeadboardEepromMaintenanceData(headboardInfo);
            _repository.SaveMaintenanceData(record);
            return record;
        }

        public IMaintenanceData AddPrintheadEepromRecord(IPrintheadInfoResource printheadInfo) {
            IMaintenanceData record = _maintenanceDataFactory.CreatePrintheadEepromMaintenanceData(printheadInfo);
            _repository.SaveMaintenanceData(record);
            return record;
        }
        #endregion

        #region Maintenance Record functions

        // Num Wipes used since install
        public IMaintenanceData UpdateNumWipesRecord(uint numWipes) {
            IList<IMaintenanceData> dataList = _repository.GetMaintenanceData(MaintenanceDbAction.Alert, MaintenanceDbStatus.Archived | MaintenanceDbStatus.Closed | MaintenanceDbStatus.Open, CycloneErrorsAlerts.ScheduledReplaceWiper.Code);
            IMaintenanceData record = dataList?.LastOrDefault();

            if (record != null) {
                IMaintenanceData updatedRecord = _maintenanceDataFactory.CreateNumWipesMaintenanceData(numWipes);
                return UpdateRecord(record, updatedRecord);
            }
            IMaintenanceData newRecord = _maintenanceDataFactory.CreateNumWipesMaintenanceData(numWipes);
            _repository.SaveMaintenanceData(newRecord);
            return newRecord;
        }

        // Fans On Time since install
        public IMaintenanceData UpdateFansOnTimeRecord(TimeSpan fansOnTime) {
            IList<IMaintenanceData> dataList = _repository.GetMaintenanceData(MaintenanceDbAction.Alert, MaintenanceDbStatus.Archived | MaintenanceDbStatus.Closed | MaintenanceDbStatus.Open, CycloneErrorsAlerts.ScheduledReplaceAirFilters.Code);
            IMaintenanceData record = dataList?.LastOrDefault();

            if (record != null) {
                FansOnTimeMaintenanceData decodedData = MaintenanceDataBase.FromJson(record) as FansOnTimeMaintenanceData;
                if (decodedData != null) {
                    decodedData.FansOnTime += fansOnTime;
                    record.JsonData = MaintenanceDataBase.ToJson(decodedData);
                    _repository.UpdateMaintenanceData(record);
                }
                return record;
            }
            IMaintenanceData newRecord = _maintenanceDataFactory.CreateFansOnTimeMaintenanceData(fansOnTime);
            _repository.SaveMaintenanceData(newRecord);
            return newRecord;
        }

        /// <summary>
        /// Sets the stored fan time to zero but keeps the record. When no record exists, nothing is
        /// created.
        /// </summary>
        public void ResetFansOnTimeRecord() {
            IList<IMaintenanceData> dataList = _repository.GetMaintenanceData(MaintenanceDbAction.Alert, MaintenanceDbStatus.Archived | MaintenanceDbStatus.Closed | MaintenanceDbStatus.Open, CycloneErrorsAlerts.ScheduledReplaceAirFilters.Code);
            IMaintenanceData record = dataList?.LastOrDefault();

            if (record != null) {
                FansOnTimeMaintenanceData decodedData = MaintenanceDataBase.FromJson(record) as FansOnTimeMaintenanceData;
                if (decodedData != null) {
                    decodedData.FansOnTime = TimeSpan.FromHours(0);
                    record.JsonData = MaintenanceDataBase.ToJson(decodedData);
                    _repository.UpdateMaintenanceData(record);
                }
            }
        }

        /// <summary>
        /// Only channels 0 to 5 are accepted, and 6 or -1 throws. For channel 2, ChannelVolumes[2]
        /// becomes 0 and PrintTimeAtReplacement[2] takes printTime; the other channels are not
        /// changed.
        /// </summary>
        public void ResetResinFilterTubeRecord(int channel, TimeSpan printTime) {
            if (channel < 0 || channel > 5) 
                throw new ArgumentOutOfRangeException(nameof(channel));

            IList<IMaintenanceData> dataList = _repository.GetMaintenanceData(MaintenanceDbAction.Alert, MaintenanceDbStatus.Archived | MaintenanceDbStatus.Closed | MaintenanceDbStatus.Open, CycloneErrorsAlerts.ResinFilterTubeRecordUpdate.Code);
            IMaintenanceData record = dataList?.LastOrDefault();

            if (record != null) {
                ResinFilterMaintenanceData decodedData = MaintenanceDataBase.FromJson(record) as ResinFilterMaintenanceData;
                // A payload that fails to decode turns the comparison into a check against null,
                // which is false. A channel past the end of the stored list is also false. In both
                // cases nothing is written.
                if (channel < decodedData?.ChannelVolumes.Count) {
                    decodedData.ChannelVolumes[channel] = 0;
                    decodedData.PrintTimeAtReplacement[channel] = printTime;
                    record.JsonData = MaintenanceDataBase.ToJson(decodedData);
                    _repository.UpdateMaintenanceData(record);
                }
            }
        }
        
        // Maintenance Vacuum Pump Tube Change Time since install
        public IMaintenanceData UpdatePressVacPumpTubeRecord(TimeSpan runTime) {
            IList<IMaintenanceData> dataList = _repository.GetMaintenanceData(MaintenanceDbAction.Alert, MaintenanceDbStatus.Archived | MaintenanceDbStatus.Closed | MaintenanceDbStatus.Open, CycloneErrorsAlerts.ScheduledReplacePressVacPumpTube.Code);
            IMaintenanceData record = dataList?.LastOrDefault();

            if (record != null) {
                IMaintenanceData updatedRecord = _maintenanceDataFactory.CreatePressVacPumpTubeMaintenanceData(runTime);
                return UpdateRecord(record, updatedRecord);
            }
            IMaintenanceData newRecord = _maintenanceDataFactory.CreatePressVacPumpTubeMaintenanceData(runTime);
            _repository.SaveMaintenanceData(newRecord);
            return newRecord;
        }

        // Printhead Calinbration info
        public IMaintenanceData UpdatePrintheadCalRecord(int slot, Tuple<uint, uint> lastCalSecondsPrinting, Tuple<uint, uint> lastCalMicrolitresPrinted) {
            IList<IMaintenanceData> dataList = _repository.GetMaintenanceData(MaintenanceDbAction.Alert, MaintenanceDbStatus.Archived | MaintenanceDbStatus.Closed | MaintenanceDbStatus.Open, CycloneErrorsAlerts.CalibratePrintheadRecordUpdate.Code);
            IMaintenanceData record = dataList?.LastOrDefault();
            if (record != null) {
                PrintheadCalMaintenanceData decodedData = MaintenanceDataBase.FromJson(record) as PrintheadCalMaintenanceData;
                if (decodedData != null) {
                    decodedData.PrintheadLastCalData[slot].LastCalSecondsPrinting = lastCalSecondsPrinting;
                    decodedData.PrintheadLastCalData[slot].LastCalMicrolitresPrinted = lastCalMicrolitresPrinted;
                    record.JsonData = MaintenanceDataBase.ToJson(decodedData);
                    _repository.UpdateMaintenanceData(record);
                }
                return record;
            }
            IMaintenanceData newRecord = _maintenanceDataFactory.CreatePrintheadCalMaintenanceData(slot, lastCalSecondsPrinting, lastCalMicrolitresPrinted);
            _repository.SaveMaintenanceData(newRecord);
            return newRecord;
        }

        // For Wizard lids and doors operations, user can cancel the operation in the middle without going through all the systems
        // We need to close the previously open sequence record otherwise there will be open record left in the database 
        // and operation cannot be performed again because system thinks this operation is still in progress 
        public void UpdateRecordState(long id, MaintenanceDbStatus status) {
            UpdateRecordMaintenanceOperationData(id);
            _repository.CloseRecord(id, status);
        }

        #region ChannelRefillUpdate
        /// <summary>
        /// The channelVolumes array replaces the stored volumes as a whole through UpdateRecord; it
        /// is not added to them.
        /// </summary>
        public IMaintenanceData UpdateChannelVolumesPrintedRecord(float[] channelVolumes) {
            IList<IMaintenanceData> dataList = _repository.GetMaintenanceData(MaintenanceDbAction.Alert, MaintenanceDbStatus.Archived | MaintenanceDbStatus.Closed | MaintenanceDbStatus.Open, CycloneErrorsAlerts.ChannelRefillUpdateAlert.Code);
            IMaintenanceData record = dataList?.LastOrDefault();
            if (record != null) {
                IMaintenanceData updatedRecord = _maintenanceDataFactory.CreateChannelRefillMaintenanceData(channelVolumes);
                return UpdateRecord(record, updatedRecord);
            }
            IMaintenanceData newRecord = _maintenanceDataFactory.CreateChannelRefillMaintenanceData(channelVolumes);
            _repository.SaveMaintenanceData(newRecord);
            return newRecord;
        }
        #endregion
        
        #endregion
        
        #endregion

        /// <summary>
        /// Returns only the held HowMainMaintenanceData, or null if no event has carried one yet;
        /// the other held payloads are not available here.
        /// </summary>
        public object GetMaintenanceOperationData() {
            return _maintenanceOperationData;
        }

        #region Event Handlers

        // Trigger the Maintenance Update message when maintenance data changes, may not be the best place to put the event handler
        private void OnMaintenanceDataChanged(object sender, MaintenanceDataEventArgs e) {
            if (e.MaintenanceData != null) {
                MaintenanceDataUpdate.RaiseEvent(this, e);
            }
        }

        /// <summary>
        /// Each event stores at most one value: the first non-null or non -1 item in this order
        /// wins, and the rest of that event is ignored. Held values are only replaced, never reset,
        /// so each stays until a later event brings a new one of the same kind.
        /// </summary>
        private void OnMaintenanceOperationDataChanged(object sender, MaintenanceOperationDataEventArgs e) {
            if (!string.IsNullOrEmpty(e.JsonData)) {
                IMaintenanceOperationData operationData = MaintenanceOperationDataHelper.DeserialzieMaintenanceOperationData(e.JsonData);
                if (operationData.HowMainMaintenanceData != null) { 
                    _maintenanceOperationData = operationData.HowMainMaintenanceData;
                } else if (operationData.HRWMainMaintenanceData != null) {
                    _headsReplacementData = operationData.HRWMainMaintenanceData; 
                } else if (operationData.PatternTestMaintanenceData != null) {
                    _patternTestData = operationData.PatternTestMaintanenceData;
                } else if (operationData.BlockStatusMaintenanceData != null) {
                    _blockStatusData = operationData.BlockStatusMaintenanceData;
                } else if (operationData.SelectedChannelIndex != -1) {
                    _selectedChannel = operationData.SelectedChannelIndex;
                } else if (operationData.SelectedHeadIndex != -1) {
                    _selectedHead = operationData.SelectedHeadIndex;
                }
            }
        }
        #endregion

        /// <summary>
        /// Writes the wizard state held in memory into the sequence record before it is closed.
        /// Only one kind of state is written, checked in the same order the handler stores them.
        /// A held payload that is not written (e.g. left from another wizard run, with another
        /// Guid) does not stop the later fields from being tried.
        /// </summary>
        private void UpdateRecordMaintenanceOperationData(long id) {
            IMaintenanceData record = GetSequenceRecord(id);
            if (record != null) {
                var saved = false;
                // Each payload block needs all of these: a held value of the right type, a
                // non-empty result list, a record that decodes as SequenceMaintenanceData, and a
                // Guid that matches. Only then is it written.
                if (_maintenanceOperationData != null) {
                    IMaintenanceDataBase decodedJsonData = _maintenanceDataFactory.CreateSequenceMaintenanceData(record);
                    if (decodedJsonData != null) {
                        if (_maintenanceOperationData is HowMainMaintenanceData) {
                            HowMainMaintenanceData data = (HowMainMaintenanceData)_maintenanceOperationData;
                            if (data?.HowCalibrationResults != null && data.HowCalibrationResults.Count > 0) {
                                if (decodedJsonData is SequenceMaintenanceData) {
                                    if (((SequenceMaintenanceData)decodedJsonData).Guid == data.Guid) {
                                        // JsonType is switched to the payload's type, so later
                                        // decoding reads this record as wizard results and not as
                                        // a sequence record.
                                        record.JsonType = typeof(HowMainMaintenanceData).ToString();
                                        record.JsonData = MaintenanceDataBase.ToJson(data);
                                        _repository.UpdateMaintenanceData(record);
                                        saved = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // The same checks are run for the heads-replacement payload, using its
                // HeadsReplacementData list.
                if (!saved && _headsReplacementData != null) {
                    // The sequence payload is decoded again in each block; the record has not
                    // changed when an earlier block did not save, so this gives the same result.
                    IMaintenanceDataBase decodedJsonData = _maintenanceDataFactory.CreateSequenceMaintenanceData(record);
                    if (decodedJsonData != null) {
                        if (_headsReplacementData is HRWMainMaintenanceData) {
                            HRWMainMaintenanceData data = (HRWMainMaintenanceData)_headsReplacementData;
                            if (data?.HeadsReplacementData != null && data.HeadsReplacementData.Count > 0) {
                                if (decodedJsonData is SequenceMaintenanceData) {
                                    if (((SequenceMaintenanceData)decodedJsonData).Guid == data.Guid) {
                                        record.JsonType = typeof(HRWMainMaintenanceData).ToString();
                                        record.JsonData = MaintenanceDataBase.ToJson(data);
                                        _repository.UpdateMaintenanceData(record);
                                        saved = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // The same checks are run for the pattern-test payload, using its PatternTestData
                // list.
                if (!saved && _patternTestData != null) {
                    IMaintenanceDataBase decodedJsonData = _maintenanceDataFactory.CreateSequenceMaintenanceData(record);
                    if (decodedJsonData != null) {
                        if (_patternTestData is PatternTestMaintanenceData) {
                            PatternTestMaintanenceData data = (PatternTestMaintanenceData)_patternTestData;
                            if (data?.PatternTestData != null && data.PatternTestData.Count > 0) {
                                if (decodedJsonData is SequenceMaintenanceData) {
                                    if (((SequenceMaintenanceData)decodedJsonData).Guid == data.Guid) {
                                        record.JsonType = typeof(PatternTestMaintanenceData).ToString();
                                        record.JsonData = MaintenanceDataBase.ToJson(data);
                                        _repository.UpdateMaintenanceData(record);
                                        saved = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // The same checks are run for the block-status payload, using its BlockStatuses
                // list.
                if (!saved && _blockStatusData != null) {
                    IMaintenanceDataBase decodedJsonData = _maintenanceDataFactory.CreateSequenceMaintenanceData(record);
                    if (decodedJsonData != null) {
                        if (_blockStatusData is BlockStatusMaintenanceData) {
                            BlockStatusMaintenanceData data = (BlockStatusMaintenanceData)_blockStatusData;
                            if (data?.BlockStatuses != null && data.BlockStatuses.Count > 0) {
                                if (decodedJsonData is SequenceMaintenanceData) {
                                    if (((SequenceMaintenanceData)decodedJsonData).Guid == data.Guid) {
                                        record.JsonType = typeof(BlockStatusMaintenanceData).ToString();
                                        record.JsonData = MaintenanceDataBase.ToJson(data);
                                        _repository.UpdateMaintenanceData(record);
                                        saved = true;
                                    }
                                }
                            }
                        }
                    }
                }
                if (!saved && (_selectedChannel != -1 || _selectedHead != -1)) {
                    // This branch is reached only when no held wizard payload was written. It keeps
                    // the record's sequence type and stamps the current channel and head selection
                    // into it. A field still at -1 is stored as -1.
                    SequenceMaintenanceData decodedJsonData = _maintenanceDataFactory.CreateSequenceMaintenanceData(record) as SequenceMaintenanceData;
                    if (decodedJsonData != null) {
                        decodedJsonData.SelectedChannel = _selectedChannel;
                        decodedJsonData.SelectedHead = _selectedHead;
                        record.JsonData = MaintenanceDataBase.ToJson(decodedJsonData);
                        _repository.UpdateMaintenanceData(record);
                    }
                }
            }
        }


        #region private functions

        /// <summary>
        /// Called from this file only after oldRecord has been found, so only the final branch runs
        /// from here. The other branches let a missing old record be stored as a new one.
        /// </summary>
        private IMaintenanceData UpdateRecord(IMaintenanceData oldRecord, IMaintenanceData newRecord) {
            // both records are null
            if (oldRecord == null && newRecord == null) {
                return null;
            } else if (oldRecord == null) {  // oldRecord doesn't exist, save newRecord into database
                _repository.SaveMaintenanceData(newRecord);
                return newRecord;
            }
            // update the old record and save it into database
            oldRecord.JsonData = newRecord.JsonData;
            _repository.UpdateMaintenanceData(oldRecord);
            return oldRecord;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Removes the same two handlers that were added in the constructor, and only on an
        /// explicit dispose, before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                _repository.MaintenanceDataUpdate -= OnMaintenanceDataChanged;
                _maintenanceOperationRepository.MaintenanceOperationDataUpdate -= OnMaintenanceOperationDataChanged;
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Wraps the string in event args and raises WizardUserSelectionChanged; when there are no
        /// subscribers the null check means nothing happens.
        /// </summary>
        public void RaiseWizardUserSelection(string userSelection) {
            WizardUserSelectionChanged?.RaiseEvent(this, new WizardUserSelectionChangedEventArgs(userSelection));
        }
    }
}
