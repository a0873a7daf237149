/*
 * Shows the counters held by the parameter manager adapter and lets the user edit, save, cancel,
 * refresh and reset them. Loaded fills _counterList from the adapter, and CounterList hands out a
 * copy sorted by Units. Edits are detected inside CanSave, which compares the selected counter
 * with a fresh copy from the adapter and queues changed ones in _countersForUpdate.
 * CurrentCellChanged makes the Save and Cancel commands re-run that check. Save pushes the queue
 * to the adapter in one call, Cancel reloads each queued counter and puts it back in place, and
 * both empty the queue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Dock;
using Common.CommandClient.Interfaces;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;
using ValueType = Common.Services.ValueType;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// Counters View model
    /// </summary>
    public class CountersViewModel : ToolViewModelBase, ICountersViewModel
    {
        #region Fields

        /// <summary>
        /// Resolved from InterfaceRepository in the constructor, which throws when it is not
        /// registered, so other members use it without a null check.
        /// </summary>
        private readonly IParameterManagerAdapter _parameterManagerAdapter;
        private IList<ICounter> _counterList;
        private ICounter _selectedCounter;

        /// <summary>
        /// Counters whose edited values differ from the adapter's copy; filled as a side effect of
        /// CanSave and emptied by ClearUpdates.
        /// </summary>
        private readonly IList<ICounter> _countersForUpdate;

        #endregion

        #region CTOR

        /// <summary>
        /// Counters constructor
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required for initilization")]
        public CountersViewModel()
            :base("CountersViewModel", "Counters", "Counters")
        {
            _parameterManagerAdapter = InterfaceRepository.Get < IParameterManagerAdapter>();
            if (_parameterManagerAdapter == null)
                throw new NullReferenceException("_parameterManagerAdapter");

            _countersForUpdate = new List<ICounter>();
        }

        #endregion

        #region Commands

        private DelegateCommand _currentCellChangeCommand;
        /// <summary>
        /// Current Cell Changed command
        /// </summary>
        public ICommand CurrentCellChangedCommand
        {
            get { return _currentCellChangeCommand ?? (_currentCellChangeCommand = new DelegateCommand(CurrentCellChanged)); }
        }

        private DelegateCommand _saveCommand;
        /// <summary>
        /// Save command
        /// </summary>
        public ICommand SaveCommand
        {
            // Save and Cancel share CanSave, so evaluating either one can add to the pending
            // queue.
            get { return _saveCommand ?? (_saveCommand = new DelegateCommand(Save, CanSave)); }
        }

        private DelegateCommand _cancelCommand;
        /// <summary>
        /// Cancel command
        /// </summary>
        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new DelegateCommand(Cancel, CanSave)); }
        }

        private DelegateCommand _loadedCommand;
        /// <summary>
        /// Loaded command
        /// </summary>
        public ICommand LoadedCommand
        {
            get { return _loadedCommand ?? (_loadedCommand = new DelegateCommand(Loaded)); }
        }

        private DelegateCommand _refreshCommand;
        /// <summary>
        /// Refresh command
        /// </summary>
        public ICommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new DelegateCommand(Refresh)); }
        }

        private DelegateCommand _resetCommand;
        /// <summary>
        /// Reset command
        /// </summary>
        public ICommand ResetCommand
        {
            get { return _resetCommand ?? (_resetCommand = new DelegateCommand(Reset)); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Counter List
        /// </summary>
        public IList<ICounter> CounterList
        {
            get
            {
                // A new sorted list is built on every read, so changes to the returned list do not
                // reach _counterList; it is null until Loaded runs.
                return _counterList?.OrderBy(i => i.Units).ToList();
            }
        }

        /// <summary>
        /// Selected Counter
        /// </summary>
        public ICounter SelectedCounter
        {
            get { return _selectedCounter; }
            set
            {
                _selectedCounter = value;
                NotifyPropertyChanged("", "SelectedCounter");
            }
        }
        #endregion

        #region Command functions

        private void CurrentCellChanged()
        {
            // Both fields are created lazily by their property getters, so SaveCommand and
            // CancelCommand must have been read, normally by binding, before this runs.
            _saveCommand.RaiseCanExecuteChanged();
            _cancelCommand.RaiseCanExecuteChanged();
        }

        private void ClearUpdates()
        {
            _countersForUpdate.Clear();
            CurrentCellChanged();
        }

        private void Save()
        {
            // With nothing queued the adapter is not called.
            if (_countersForUpdate.Any())
            {
                _parameterManagerAdapter.SetCounters(_countersForUpdate.ToArray());
                ClearUpdates();
            }
        }

        private void Cancel()
        {
            foreach (var counter in _countersForUpdate)
            {
                // Enum.Parse throws if the counter's Name is not a CounterIDs member name; CanSave
                // uses the same lookup key.
                CounterIDs id = (CounterIDs)Enum.Parse(typeof(CounterIDs), counter.Name);
                ICounter cnt = _parameterManagerAdapter.GetCounter(id);

                if (cnt != null)
                {
                    // The reloaded counter takes the old one's position so the list order is kept;
                    // if the queued counter is not found in _counterList nothing is swapped.
                    int i = _counterList.IndexOf(counter);
                    if (i != -1)
                    {
                        _counterList.RemoveAt(i);
                        _counterList.Insert(i, cnt);
                    }
                }
            }

            // The queue is cleared even for counters the adapter did not return.
            ClearUpdates();
            
            // Force a Refresh as the Index will reset position
            NotifyPropertyChanged( "CounterList", "Cancel");
        }

        /// <summary>
        /// Besides answering can-execute, this records edits. A selected counter whose fields
        /// differ from GetCounter's result is queued once. The result is true while anything is
        /// queued, even if the selected counter itself is unchanged.
        /// </summary>
        private bool CanSave(object o)
        {
            if (_selectedCounter != null)
            {
                CounterIDs id = (CounterIDs) Enum.Parse(typeof (CounterIDs), _selectedCounter.Name);

                ICounter cntr = _parameterManagerAdapter.GetCounter(id);

                if (CounterChanged(cntr,_selectedCounter))
                {
                    // If the same instance is already queued it is removed first and then
                    // re-appended, keeping one entry per instance.
                    ICounter cnt = _countersForUpdate.FirstOrDefault(i => i.Name == _selectedCounter.Name);
                    if (cnt != null)
                    {
                        _countersForUpdate.Remove(_selectedCounter);
                    }
                    _countersForUpdate.Add(_selectedCounter);
                }
            }

            return _countersForUpdate.Any();
        }

        private bool CounterChanged(ICounter first, ICounter second)
        {
            // Shared fields are compared first; with null-conditional access, a null on one side
            // and a non-null value on the other counts as a change.
            if (first?.Description != second?.Description ||
                first?.WizardName != second?.WizardName ||
                first?.AccessRights != second?.AccessRights ||
                first?.Category != second?.Category ||
                first?.SubCategory != second?.SubCategory ||
                first?.DoCopy != second?.DoCopy ||
                first?.Threshold != second?.Threshold)
            {
                return true;
            }

            // Type-specific values are compared only for the first counter's value type; when
            // first is null the switch falls to default and only the shared fields decide. Two
            // Float counters equal except Value 1.5 against 2.0 return true in the Float case.
            switch (first?.ValueType)
            {
                case ValueType.Boolean:
                    IBooleanCounter bfirst = (first as IBooleanCounter);
                    // If second does not implement the same interface the cast gives null, so any
                    // non-null value on first reports a change.
                    IBooleanCounter bsecond = (second as IBooleanCounter);

                    return bfirst?.DefaultValue != bsecond?.DefaultValue || bfirst?.Value != bsecond?.Value;
                case ValueType.Float:
                    IFloatCounter ffirst = (first as IFloatCounter);
                    IFloatCounter fsecond = (second as IFloatCounter);

                    return ffirst?.DefaultValue != fsecond?.DefaultValue ||
                           ffirst?.Value != fsecond?.Value ||
                           ffirst?.MinValue != fsecond?.MinValue ||
                           ffirst?.MaxValue != fsecond?.MaxValue;
                case ValueType.Integer:
                    IIntegerCounter ifirst = (first as IIntegerCounter);
                    IIntegerCounter isecond = (second as IIntegerCounter);

                    return ifirst?.DefaultValue != isecond?.DefaultValue ||
                           ifirst?.Value != isecond?.Value ||
                           ifirst?.MinValue != isecond?.MinValue ||
                           ifirst?.MaxValue != isecond?.MaxValue;
                case ValueType.String:
                    IStringCounter sfirst = (first as IStringCounter);
                    IStringCounter ssecond = (second as IStringCounter);

                    return sfirst?.DefaultValue != ssecond?.DefaultValue ||
                           sfirst?.Value != ssecond?.Value;
                default:
                    // Counters of any other value type differ only through the shared fields
                    // above.
                    return false;

            }
        }


        private void Loaded()
        {
            // Replaces the whole list with what the adapter returns.
            _counterList = _parameterManagerAdapter.GetCounters();
            NotifyPropertyChanged("CounterList", "Loaded");
        }

        private void Refresh()
        {
            Loaded();
        }

        private void Reset()
        {
            List<ICounter> resetCounterList = new List<ICounter>();

            // Without a selection nothing is reset; otherwise only the selected counter is sent,
            // as a one-element array.
            if (_selectedCounter == null) return; 
                resetCounterList.Add(_selectedCounter);

            _parameterManagerAdapter.ResetCounterClearAlert(resetCounterList.ToArray());
            // Reloads so the view shows values after the reset.
            Loaded();
        }

        #endregion
    }
}
