/*
 * Holds an editable prevent-resume flag for one PreventResume primitive and compares it with the
 * primitive's stored configuration. The constructor seeds the flag from the passed configuration
 * or, when none is passed, from the factory's PreventResume configuration. HasChanges and Cancel
 * compare against and restore from the base Configuration. CreateConfiguration builds a new
 * configuration from the current flag and stores it back as Configuration, so later change checks
 * compare against what was last built.
 */
using System.ComponentModel;
using System.Threading;
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Utilities;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class PreventResumeViewModel : PrimitiveViewModel , IPreventResume
    {
        private bool _preventResume;

        #region Constructors
        public PreventResumeViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas? dragCanvas = null) : base(OperationPrimitive.PreventResume, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // Uses the passed configuration when there is one, else the factory's; a configuration
            // of another type casts to null and leaves the flag false.
            var tmpOpConfiguration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.PreventResume) as IPreventResumeConfiguration : opConfiguration as IPreventResumeConfiguration;
            if (tmpOpConfiguration != null)
            {
                _preventResume = tmpOpConfiguration.PreventResume;
            }
        }

        #endregion Constructors

        #region Properties

        [DisplayName("Prevent Resume")]
        public bool PreventResume
        {
            get { return _preventResume; }
            set
            {
                _preventResume = value;
                // Change notification is raised on every write, even when the value is the same.
                NotifyPropertyChanged(string.Empty, nameof(PreventResume));
            }
        }
        #endregion Properties

        #region Public Methods

        public override bool HasChanges 
        {
            get
            {
                var cfg = Configuration as IPreventResumeConfiguration;

                var changes = false;
                if (cfg != null)
                {
                    // A missing or differently typed configuration adds no change here, so only
                    // the base result counts.
                    if (_preventResume != cfg.PreventResume) changes = true;
                }

                return base.HasChanges || changes;
            }
        }

        public override void Cancel()
        {
            // Unlike the other primitives, the base cancel runs even when nothing has changed.
            base.Cancel();  //The base cancel set Configuration to the original value, so now we need to set all the line below

            var cancelOpConfig = Configuration as IPreventResumeConfiguration;

            if (cancelOpConfig != null)
            {
                // Written through the property so the view is notified of the restored flag.
                PreventResume = cancelOpConfig.PreventResume;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Replacing Configuration makes the new configuration the baseline for later
            // HasChanges and Cancel calls.
            Configuration = OperationConfigurationFactory.CreatePreventResumeConfiguration(Alias, id, nextId, _preventResume);
            return Configuration;
        }
        #endregion Public Methods
    }
}
