/*
 * Backs an editor where parameters loaded from the parameter manager adapter can be edited, saved,
 * rolled back and inspected over time. The view runs LoadedCommand to fill the list, and cell
 * edits fire CurrentCellChangedCommand. That command asks Save and Cancel whether they can run,
 * and that check is what records a changed parameter in the pending-update list. Save hands the
 * pending list to the adapter, and Cancel swaps edited items for fresh copies from the adapter. A
 * separate toggle fetches or hides the stored history of the selected parameter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Dock;
using Jaldetia.Common.Utilities.MVVM;
using Common.DataAccess.Entities;
using System.Linq;
using Common.DataAccess.Interfaces;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// The base constructor receives an identifier, a content key and the title shown for this
    /// tool.
    /// </summary>
    public class ParametersViewModel : ToolViewModelBase, IParametersViewModel
    {
        private readonly IParameterManagerAdapter _parameterManagerAdapter;
        private IList<IParameter> _parameterList;
        private IParameter _selectedParameter;
        
        private DelegateCommand _currentCellChangeCommand;
        private DelegateCommand _saveCommand;
        private DelegateCommand _cancelCommand;
        private DelegateCommand _loadedCommand;
        private DelegateCommand _historyCommand;
        /// <summary>
        /// Holds at most one entry per parameter name, because CanSave replaces any earlier entry
        /// that has the same name.
        /// </summary>
        private readonly IList<IParameter> _parametersForUpdate;
        private bool _showHistory;
        /// <summary>
        /// Each entry pairs a timestamp with the history record it came from; the list is null
        /// whenever no history is shown.
        /// </summary>
        private List<Tuple<DateTime, object>> _historyList;

        public ParametersViewModel()
            : base("ParametersViewModel", "ParametersEditor", "Parameters Editor")
        {
            _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>();
            // Fails at construction time, so no command ever has to test the adapter for null.
            if (_parameterManagerAdapter == null) throw new NullReferenceException("_parameterManagerAdapter");

            _parametersForUpdate = new List<IParameter>();
        }

        public ICommand CurrentCellChangedCommand
        {
            get { return _currentCellChangeCommand ?? (_currentCellChangeCommand = new DelegateCommand(CurrentCellChanged)); }
        }

        public ICommand SaveCommand
        {
            // Save and Cancel share CanSave, so both become enabled once any pending change
            // exists.
            get { return _saveCommand ?? (_saveCommand = new DelegateCommand(Save, CanSave)); }
        }

        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new DelegateCommand(Cancel, CanSave)); }
        }

        public ICommand LoadedCommand
        {
            get { return _loadedCommand ?? (_loadedCommand = new DelegateCommand(Loaded)); }
        }

        public ICommand HistoryCommand
        {
            get { return _historyCommand ?? (_historyCommand = new DelegateCommand(History)); }
        }

        public IList<IParameter> ParameterList
        {
            get
            {
                IList<IParameter> parameterList = _parameterList;
                // Builds a new list sorted by Name on every read, so adding or removing items in
                // the returned list does not change the stored list.
                return parameterList?.OrderBy(i => i.Name).ToList();
            }
        }

        public IParameter SelectedParameter
        {
            get { return _selectedParameter; }
            set
            {
                _selectedParameter = value;
                NotifyPropertyChanged(string.Empty, "SelectedParameter");
                // Clearing here keeps history from one parameter from staying on screen after
                // another is selected.
                ClearHistory();
            }
        }

        public bool HasHistory
        {
            get { return HistoryList != null; }
        }

        public string HistoryLabel
        {
            get { return _showHistory ? "Hide History" : "Show History"; }
            
        }

        public List<Tuple<DateTime, object>> HistoryList
        {
            get { return _historyList; } 
            set
            {
                _historyList = value;
                NotifyPropertyChanged(string.Empty, "HistoryList");
            }
        }

        private void CurrentCellChanged()
        {
            // Uses the fields directly, so SaveCommand and CancelCommand must have been read
            // before any cell change arrives. Raising these events makes the view call CanSave
            // again, and CanSave is where the edited parameter is recorded.
            _saveCommand.RaiseCanExecuteChanged();
            _cancelCommand.RaiseCanExecuteChanged();
        }

        private void ClearUpdates()
        {
            _parametersForUpdate.Clear();
            CurrentCellChanged();
        }

        private void Save()
        {
            if (_parametersForUpdate.Any())
            {
                // The whole pending set goes to the adapter in one call, and the list is cleared
                // only when it held something.
                _parameterManagerAdapter.SetParameters(_parametersForUpdate.ToArray(), true);
                ClearUpdates();
            }
        }

        private void Cancel()
        {
            foreach (IParameter parameter in _parametersForUpdate)
            {
                // Enum.Parse throws unless Name exactly matches a ParameterIDs member.
                ParameterIDs parameterID = (ParameterIDs)Enum.Parse(typeof(ParameterIDs), parameter.Name);
                IParameter originalParameter = _parameterManagerAdapter.GetParameter(parameterID);
                if (originalParameter == null)
                    continue;

                int index = _parameterList.IndexOf(parameter);
                if (index == -1)
                    continue;

                // Replacing by index keeps the list order, so the original copy appears in the
                // same row the edited one had.
                _parameterList.RemoveAt(index);
                _parameterList.Insert(index, originalParameter);
                if (ReferenceEquals(parameter, _selectedParameter))
                    _selectedParameter = originalParameter;
            }
            ClearUpdates();
            NotifyPropertyChanged("ParameterList", "Cancel");
        }

        /// <summary>
        /// Has a side effect: it compares the selected parameter with the adapter's copy and, when
        /// they differ, adds it or replaces the entry with the same name. A parameter edited and
        /// then set back to its original values stays pending, because nothing removes it.
        /// </summary>
        private bool CanSave(object o)
        {
            if (_selectedParameter != null)
            {
                ParameterIDs parameterID = (ParameterIDs)Enum.Parse(typeof(ParameterIDs), _selectedParameter.Name);
                IParameter originalParameter = _parameterManagerAdapter.GetParameter(parameterID);
                if (ParameterChanged(originalParameter, _selectedParameter))
                {
                    IParameter foundParameter = _parametersForUpdate.FirstOrDefault(i => i.Name == _selectedParameter.Name);
                    if (foundParameter != null)
                    {
                        _parametersForUpdate.Remove(foundParameter);
                    }
                    _parametersForUpdate.Add(_selectedParameter);
                }
            }

            return _parametersForUpdate.Any();
        }

        private bool ParameterChanged(IParameter first, IParameter second)
        {
            // Checks the fields all parameter types share before looking at type-specific values.
            if (first?.Description != second?.Description
                || first?.StatusPath != second?.StatusPath
                || first?.AccessRights != second?.AccessRights
                || first?.Category != second?.Category
                || first?.SubCategory != second?.SubCategory
                || first?.DoCopy != second?.DoCopy
                || first?.BackupToHasp != second?.BackupToHasp)
            {
                return true;
            }

            // The case is chosen by the first parameter's type. For example, two Float parameters
            // that differ only in MaxValue, 10 against 20, return true. A type outside these four
            // cases returns false once the shared fields match.
            switch (first?.ValueType)
            {
                case Common.Services.ValueType.Boolean:
                    var firstBool = first as IBooleanParameter;
                    var secondBool = second as IBooleanParameter;
                    return firstBool?.DefaultValue != secondBool?.DefaultValue
                           || firstBool?.Value != secondBool?.Value;
                case Common.Services.ValueType.Float:
                    var firstFloat = first as IFloatParameter;
                    var secondFloat= second as IFloatParameter;
                    return firstFloat?.DefaultValue != secondFloat?.DefaultValue
                           || firstFloat?.Value != secondFloat?.Value
                           || firstFloat?.MinValue != secondFloat?.MinValue
                           || firstFloat?.MaxValue != secondFloat?.MaxValue;
                case Common.Services.ValueType.Integer:
                    var firstInt = first as IIntegerParameter;
                    var secondInt= second as IIntegerParameter;
                    return firstInt?.DefaultValue != secondInt?.DefaultValue
                           || firstInt?.Value != secondInt?.Value
                           || firstInt?.MinValue != secondInt?.MinValue
                           || firstInt?.MaxValue != secondInt?.MaxValue;
                case Common.Services.ValueType.String:
                    var firstStr = first as IStringParameter;
                    var secondStr= second as IStringParameter;
                    return firstStr?.DefaultValue != secondStr?.DefaultValue
                           || firstStr?.Value != secondStr?.Value;

            }

            return false;
        }

        private void Loaded()
        {
            _parameterList = _parameterManagerAdapter.GetParameters();
            NotifyPropertyChanged("ParameterList", "Loaded");
        }

        internal void History()
        {
            // Works as a toggle: it shows history only when a parameter is selected and history is
            // hidden, and otherwise hides it. The label changes to "Hide History" even when the
            // fetch finds no entries.
            if (_selectedParameter != null && !_showHistory )
            {
                GetHistory();
                _showHistory = true;
                NotifyPropertyChanged("HistoryLabel", "History");
            }
            else
            {
                ClearHistory();
            }
            NotifyPropertyChanged("HasHistory", "History");
        }

        private void ClearHistory()
        {
            HistoryList = null;
            _showHistory = false;
            NotifyPropertyChanged("HistoryLabel", "ClearHistory");
            NotifyPropertyChanged("HasHistory", "ClearHistory");
        }

        private void GetHistory()
        {
            if (_selectedParameter == null)
                return;

            List<Tuple<DateTime, object>> parms = new List<Tuple<DateTime, object>>();

            // Sorts by timestamp, so the oldest entry comes first.
            var sortedHistory = _parameterManagerAdapter.GetHistory(_selectedParameter.ParameterIDs).OrderBy(i => i.DateTime).ToList();
            for (int i = 0; i < sortedHistory.Count; i++)
            {
                parms.Add(new Tuple<DateTime, object>(sortedHistory[i].DateTime, sortedHistory[i]));
            }
            // An empty result leaves HistoryList null, so HasHistory stays false.
            if (parms.Count > 0)
                HistoryList = parms.OrderBy(i => i.Item1).ToList();
        }
    }
}
