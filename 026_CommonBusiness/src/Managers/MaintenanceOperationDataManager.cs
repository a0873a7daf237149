/*
 * Keeps one in-memory maintenance-operation object in step with a string stored through the
 * repository. GetMaintenanceOperationData loads the object on first use, either by deserializing
 * the stored text or by creating a fresh one from the model factory, and subscribes to its change
 * events. Each later property change reserializes the whole object, publishes the text through
 * UpdateMaintenanceOperationData and saves it back. ClearMaintenanceOperationData, which also runs
 * on dispose, wipes the stored data, detaches the handler and drops the cached object, so the next
 * Get loads it again. The cached object and the published text are changed under one lock.
 */
using System.ComponentModel;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Models;
using Common.DataAccess.Interfaces;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Business.Managers
{
    public class MaintenanceOperationDataManager : DisposableModelBase, IMaintenanceOperationDataManager
    {
        private readonly IModelFactory _modelFactory;
        private readonly IMaintenanceOperationRepository _repository;

        private Interfaces.IMaintenanceOperationData _currentMaintenanceOperationData;
        /// <summary>
        /// Guards the cached object and the published text across Get, Clear and the change
        /// handler.
        /// </summary>
        private readonly object _dataLock;
        private string _updateMaintenanceOperationData;

        public MaintenanceOperationDataManager(IModelFactory modelFactory, IMaintenanceOperationRepository repository)
        {
            _modelFactory = modelFactory;
            _repository = repository;

            _dataLock = new object();
        }

        public void ClearMaintenanceOperationData()
        {
            // Stored data is cleared even when nothing is cached in memory.
            _repository.ClearMaintenanceOperationData();

            if (_currentMaintenanceOperationData == null) return;

            lock (_dataLock)
            {
                // Checked again inside the lock because another thread may have cleared the object
                // after the unlocked test.
                if (_currentMaintenanceOperationData == null) return;
                _currentMaintenanceOperationData.PropertyChanged -=
                    OnMaintenanceOperationDataPropertyChanged;
                _currentMaintenanceOperationData = null;

                // Resets the published text; this raises a change notification only if it held a
                // value.
                UpdateMaintenanceOperationData = null;
            }
        }

        public Interfaces.IMaintenanceOperationData GetMaintenanceOperationData()
        {
            try
            {
                // A cached object is returned as it is, without subscribing again; the finally
                // block still hands it the model factory.
                if (_currentMaintenanceOperationData != null) return _currentMaintenanceOperationData;
                var maintenanceOperationData = _repository.GetMaintenanceOperationData();
                lock (_dataLock)
                {
                    if (!string.IsNullOrEmpty(maintenanceOperationData))
                    {
                        _currentMaintenanceOperationData =
                            MaintenanceOperationDataHelper.DeserialzieMaintenanceOperationData(maintenanceOperationData);
                    }

                    // Covers both an empty stored string and a deserializer result of null; either
                    // way a new default object is created.
                    if (_currentMaintenanceOperationData == null)
                    {
                        _currentMaintenanceOperationData = _modelFactory.CreateMaintenanceOperationData();
                    }
                }

                _currentMaintenanceOperationData.PropertyChanged += OnMaintenanceOperationDataPropertyChanged;
                return _currentMaintenanceOperationData;
            }
            finally
            {
                _currentMaintenanceOperationData?.SetModelFactory(_modelFactory);
            }
        }

        public string UpdateMaintenanceOperationData
        {
            get => _updateMaintenanceOperationData;
            private set
            {
                if (value == _updateMaintenanceOperationData) return;
                _updateMaintenanceOperationData = value;
                NotifyPropertyChanged();
            }
        }

        private void OnMaintenanceOperationDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (_dataLock)
            {
                if (_currentMaintenanceOperationData == null) return;
                // Every property change rewrites the full serialized snapshot, not just the
                // changed part.
                UpdateMaintenanceOperationData =
                    MaintenanceOperationDataHelper.SerialzieMaintenanceOperationData(_currentMaintenanceOperationData);
                // Only the three properties below set the flag passed to the save; for example, a
                // change to BlockStatusMaintenanceData saves with true, and any other property
                // name saves with false.
                var updateCounter = false;
                switch (e.PropertyName)
                {
                    case nameof(Interfaces.IMaintenanceOperationData.HowMainMaintenanceData):
                        updateCounter = true;
                        break;
                    case nameof(Interfaces.IMaintenanceOperationData.HRWMainMaintenanceData):
                        updateCounter = true;
                        break;
                    case nameof(Interfaces.IMaintenanceOperationData.BlockStatusMaintenanceData):
                        updateCounter = true;
                        break;
                }
                _repository.SaveMaintenanceOperationData(UpdateMaintenanceOperationData, updateCounter);
            }
        }

        #region DisposableModelBase Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearMaintenanceOperationData();
            }


            base.Dispose(disposing);
        }

        #endregion
    }
}
