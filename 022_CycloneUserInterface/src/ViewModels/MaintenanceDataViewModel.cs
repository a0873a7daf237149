/*
 * Lists maintenance records for a date range chosen in the UI, starting with the 48 hours before
 * construction. Each accepted change to StartDateTime or EndDateTime calls Load, which fetches the
 * records on a thread-pool task. A version counter under _loadLock makes sure only the most
 * recently started load stores its result. MaintenanceDataList returns a fresh copy sorted by
 * StartDateTime on every read, or null until the first load has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.ViewModels.Dock;
using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Common.Business;
using System.Threading.Tasks;

namespace Cyclone.UserInterface.ViewModels
{
    public class MaintenanceDataViewModel : ToolViewModelBase
    {
        private readonly IMaintenanceDataManagerAdapter _maintenanceDataManagerAdapter;
        private IList<IMaintenanceData> _maintenanceDataList;
        private DateTime _startDateTime;
        private DateTime _endDateTime;
        private ICommand _refreshCommand;
        private DelegateCommand _loadedCommand;
        private readonly object _loadLock = new object();
        /// <summary>
        /// Incremented under _loadLock each time Load starts. A finishing load stores its list only
        /// if its number still equals this value.
        /// </summary>
        private int _loadVersion;

        public MaintenanceDataViewModel()
            : base("MaintenanceDataViewModel", "MaintenanceDataViewer", "Maintenance Data Viewer")
        {
            _maintenanceDataManagerAdapter = InterfaceRepository.Get<IMaintenanceDataManagerAdapter>();
            if (_maintenanceDataManagerAdapter == null) throw new NullReferenceException(nameof(_maintenanceDataManagerAdapter));
            _endDateTime = DateTime.Now;
            // The window is [now − 48 h, now], so start ≤ end holds from the start.
            _startDateTime = _endDateTime - TimeSpan.FromHours(48);
            Load();
        }

        public ICommand LoadedCommand { get { return _loadedCommand ?? (_loadedCommand = new DelegateCommand(Loaded)); } }

        public IList<IMaintenanceData> MaintenanceDataList
        {
            get
            {
                // Sorting happens on each read and returns a new list, so the stored list keeps
                // the adapter's order.
                return _maintenanceDataList?.OrderBy(i => i.StartDateTime).ToList();
            }
        }

        public DateTime StartDateTime
        {
            get
            {
                return _startDateTime;
            }
            set
            {
                if (_startDateTime != value)
                {
                    // A start later than the current end is ignored without notification, keeping
                    // start ≤ end; EndDateTime rejects an end before the start in the same way. To
                    // move both forward past the current end, set EndDateTime first.
                    if (value > _endDateTime) return;
                    _startDateTime = value;
                    NotifyPropertyChanged("", $"StartDateTime");
                    Load();
                }
            }
        }

        public DateTime EndDateTime
        {
            get
            {
                return _endDateTime;
            }
            set
            {
                if (_endDateTime != value)
                {
                    if (value < _startDateTime) return;
                    _endDateTime = value;
                    NotifyPropertyChanged("", $"EndDateTime");
                    Load();
                }
            }
        }
        public ICommand RefreshCommand { get { return _refreshCommand ?? (_refreshCommand = new DelegateCommand(Refresh)); } }

        private void Refresh()
        {
            // The setter reloads only when the value changes, which a new DateTime.Now almost
            // always does.
            EndDateTime = DateTime.Now;
        }

        /// <summary>
        /// Fetches the records off the UI thread and then notifies. Overlapping loads may finish in
        /// any order, and only the result of the most recently started one is kept.
        /// </summary>
        private void Load()
        {
            int version;
            lock (_loadLock) { version = ++_loadVersion; }
            // The bounds are copied before the task starts, so the fetch uses the range as of this
            // call even if the properties change meanwhile.
            var start = _startDateTime;
            var end = _endDateTime;
            Task.Run(() =>
            {
                var list = _maintenanceDataManagerAdapter.GetMaintenanceRecords(start, end).ToList();
                lock (_loadLock)
                {
                    // A newer Load has started since this one, so this stale result is dropped and
                    // no notification is raised.
                    if (version != _loadVersion) return;
                    _maintenanceDataList = list;
                }
                // Raised from the pool thread after the lock has been released.
                NotifyPropertyChanged(nameof(MaintenanceDataList), nameof(Load));
            });
        }

        private void Loaded()
        {
            // Setting the end to now already calls Load when the value changes, so the explicit
            // Load below can start a second fetch; the version check keeps only the later one.
            EndDateTime = DateTime.Now;
            Load();
        }
    }
}
