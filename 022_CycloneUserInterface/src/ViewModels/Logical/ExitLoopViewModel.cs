/*
 * Edits an exit-loop operation that ends a loop on one of three conditions: an iteration count, a
 * timeout, or a waste pump timeout. It also holds the error code to raise and a bypass-fatal-error
 * flag. Turning on one mode clears the other two flags, and resets the unused values to the marker
 * values -1 iterations and a zero timeout. Reset reads the mode back from those values in the
 * saved configuration. The error choices come from the error table, filtered and sorted on each
 * read. HasChanges compares each saved field, and CreateConfiguration passes the raw fields to the
 * factory.
 */
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using System;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Logical;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Common.Services.Errors;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class ExitLoopViewModel : LogicalViewModel, IExitLoopViewModel
    {
        private TimeSpan _timeout;
        private int _iterations;
        private bool _isIterations;
        private bool _isTimeout;
        private bool _isMaxWastePumpTimeout;
        private bool _bypassFatalError;
        /// <summary>
        /// Error code mapped to error; the only source of the Errors list.
        /// </summary>
        private readonly IDictionary<uint, Error> _errorTable;
        private uint _selectedCode;

        public ExitLoopViewModel(IOperationConfigurationFactory operationConfigurationFactory, IDictionary<uint, Error> errorTable, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.ExitLoop, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            if (errorTable == null) throw new ArgumentNullException("errorTable");
            _errorTable = errorTable;

            _isIterations = false;
            _isTimeout = false;

            // -1 iterations and a zero timeout mean the mode is unused; Reset derives the mode
            // flags from these values.
            _iterations = -1;
            _timeout = TimeSpan.Zero;

            // These defaults apply when no exit-loop configuration is present; otherwise Reset
            // overwrites them.
            BypassFatalError = true;
            var loopControlError = Errors.FirstOrDefault(i => i.Code == CycloneErrorsAlerts.SequenceLoopExitError.Code);
            if (loopControlError != null) SelectedCode = loopControlError.Code;

            Reset();
        }

        public string Prompt
        {
            get
            {
                // Iterations wins over timeout, and the waste pump text also shows when no flag is
                // set. Example: a 90 second timeout with only _isTimeout set shows "Exit After 90
                // sec".
                if (_isIterations)
                {
                    return $"Exit After {_iterations} Iterations";
                }
                else if (_isTimeout)
                {
                    return $"Exit After {_timeout.TotalSeconds} sec";
                }

                return "Exit After Waste Pump Timeout";
            }
            set { }
        }

        public TimeSpan Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
                NotifyPropertyChanged("", "Timeout");
                // Prompt is notified as well because its text includes this value.
                NotifyPropertyChanged("Prompt", "Timeout");
            }
        }

        public int Iterations
        {
            get
            {
                return _iterations;
            }
            set
            {
                _iterations = value;
                NotifyPropertyChanged("", "Iterations");
                NotifyPropertyChanged("Prompt", "Iterations");
            }
        }

        public bool IsIterations
        {
            get
            {
                return _isIterations;
            }
            set
            {
                // Turning the mode on clears the other flags and resets the timeout; turning it
                // off clears only this flag and can leave no mode selected.
                if (value)
                {
                    _isTimeout = false;
                    _isMaxWastePumpTimeout = false;
                    // The other flags are written straight to their fields, so NotifyTypeChanged
                    // raises their notifications afterwards.
                    Timeout = TimeSpan.Zero;
                }
                _isIterations = value;
                NotifyTypeChanged();
            }
        }

        public bool IsTimeout
        {
            get
            {
                return _isTimeout;
            }
            set
            {
                if (value)
                {
                    _isIterations = false;
                    _isMaxWastePumpTimeout = false;
                    Iterations = -1;
                }
                _isTimeout = value;
                NotifyTypeChanged();
            }
        }

        public bool IsMaxWastePumpTimeout
        {
            get
            {
                return _isMaxWastePumpTimeout;
            }
            set
            {
                if (value)
                {
                    _isIterations = false;
                    _isTimeout = false;
                    Iterations = -1;
                    Timeout = TimeSpan.Zero;
                }
                _isMaxWastePumpTimeout = value;
                NotifyTypeChanged();
            }
        }

        private void NotifyTypeChanged()
        {
            // One setter can change all three flags and the Prompt text, so all four are announced
            // together.
            NotifyPropertyChanged("Prompt", "NotifyTypeChanged");
            NotifyPropertyChanged("IsIterations", "NotifyTypeChanged");
            NotifyPropertyChanged("IsTimeout", "NotifyTypeChanged");
            NotifyPropertyChanged("IsMaxWastePumpTimeout", "NotifyTypeChanged");
        }

        public bool BypassFatalError
        {
            get { return _bypassFatalError; }
            set
            {
                _bypassFatalError = value;
                NotifyPropertyChanged("", "BypassFatalError");
            }
        }

        public IOrderedEnumerable<Error> Errors
        {
            get
            {
                // A new collection is built on every read, so each lookup by code enumerates and
                // sorts the table again.
                var errors = new ObservableCollection<Error>();
                if (_errorTable != null)
                {
                     
                    foreach (var error in _errorTable)
                    {
                        // Only codes accepted by ErrorEvaluator.IsCycloneError are offered, copied
                        // as new Error objects with a null third argument.
                        if (ErrorEvaluator.IsCycloneError(error.Value.Code)) errors.Add(new Error(error.Value.Code, error.Value.Description, null));
                    }
                }

                return errors.OrderBy(i => i.Description);
            }
        }

        public uint SelectedCode
        {
            get
            {
                return _selectedCode;
            }
            set
            {
                _selectedCode = value;
                NotifyPropertyChanged("", "SelectedCode");
            }
        }

        public override bool HasChanges
        {
            get
            {
                var hasChangedEl = false;
                var el = Configuration as IExitLoopConfiguration;
                if (el != null)
                {
                    // Zero means no error code: with a saved 0, any non-zero selection is a
                    // change. Example: a saved 0 with a selected 0 is not a change.
                    var hasErrorCodeChanged = el.ErrorCode != 0 ? el.ErrorCode != _selectedCode : _selectedCode != 0;
                    // The iteration and timeout flags are not compared directly, because they
                    // follow from the iteration and timeout values.
                    if (el.Timeout != _timeout || el.Iterations != _iterations || el.IsWastePumpTimeoutPressed != _isMaxWastePumpTimeout || el.BypassFatalError != _bypassFatalError || hasErrorCodeChanged)
                    {
                        hasChangedEl = true;
                    }
                }

                return base.HasChanges || hasChangedEl;
            }
        }

        public override void Cancel()
        {
            // The base state is cancelled before the fields are reloaded from the configuration.
            base.Cancel();
            Reset();
        }

        private void Reset()
        {
            var configuration = Configuration as IExitLoopConfiguration;
            if (configuration != null)
            {
                Timeout = configuration.Timeout;
                Iterations = configuration.Iterations;
                BypassFatalError = configuration.BypassFatalError;
                // Example: saved iterations 5 and a zero timeout give iteration mode. A
                // configuration that has both values set sets both flags, and Prompt then shows
                // the iterations.
                _isIterations = Iterations > -1;
                _isTimeout = Timeout != TimeSpan.Zero;
                _isMaxWastePumpTimeout = configuration.IsWastePumpTimeoutPressed;
                NotifyTypeChanged();

                // A non-zero code that is not in Errors leaves SelectedCode as it was.
                if (configuration.ErrorCode == 0)
                {
                    SelectedCode = 0;
                }
                else
                {
                    var pairs = Errors.FirstOrDefault(i => i.Code == configuration.ErrorCode);
                    if (pairs != null)
                    {
                        SelectedCode = pairs.Code;
                    }
                }
            }
        }

        public IOperationConfiguration CreateConfiguration(int id, int yesOperationId, int noOperationId)
        {
            // Only the waste pump flag is passed; the iteration and timeout modes travel as their
            // values, -1 and zero when unused.
            Configuration = OperationConfigurationFactory.CreateExitLoopConfiguration(Alias, id, yesOperationId, noOperationId, _timeout, _iterations, _isMaxWastePumpTimeout, _selectedCode, _bypassFatalError);
            return Configuration;
        }
    }
}
