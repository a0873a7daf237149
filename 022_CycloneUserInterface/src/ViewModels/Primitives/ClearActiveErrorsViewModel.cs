/*
 * Edits the timeout of the ClearActiveErrors primitive and tracks it against a stored
 * configuration; the class is exposed through IAsyncPrimitive. The constructor copies Timeout from
 * the configuration passed in, or from the factory's configuration for this primitive when none is
 * passed. CreateConfiguration sends the timeout to the factory and stores the result in
 * Configuration. HasChanges compares against that object and Cancel restores from it.
 */
namespace Cyclone.UserInterface.ViewModels.Primitives
{
    #region using statements

    using Common.Business;
    using Common.Business.Interfaces.Configuration.Operation;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Operations;
    using Common.Business.Operations;
    using System;
    using System.ComponentModel;
    using System.Threading;

    #endregion //using statements

    public class ClearActiveErrorsViewModel : PrimitiveViewModel, IAsyncPrimitive
    {
        #region fields

        #endregion //fields

        #region constructors

        public ClearActiveErrorsViewModel(
          CancellationTokenSource tokenSource,
          IOperationConfigurationFactory operationConfigurationFactory,
          IOperationConfiguration opConfiguration = null, 
          Interfaces.IDragCanvas dragCanvas = null)
            : base(
                OperationPrimitive.ClearActiveErrors,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            IClearActiveErrorsConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.ClearActiveErrors) as IClearActiveErrorsConfiguration
                : opConfiguration as IClearActiveErrorsConfiguration;

            // Without a matching configuration, the timeout stays at TimeSpan.Zero, the struct's
            // default.
            if (configuration != null)
            {
                Timeout = configuration.Timeout;
            }
        }

        #endregion //constructors

        #region properties
        private TimeSpan _timeout;
       

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                // Setting the same value again returns early, so no notification is raised.
                if (value == _timeout)
                {
                    return;
                }
                _timeout = value;
                NotifyPropertyChanged("", "Timeout");
            }
        }
        #endregion properties

        #region methods

        #region public
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Uses the backing field, which holds the same value that Timeout returns.
            Configuration = this.OperationConfigurationFactory.CreateClearActiveErrorsConfiguration(this.Alias, id, nextId, this._timeout);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                IClearActiveErrorsConfiguration config = Configuration as IClearActiveErrorsConfiguration;
                // config?.Timeout is a nullable TimeSpan, so with no matching Configuration the
                // comparison is unequal and counts as a change; with 30 seconds on both sides,
                // this term is false.
                return base.HasChanges
                          || this._timeout != config?.Timeout;
            }
        }

        public override void Cancel()
        {
            // When nothing has changed, the method does nothing, including base.Cancel.
            if (HasChanges)
            {
                base.Cancel();
                IClearActiveErrorsConfiguration config = Configuration as IClearActiveErrorsConfiguration;
                if (config != null)
                {
                    // Assigns through the property, so bound views are notified of the change.
                    Timeout = config.Timeout;
                }
            }
        }
        #endregion //public

        #endregion //methods
    }
}
