using System.Collections.Generic;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.Services.Errors;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// Provides a view model repressenting an error to be simulated during the procedure.
    /// </summary>
    public class ErrorSimulatorViewModel : PrimitiveViewModel
    {
        /// <summary> Backing field for SelectedError. </summary>
        private Error _selectedError;

        /// <summary> Backing field for Repeats. </summary>
        private int _repeats;

        /// <summary> A dictionary containing all possible errorss that may be simulated. </summary>
        private readonly IDictionary<uint, Error> _errorTable;

        /// <summary>
        /// Initializes a new instance of <see cref="ErrorSimulatorViewModel"/>.
        /// </summary>
        /// <param name="tokenSource">A <see cref="CancellationTokenSource"/> to pass on.</param>
        /// <param name="operationConfigurationFactory">An <see cref="IOperationConfigurationFactory"/> to be used to create, modify and save <see cref="IOperationConfiguration"/>s</param>
        /// <param name="errorTable">A dicitionary containing all possible simulateable errors.</param>
        /// <param name="opConfiguration">A base <see cref="IOperationConfiguration"/></param>
        /// <param name="dragCanvas">An <see cref="IDragCanvas"/> to be used for drag and drop</param>
        public ErrorSimulatorViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IDictionary<uint, Error> errorTable,
            IOperationConfiguration? opConfiguration = null,
            IDragCanvas? dragCanvas = null)
            : base(OperationPrimitive.ErrorSimulator,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            // _errorTable may be null. The lookup below guards against that, but Errors does not.
            _errorTable = errorTable;
            if ((opConfiguration ??
                operationConfigurationFactory.GetConfiguration(OperationPrimitive.ErrorSimulator)) is
                IErrorSimulatorConfiguration configuration)
            {
                // Repeats is restored only when the saved configuration names an error. With no
                // error, Repeats keeps its default of 0.
                if (configuration.Error != null)
                {
                    // The selected error is taken from the table rather than the configuration, so
                    // it matches the same instance that is listed in Errors. If the code is not in
                    // the table, SelectedError stays null.
                    if (_errorTable != null && _errorTable.ContainsKey(configuration.Error.Code))
                    {
                        SelectedError = _errorTable[configuration.Error.Code];
                    }

                    Repeats = configuration.Repeats;
                }
            }
        }

        /// <summary>
        /// A read-only enumeration defining all possible machine errors that may be simulated.
        /// </summary>
        public IEnumerable<Error> Errors
        {
            get
            {
                // A new list is built on every read, so callers cannot change the table through
                // it. The order follows the dictionary's enumeration order.
                var errors = new List<Error>();
                foreach (KeyValuePair<uint, Error> entry in _errorTable)
                {
                    errors.Add(entry.Value); 
                }

                return errors;
            }
        }

        /// <summary> Gets or sets the selected error. </summary>
        public Error SelectedError
        {
            get { return _selectedError; }
            set
            { 
                _selectedError = value; 
                NotifyPropertyChanged("", "SelectedError");
            }
        }

        /// <summary>
        /// Gets or sets the number of times the error should be simulated. 0 indices a single occurrence.
        /// </summary>
        public int Repeats
        {
            get { return _repeats; }
            set
            { 
                _repeats = value;
                NotifyPropertyChanged("", "Repeats"); 
            }
        }

        /// <summary>
        /// Creates a new <see cref="IErrorSimulatorConfiguration"/>.
        /// </summary>
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateErrorSimulatorConfiguration(id,
                nextId,
                _selectedError,
                _repeats);
            return Configuration;
        }

        /// <summary>
        /// A value indicating if any changes have been made.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IErrorSimulatorConfiguration;
                // The error is compared by reference. An error taken from the table and a
                // separately loaded error with the same code can therefore count as a change. If
                // Configuration is null, the null-propagating comparisons return true.
                return base.HasChanges ||
                       _selectedError != configuration?.Error ||
                       _repeats != configuration?.Repeats;
            }
        }

        /// <summary>
        /// Restore all values to those of the current <see cref="IErrorSimulatorConfiguration"/>.
        /// </summary>
        public override void Cancel()
        {
            // Nothing is reverted when there are no changes, so base.Cancel is also skipped in
            // that case.
            if (HasChanges)
            {
                base.Cancel();

                if (Configuration is IErrorSimulatorConfiguration configuration)
                {
                    // The values are restored through the properties, so bound views are notified.
                    SelectedError = configuration.Error;
                    Repeats = configuration.Repeats;
                }
            }
        }
    }
}
