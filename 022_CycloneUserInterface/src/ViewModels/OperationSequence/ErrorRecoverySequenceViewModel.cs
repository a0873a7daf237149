/*
 * Edits an error-recovery sequence: which error codes trigger it, which application states it
 * applies in, whether it is preemptible, and its error counter. The constructors build one
 * selectable row per distinct ApplicationState, leaving out the sentinel values and Preemptible.
 * They also build one row per distinct nonzero error code from the injected error table, then
 * preselect whatever the stored configuration lists. Preemptible is never a row: it lives in
 * _isPreemptible, is appended to the state list only on save, and is discounted when HasChanges
 * compares against the configuration. UpdateErrorRecoverySequenceUi takes the codes and states
 * claimed by sequences and disables, borders and tooltips rows whose use would overlap another
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Errors;

#nullable enable

namespace Cyclone.UserInterface.ViewModels.OperationSequence
{
    using Common.Business.Interfaces.Configuration.Operation;
    using Interfaces.Factories;
    using Interfaces.Models;
    using Interfaces.Operations;

    internal class ErrorRecoverySequenceViewModel : OperationSequenceViewModel, IErrorRecoverySequenceViewModel
    {
        private readonly IDictionary<uint, Error> _errorTable;
        /// <summary>
        /// Stays null unless the configuration supplies error codes. It is assigned only in the
        /// constructor, so ReadErrorTable and Cancel always reselect the codes given at
        /// construction, and both test for null first.
        /// </summary>
        private readonly IList<uint> _configurationErrorCodes = null!;
        private IList<SelectableErrorViewModel> _errorCodes = null!;
        /// <summary>
        /// Holds one row per selectable application state; Preemptible is kept apart in
        /// _isPreemptible.
        /// </summary>
        private IList<SelectableState> _selectedStates = null!;
        private bool _isPreemptible = false;
        private int _errorCounter;
        
        private Dictionary<uint, string> _reservedErrorCodesDictionary;

        public ErrorRecoverySequenceViewModel(string name,
                                              Guid guid,
                                              IOperationConfigurationFactory operationConfigurationFactory,
                                              IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
                                              IViewModelFactory viewModelFactory,
                                              Interfaces.IDragCanvas dragCanvas,
                                              IDrawingOperatorFactory drawingOperatorFactory,
                                              Interfaces.IUIModelFactory uiModelFactory,
                                              IDictionary<uint, Error> errorTable)
            : base(OperationSequenceType.ErrorRecovery, name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory)
        {
            _errorTable = errorTable;
            // A newly created sequence starts preemptible. The flag is set before
            // InitializeTables, which does not touch it.
            IsPreemptible = true;
            _reservedErrorCodesDictionary = new Dictionary<uint, string>();
            InitializeTables();
        }

        public ErrorRecoverySequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory,
                                              IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
                                              IViewModelFactory viewModelFactory,
                                              Interfaces.IDragCanvas dragCanvas,
                                              IDrawingOperatorFactory drawingOperatorFactory,
                                              Interfaces.IUIModelFactory uiModelFactory,
                                              IDictionary<uint, Error> errorTable,
                                              IErrorRecoverySequenceConfiguration? operationSequenceConfiguration)
            : base(OperationSequenceType.ErrorRecovery, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory, operationSequenceConfiguration)
        {
            _errorTable = errorTable;
            // Defaults to preemptible when there is no configuration or it has no state list.
            IsPreemptible = operationSequenceConfiguration?.States?.Contains(ApplicationState.Preemptible) ?? true;
            _reservedErrorCodesDictionary = new Dictionary<uint, string>();
            // If no configuration is specified the sequence has the default state.
            if (operationSequenceConfiguration != null)
            {
                ErrorCounter = operationSequenceConfiguration.ErrorCounter;
            }
            
            if (operationSequenceConfiguration?.ErrorCodes != null)
            {
                // Copied before InitializeTables runs, because ReadErrorTable reads it to
                // preselect the configured codes.
                _configurationErrorCodes = new List<uint>(operationSequenceConfiguration.ErrorCodes);
            }

            InitializeTables();
            // Must follow InitializeTables, since it marks rows in the freshly built
            // _selectedStates list.
            ConfigureStates();
        }

        private void InitializeTables()
        {
            _errorCodes = new List<SelectableErrorViewModel>();
            SelectedStates = new List<SelectableState>();

            // Enum.GetValues returns an entry for every enum member, so aliased members would
            // repeat a value. Distinct keeps one row per numeric value.
            foreach (var value in Enum.GetValues(typeof(ApplicationState)).Cast<ApplicationState>().Distinct())
            {
                // Sentinel states are not offered. Preemptible is handled as a separate flag
                // rather than as a selectable row.
                if (value == ApplicationState.Invalid
                    || value == ApplicationState.Unknown
                    || value == ApplicationState.NotAvailable
#pragma warning disable 618
                    || value == ApplicationState.Preemptible)
#pragma warning restore 618
                {
                    continue;
                }

                SelectedStates.Add(new SelectableState(value));
            }

            // Runs after both lists are recreated, so the code rows are rebuilt from scratch each
            // time tables are initialised.
            ReadErrorTable();
        }

        public IEnumerable<SelectableErrorViewModel> ErrorCodes     => _errorCodes;
        
        IEnumerable<SelectableState> IErrorRecoverySequenceViewModel.SelectedStates => _selectedStates;
        /// <summary>
        /// Recomputes, for every error-code row, its enabled flag, border and tooltip from what
        /// other sequences claim. It then re-enables all state rows and may disable some again.
        /// updatedErrorCodesDictionary maps a code to the sequence name (ErrorRecoveryState) and
        /// states that use it. duplicatedErrorCodesList maps a code to every such claim when
        /// several exist. Names are compared against this sequence's Name.
        /// </summary>
        public void UpdateErrorRecoverySequenceUi(IDictionary<uint, SelectableErrorsStates> updatedErrorCodesDictionary, IDictionary<uint, List<SelectableErrorsStates>> duplicatedErrorCodesList )
        {
            _reservedErrorCodesDictionary.Clear();
            var isDuplication = false;

            foreach (var errorCode in _errorCodes)
            {
                // First case: a code this sequence already uses and that is still enabled.
                if (errorCode.IsSelected && errorCode.IsEnabled)
                {
                    List<string> stateNames = _selectedStates.Where(j => j.IsSelected).Select(i => i.State.ToString()).ToList();

                    // The code must be a key of updatedErrorCodesDictionary here, otherwise the
                    // indexer throws. States are compared by their string names.
                    var updatedErrorsReferenceStateNames = updatedErrorCodesDictionary[errorCode.Code].applicationStates.ToList().Select(i=>i.ToString()).ToList();

                    var intersection = stateNames.Intersect(updatedErrorsReferenceStateNames).Any();

                    // No overlap with the reference claim: the code is shown enabled with a thick
                    // border. The duplicate claims below may still disable it.
                    if (!intersection)
                    {

                        errorCode.BorderThickness = 2;
                        errorCode.IsEnabled = true;
                        errorCode.ToolTip = string.Empty;

                        if (duplicatedErrorCodesList.ContainsKey(errorCode.Code))
                        {
                            // Counts claims that belong to other sequences and share no state with
                            // this one. A claim by this sequence resets the border and is skipped
                            // without counting. The first overlapping claim disables the row and
                            // stops the loop.
                            var j = 0;
                            foreach (var duplicated in duplicatedErrorCodesList[errorCode.Code])
                            {
                                if (duplicated.ErrorRecoveryState == Name)
                                {
                                    errorCode.BorderThickness = 0;
                                    continue;
                                }

                                updatedErrorsReferenceStateNames = duplicated.applicationStates.Select(i => i.ToString()).ToList();

                                intersection = stateNames.Intersect(updatedErrorsReferenceStateNames).Any();

                                if (intersection)
                                {
                                    errorCode.BorderThickness = 0;
                                    errorCode.IsEnabled = false;
                                    break;
                                }

                                j++;
                            }

                            // Example: three claims, one from this sequence and two others with no
                            // overlapping state, give j = 2 = 3 - 1, so isDuplication becomes true
                            // and states used elsewhere are disabled at the end.
                            if (j == duplicatedErrorCodesList[errorCode.Code].Count - 1) isDuplication = true;
                        }
                    }

                    // Codes claimed by at most one sequence keep the flags set above and get no
                    // tooltip rebuild.
                    if (!duplicatedErrorCodesList.ContainsKey(errorCode.Code)) continue;

                    if (!duplicatedErrorCodesList.ContainsKey(errorCode.Code)) continue;
                    // The tooltip is rebuilt as the names of the other sequences claiming this
                    // code, one per line. For claims by "A" and "B" seen from sequence "A", it
                    // becomes "B\n".
                    errorCode.ToolTip = string.Empty;

                    foreach (var duplicateErrorRecoverySeq in duplicatedErrorCodesList[errorCode.Code])
                    {
                        if (duplicateErrorRecoverySeq.ErrorRecoveryState != Name)
                        {
                            errorCode.ToolTip = errorCode.ToolTip + duplicateErrorRecoverySeq.ErrorRecoveryState + "\n";
                        }
                    }

                }


                else if (!updatedErrorCodesDictionary.Keys.Contains(errorCode.Code))
                {
                    // The code is not claimed by any sequence, so it is freely selectable with no
                    // border or tooltip.
                    errorCode.IsEnabled = true;
                    errorCode.BorderThickness = 0;
                    errorCode.ToolTip = string.Empty;
                }

                else
                {
                    // The code is unselected but claimed elsewhere, so the tooltip first names the
                    // claiming sequence.
                    errorCode.ToolTip = updatedErrorCodesDictionary[errorCode.Code].ErrorRecoveryState;

                    var stateNames = _selectedStates.Where(j => j.IsSelected).Select(i => i.State.ToString())
                                                    .ToList();


                    var updatedErrorsReferenceStateNames = updatedErrorCodesDictionary[errorCode.Code].applicationStates.ToList().Select(i => i.ToString()).ToList();

                    var intersection = stateNames.Intersect(updatedErrorsReferenceStateNames).Any();

                    // If the other sequence's states do not overlap this one's, the code stays
                    // selectable here with a thick border. Otherwise it is disabled.
                    if (!intersection)
                    {
                        errorCode.BorderThickness = 2;
                        errorCode.IsEnabled = true;

                        if (duplicatedErrorCodesList.ContainsKey(errorCode.Code))
                        {
                            var j = 0;
                            foreach (var duplicated in duplicatedErrorCodesList[errorCode.Code])
                            {
                                // Unlike the selected case, a claim by this sequence also disables
                                // the row here.
                                if (duplicated.ErrorRecoveryState == Name)
                                {
                                    errorCode.BorderThickness = 0;
                                    errorCode.IsEnabled = false;
                                    continue;
                                }

                                updatedErrorsReferenceStateNames = duplicated.applicationStates.Select(i => i.ToString()).ToList();
                                intersection = stateNames.Intersect(updatedErrorsReferenceStateNames).Any();

                                if (intersection)
                                {
                                    errorCode.BorderThickness = 0;
                                    errorCode.IsEnabled = false;
                                    break;
                                }

                                j++;
                            }

                            if (j == duplicatedErrorCodesList[errorCode.Code].Count - 1) isDuplication = true;
                        }


                    }
                    else
                    {
                        errorCode.BorderThickness = 0;
                        errorCode.IsEnabled = false;
                    }

                    if (!duplicatedErrorCodesList.ContainsKey(errorCode.Code)) continue;
                    {
                        // For codes with several claims, the single-name tooltip is replaced by
                        // the list of the other claiming sequences.
                        errorCode.ToolTip = string.Empty;

                        foreach (var duplicateErrorRecoverySeq in duplicatedErrorCodesList[errorCode.Code])
                        {
                            if (duplicateErrorRecoverySeq.ErrorRecoveryState != Name)
                            {
                                errorCode.ToolTip = errorCode.ToolTip + duplicateErrorRecoverySeq.ErrorRecoveryState + "\n";
                            }
                        }
                    }
                }
            }

            // All states are re-enabled on every call, so a state disabled earlier becomes
            // selectable again unless the step below disables it anew.
            foreach (var selectedState in _selectedStates)
            {
                selectedState.IsEnabled = true;
            }

            if (!isDuplication) return;
            {
                // The keys act as a set of every state used by another sequence among the
                // duplicated codes; the values are not read.
                Dictionary<ApplicationState, string> appStatesUsedByAnyOtherSequence = new Dictionary<ApplicationState, string>();

                foreach (var duplicatedErrorCodeList in duplicatedErrorCodesList)
                {
                    foreach (var duplicateErrorRecoverySeq in duplicatedErrorCodeList.Value)
                    {
                        if (duplicateErrorRecoverySeq.ErrorRecoveryState == Name) continue;
                        foreach (var appState in duplicateErrorRecoverySeq.applicationStates)
                        {
                            if (!appStatesUsedByAnyOtherSequence.ContainsKey(appState)) appStatesUsedByAnyOtherSequence.Add(appState, string.Empty);
                        }
                    }
                }

                foreach (var selectedState in SelectedStates)
                {
                    // Disables each state row that another sequence already covers for a
                    // duplicated code.
                    if (appStatesUsedByAnyOtherSequence.ContainsKey(selectedState.State)) selectedState.IsEnabled = false;
                }
            }
        }

        public IList<SelectableState> SelectedStates
        {
            get
            {
                return _selectedStates;
            }

            set
            {
                _selectedStates = value;
                NotifyPropertyChanged("", nameof(SelectedStates));
            }
        }

        public int ErrorCounter
        {
            get
            {
                return _errorCounter;
            }

            set
            {
                _errorCounter = value;
                NotifyPropertyChanged("", nameof(ErrorCounter));
            }
        }

        public bool IsPreemptible
        {
            get
            {
                return _isPreemptible;
            }

            set
            {
                _isPreemptible = value;
                NotifyPropertyChanged("", nameof(IsPreemptible));
                // Both names are notified so that bindings to the inverted IsNotPreemptible
                // refresh as well.
                NotifyPropertyChanged(nameof(IsNotPreemptible), nameof(IsPreemptible));
            }
        }
        
        public bool IsNotPreemptible
        {
            get
            {
                return !_isPreemptible;
            }

            set
            {
                // Shares the same backing field inverted, so setting false here makes
                // IsPreemptible true.
                _isPreemptible = !value;
                NotifyPropertyChanged("", nameof(IsNotPreemptible));
                NotifyPropertyChanged(nameof(IsPreemptible), nameof(IsNotPreemptible));
            }
        }

        public override string SaveSequence(string currentSequenceName)
        {
            // Evaluated lazily, so the selection is read when the model enumerates it.
            var codes = _errorCodes.Where(i => i.IsSelected).Select(i => i.Code);
            var states = _selectedStates.Where(i => i.IsSelected).Select(i => i.State).ToList();
            // The states list is a fresh copy, so appending Preemptible does not add a row to
            // _selectedStates.
            SetPreemptible(states);

            if ((Model is IErrorRecoverySequenceModel errorRecoverySequenceModel) == false)
            {
                // Returns null, rather than a message, when the model is not an error-recovery
                // model.
                return null!;
            }
            
            // An empty message means the save succeeded; any other text is returned unchanged to
            // the caller.
            var message = errorRecoverySequenceModel.SaveSequence(Name, Description, InUse, Alert, codes, states, currentSequenceName, ErrorCounter);
            if (message == String.Empty)
            {
                // The stored configuration is replaced before SaveOperations, so HasChanges
                // compares against the saved values afterwards.
                OperationSequenceConfiguration = Model.OperationSequence;
                SaveOperations();
            }
            return message;
        }

        private void SetPreemptible(IList<ApplicationState> states)
        {
            if (_isPreemptible)
            {
#pragma warning disable 618
                states?.Add(ApplicationState.Preemptible);
#pragma warning restore 618
            }
        }

        /// <summary>
        /// Rebuilds the code rows from _errorTable. Each row takes its severity from GetPriority
        /// and its source label from ErrorEvaluator. The codes listed in the configuration are then
        /// marked selected, enabled, borderless and without tooltip.
        /// </summary>
        private void ReadErrorTable()
        {
            try
            {
                _errorCodes.Clear();
                foreach (var error in _errorTable)
                {
                    // Entries whose Code is 0 get no row.
                    if (error.Value.Code == 0)
                    {
                        continue;
                    }

                    // Several table entries can carry the same Code; only the first one seen gets
                    // a row.
                    if (_errorCodes.FirstOrDefault(i => i.Code == error.Value.Code) != null)
                    {
                        continue;
                    }

                    _errorCodes.Add(new SelectableErrorViewModel
                                    {
                                        Code = error.Value.Code,
                                        Priority = GetPriority(error.Value.Code),
                                        Source = ErrorEvaluator.IsCycloneError(error.Value.Code) ? "Cyclone" : "Printer",
                                        Description = error.Value.Description
                                    });
                }

                if (_configurationErrorCodes == null)
                {
                    return;
                }

                foreach (var code in _configurationErrorCodes)
                {
                    var errorCodeViewModel = _errorCodes.FirstOrDefault(i => i.Code == code);
                    if (errorCodeViewModel == null)
                    {
                        // Configured codes that have no row in the table are ignored.
                        continue;
                    }

                    errorCodeViewModel.IsSelected = true;
                    errorCodeViewModel.IsEnabled = true;
                    errorCodeViewModel.ToolTip = string.Empty;
                    errorCodeViewModel.BorderThickness = 0;
                }
            }
            catch (Exception ex)
            {
                // An exception ends the rebuild wherever it happened. A message box appears only
                // if the exception has an inner exception; otherwise the failure passes silently.
                if (ex.InnerException != null)
                {
                    MessageBox.Show(ex.InnerException.ToString());
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override bool HasChanges
        {
            get
            {
                // The configuration may be null for a sequence that has never been saved.
                var operationSequenceConfiguration = (IErrorRecoverySequenceConfiguration?)OperationSequenceConfiguration;
                var errorCodes = _errorCodes.Where(i => i.IsSelected).ToList();
                var sequenceStates = _selectedStates.Where(i => i.IsSelected).ToList();

                if (operationSequenceConfiguration != null)
                {
                    // Preemptible is stored in the configuration's state list but never appears as
                    // a row, so it is not counted. Example: a configuration with two states plus
                    // Preemptible gives numStates 2, matching two selected rows.
                    var numStates = operationSequenceConfiguration.States.Contains(ApplicationState.Preemptible)
                                    ? operationSequenceConfiguration.States.Count - 1
                                    : operationSequenceConfiguration.States.Count;

                    if (sequenceStates.Count != numStates || errorCodes.Count != operationSequenceConfiguration.ErrorCodes.Count)
                    {
                        return true;
                    }

                    // Any mismatch between the stored Preemptible entry and the current flag
                    // counts as a change.
                    if ((operationSequenceConfiguration.States.Contains(ApplicationState.Preemptible) && !_isPreemptible) ||
                        (!operationSequenceConfiguration.States.Contains(ApplicationState.Preemptible) && _isPreemptible))
                    {
                        return true;
                    }

                    if (!(ErrorCounter== operationSequenceConfiguration.ErrorCounter)) // Error counter update 
                    {
                        return true;
                    }
                    
                    // With equal counts, every selected code and state must also appear in the
                    // configuration for the selections to count as unchanged.
                    foreach (var error in errorCodes)
                    {
                        if (!operationSequenceConfiguration.ErrorCodes.Contains(error.Code))
                        { 
                            return true;
                        }
                    }

                    foreach (var state in sequenceStates)
                    {
                        if (!operationSequenceConfiguration.States.Contains(state.State))
                        {
                            return true;
                        }
                    }
                }
                else if (errorCodes.Any() || sequenceStates.Count != _selectedStates.Count)
                {
                    // assume no changes if the sequence only has the default state.
                    return true;
                }
                // Operation-level changes are checked by the base class when none of the checks
                // above found one.
                return base.HasChanges;
            }
        }

        public override void Cancel()
        {
            // The base state is restored first, then the preemptible flag, state rows and code
            // rows are restored from the configuration.
            base.Cancel();

            var operationSequenceConfiguration = (IErrorRecoverySequenceConfiguration?)OperationSequenceConfiguration;
            if (operationSequenceConfiguration != null)
            {
                // restore from configuration
                IsPreemptible = operationSequenceConfiguration.States.Contains(ApplicationState.Preemptible);
                ConfigureStates();
            }

            if (_configurationErrorCodes != null)
            {
                // This reselects the codes captured at construction, and resets all other rows to
                // their defaults.
                ReadErrorTable();
            }
        }

        private void ConfigureStates()
        {
            var operationSequenceConfiguration = (IErrorRecoverySequenceConfiguration?)OperationSequenceConfiguration;
            if (operationSequenceConfiguration?.States != null)
            {
                foreach (var item in _selectedStates)
                {
                    var state = operationSequenceConfiguration.States.FirstOrDefault(i => i == item.State);
                    // Each row ends up selected exactly when the configuration contains its state.
                    item.IsSelected = state == item.State;
                }

                if (operationSequenceConfiguration.States.Contains(ApplicationState.Preemptible))
                {
                    IsPreemptible = true;
                }
            }
        }

        /// <summary>
        /// Severity tests run from most to least severe and the first match wins. A code that
        /// matches none of them is Undefined.
        /// </summary>
        private ErrorSeverity GetPriority(uint code)
        {
            if (ErrorEvaluator.IsFatal(code))
                return ErrorSeverity.Fatal;
            if (ErrorEvaluator.IsNotRestartableHigh(code))
                return ErrorSeverity.NotRestartableHigh;
            if (ErrorEvaluator.IsNotRestartableMedium(code))
                return ErrorSeverity.NotRestartableMedium;
            if (ErrorEvaluator.IsNotRestartableLow(code))
                return ErrorSeverity.NotRestartableLow;
            if (ErrorEvaluator.IsRestartableHigh(code))
                return ErrorSeverity.RestartableHigh;
            if (ErrorEvaluator.IsRestartableMedium(code))
                return ErrorSeverity.RestartableMedium;
            if (ErrorEvaluator.IsRestartableLow(code))
                return ErrorSeverity.RestartableLow;
            if (ErrorEvaluator.IsWarning(code))
                return ErrorSeverity.Warning;

            return ErrorSeverity.Undefined;
        }
    }
}
