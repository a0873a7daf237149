/*
 * Backs the editor for a raise-error operation, holding the chosen error code in _selectedCode and
 * how the error is raised in _raiseErrorType. The constructor defaults the code to the None error,
 * then Reset copies both values from Configuration when it is a raise-error configuration. The two
 * bool properties show _raiseErrorType as a radio pair. CreateConfiguration writes both fields
 * into a new configuration through the factory, and HasChanges compares them against Configuration
 * so Cancel can restore them through Reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Errors;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class RaiseErrorOperationViewModel : PrimitiveViewModel, IRaiseErrorOperation
    {
        #region fields

        /// <summary>
        /// Source table of all known errors; Errors filters and sorts it each time it is read.
        /// </summary>
        private readonly IDictionary<uint, Error> _errorTable;
        private uint _selectedCode;
        private RaiseErrorType _raiseErrorType;

        #endregion

        #region constructor

        public RaiseErrorOperationViewModel(CancellationTokenSource tokenSource,
                                            IOperationConfigurationFactory operationConfigurationFactory,
                                            IDictionary<uint, Error> errorTable,
                                            IOperationConfiguration opConfiguration = null,
                                            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.RaiseErrorOperation, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // Errors tolerates a null table, but the constructor refuses one up front.
            if (errorTable == null) throw new ArgumentNullException(nameof(errorTable));
            _errorTable = errorTable;

            // The None error is selected first, so a configuration with an unknown code leaves that
            // selection in place.
            var current = Errors.FirstOrDefault(i => i.Code == CycloneErrorsAlerts.None.Code);
            if (current != null) SelectedCode = current.Code;
            // Reset reads Configuration, so it only has an effect if a raise-error configuration
            // is in place when the constructor runs.
            Reset();
        }

        /// <summary>
        /// Restores the selection and raise type from the current configuration. When ErrorCode is
        /// 0, the selection returns to 0.
        /// </summary>
        private void Reset()
        {
            var configuration = Configuration as IRaiseErrorOperationConfiguration;
            if (configuration != null)
            {
                if (configuration.ErrorCode != 0)
                {
                    // A non-zero code missing from the filtered list leaves the current selection,
                    // so an unknown stored code keeps whatever was selected before.
                    var selectedError = Errors.FirstOrDefault(i => i.Code == configuration.ErrorCode);
                    if (selectedError != null)
                    {
                        SelectedCode = selectedError.Code;
                    }
                }
                else
                {
                    SelectedCode = 0;
                }

                // The field is written directly because the radio setters only act on true.
                // NotifyTypeChanged then refreshes both bound properties.
                _raiseErrorType = configuration.RaiseErrorType;
                NotifyTypeChanged();
            }
        }

        #endregion
        #region properties

        public IOrderedEnumerable<Error> Errors
        {
            get
            {
                // A fresh collection is built on every read, copying only code and description, so
                // each caller gets a new ordered sequence.
                var collection = new ObservableCollection<Error>();
                if (_errorTable != null)
                {
                    foreach (var pair in _errorTable)
                    {
                        if (ErrorEvaluator.IsCycloneError(pair.Value.Code))
                            collection.Add(new Error(pair.Value.Code, pair.Value.Description, null));
                    }
                }
                // Ordering is by description, not code, whatever order the table enumerates in.
                return collection.OrderBy(i => i.Description);
            }
        }

        public uint SelectedCode
        {
            get => _selectedCode;
            set
            {
                // Notifies even when the value is unchanged.
                _selectedCode = value;
                NotifyPropertyChanged();
            }
        }

        public bool RaiseErrorAfterUserCancel
        {
            // Reads false whenever _raiseErrorType holds any value other than the one this
            // property stands for, so both radios can read false at once.
            get => _raiseErrorType == RaiseErrorType.HaltExecutionAndCancelPrinting;
            // Both radio setters act only on true; the false written by an unchecked radio is
            // ignored, so only setting true through the other property clears it.
            set
            {
                if (!value) return;
                _raiseErrorType = RaiseErrorType.HaltExecutionAndCancelPrinting;
                NotifyTypeChanged();
            }
        }

        public bool RaiseErrorImmediately
        {
            get => _raiseErrorType == RaiseErrorType.HaltExecutionOnly;
            set
            {
                if (!value) return;
                _raiseErrorType = RaiseErrorType.HaltExecutionOnly;
                NotifyTypeChanged();
            }
        }

        private void NotifyTypeChanged()
        {
            // Both names are raised because any type change turns one radio on and the other off.
            NotifyPropertyChanged(nameof(RaiseErrorAfterUserCancel));
            NotifyPropertyChanged(nameof(RaiseErrorImmediately));
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Replacing Configuration here means later HasChanges calls compare against the values
            // just saved.
            Configuration = OperationConfigurationFactory.CreateRaiseErrorOperationConfiguration(Alias, id, nextId,
                _selectedCode, _raiseErrorType);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var changed = false;
                var configuration = Configuration as IRaiseErrorOperationConfiguration;
                if (configuration != null)
                {
                    // Both branches amount to comparing the stored and selected codes: stored 0
                    // with selection 7 counts as a change, and stored 7 with selection 7 does not.
                    var changedRaiseError = configuration.ErrorCode != 0 ? configuration.ErrorCode != _selectedCode : _selectedCode != 0;
                    if (!changedRaiseError)
                    {
                        // The raise type is checked only when the codes match. A difference in
                        // either sets changed, while a missing raise-error configuration leaves
                        // only the base result.
                        var changedType = _raiseErrorType != configuration?.RaiseErrorType;
                        if (changedType)
                        {
                            changed = true;
                        }
                    }
                    else
                    {
                        changed = true;
                    }
                }
                return base.HasChanges || changed;
            }
        }

        public override void Cancel()
        {
            // Nothing is reverted when there are no changes. Otherwise the base restores its state
            // first and Reset reloads the code and type from Configuration.
            if (HasChanges)
            {
                base.Cancel();
                Reset();
            }
        }

        #endregion
    }
}
