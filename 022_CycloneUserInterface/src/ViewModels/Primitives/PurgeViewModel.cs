/*
 * Edits a Purge primitive: a timeout, build and dwell durations, and a purge sequence choice. The
 * choice is exposed both as the enum PurgeSeqConfiguration and as its name string
 * SelectedConfiguration for a selection list. The constructor loads these values from the passed
 * or factory configuration and fills the list of selectable names. HasChanges compares each value
 * with Configuration, and Cancel reloads them from the configuration that the base cancel
 * restores. CreateConfiguration builds a new configuration from the fields and stores it as the
 * new baseline.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using Cyclone.UserInterface.Interfaces;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class PurgeViewModel : PrimitiveViewModel, IBuildDwell, IAsyncPrimitive
    {
        #region fields
        private TimeSpan _timeout;
        private TimeSpan _buildDuration;
        private TimeSpan _dwellDuration;
        private PurgeSequenceConfiguration _purgeSeqConfiguration;
        /// <summary>
        /// Filled only when a Purge configuration is found, so it stays null otherwise.
        /// </summary>
        private ObservableCollection<string> _configurationsToSelect;
        /// <summary>
        /// Name text behind SelectedConfiguration, kept next to the enum field so that HasChanges
        /// can compare both.
        /// </summary>
        private string _purgeSeqConfigurationStr;

        #endregion fields

        #region Constructors

        public PurgeViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null) : base(OperationPrimitive.Purge, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A configuration of another type casts to null, and all values keep their defaults.
            var tmpOpConfiguration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.Purge) as IPurgeConfiguration : opConfiguration as IPurgeConfiguration;
            if (tmpOpConfiguration != null)
            {
                Timeout = tmpOpConfiguration.Timeout;
                BuildDuration = tmpOpConfiguration.BuildDuration;
                DwellDuration = tmpOpConfiguration.DwellDuration;
                PurgeSeqConfiguration = tmpOpConfiguration.PurgeSeqConfiguration;
                // The enum is set first; SelectedConfiguration then parses the name and sets it
                // again, which leaves the enum and its name in step.
                SelectedConfiguration = Enum.GetName(typeof(PurgeSequenceConfiguration),tmpOpConfiguration.PurgeSeqConfiguration);
                // Offers exactly the Purge and CoatFlush names.
                ConfigurationsToSelect = new ObservableCollection<string>(GetNames());
            }
        }
        #endregion Constructors

        #region Properties

        public ObservableCollection<string> ConfigurationsToSelect
        {
            get => _configurationsToSelect;
            set
            {
                _configurationsToSelect = value;
                NotifyPropertyChanged(string.Empty, nameof(ConfigurationsToSelect));
            }
        }

        public string SelectedConfiguration
        {
            get => _purgeSeqConfigurationStr;
            set
            {
                _purgeSeqConfigurationStr = value;
                // Setting the name also sets the enum. Enum.Parse is case-sensitive here and
                // throws for an unknown name or for null, which is mapped to an empty string. For
                // example, "CoatFlush" sets PurgeSeqConfiguration to CoatFlush.
                PurgeSeqConfiguration = (PurgeSequenceConfiguration)Enum.Parse(typeof(PurgeSequenceConfiguration), _purgeSeqConfigurationStr ?? string.Empty);
                NotifyPropertyChanged(string.Empty, nameof(SelectedConfiguration));
            }
        }

        public PurgeSequenceConfiguration PurgeSeqConfiguration
        {
            get => _purgeSeqConfiguration;
            set
            {
                _purgeSeqConfiguration = value;
                // The first notification argument is the new value's name, whereas the other
                // setters pass an empty string.
                NotifyPropertyChanged(PurgeSeqConfiguration.ToString(), nameof(PurgeSeqConfiguration));
            }
        }

        private string[] GetNames()
        {
            // ToString on these defined enum values gives their declared names, the same text
            // Enum.GetName produces in the constructor and in Cancel.
            return new string[]{ PurgeSequenceConfiguration.Purge.ToString(), PurgeSequenceConfiguration.CoatFlush.ToString()};
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                // Notifies only on an actual change; BuildDuration and DwellDuration follow the
                // same rule.
                if (value == _timeout) return;
                _timeout = value;
                NotifyPropertyChanged(string.Empty, nameof(Timeout));
            }
        }

        [DisplayName("Build Duration")]
        public TimeSpan BuildDuration
        {
            get => _buildDuration;
            set
            {
                if (value == _buildDuration) return;
                _buildDuration = value;
                NotifyPropertyChanged(string.Empty, nameof(BuildDuration));
            }
        }

        [DisplayName("Dwell Duration")]
        public TimeSpan DwellDuration
        {
            get => _dwellDuration;
            set
            {
                if (value == _dwellDuration) return;
                _dwellDuration = value;
                NotifyPropertyChanged(string.Empty, nameof(DwellDuration));
            }
        }

        #endregion Properties

        #region Public Methods

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Reads the backing fields directly; they hold the values the setters last stored.
            Configuration = OperationConfigurationFactory.CreatePurgeConfiguration(Alias, id, nextId, _timeout, _buildDuration, _dwellDuration, _purgeSeqConfiguration);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IPurgeConfiguration;
                // True when the base reports a change or any value differs from Configuration,
                // including the name string; for example, changing the build duration from 5 s to
                // 8 s makes it true.
                return base.HasChanges || _timeout != configuration?.Timeout || _buildDuration != configuration?.BuildDuration || _dwellDuration != configuration?.DwellDuration || _purgeSeqConfiguration != configuration?.PurgeSeqConfiguration || _purgeSeqConfigurationStr != Enum.GetName(typeof(PurgeSequenceConfiguration), configuration.PurgeSeqConfiguration);
            }
        }

        public override void Cancel()
        {
            // No restore is attempted when nothing differs.
            if (HasChanges)
            {
                base.Cancel();  //The base cancel set Configuration to the original value, so now we need to set all the line below

                var cancelOpConfig = Configuration as IPurgeConfiguration;

                if (cancelOpConfig != null)
                {
                    // The durations are written through the properties, so change notification
                    // is raised for them and the view shows the restored values.
                    Timeout = cancelOpConfig.Timeout;
                    BuildDuration = cancelOpConfig.BuildDuration;
                    DwellDuration = cancelOpConfig.DwellDuration;
                    // Setting the enum and then its name keeps both in step, as in the
                    // constructor.
                    PurgeSeqConfiguration = cancelOpConfig.PurgeSeqConfiguration;
                    SelectedConfiguration = Enum.GetName(typeof(PurgeSequenceConfiguration), cancelOpConfig.PurgeSeqConfiguration);
                    // The list is rebuilt, so bound selectors receive a new collection instance.
                    ConfigurationsToSelect = new ObservableCollection<string>(GetNames());
                }
            }
        }

        #endregion Public Methods
    }

}
