/*
 * Edits the settings of an EmptyHead primitive: a timeout, purge cycles, build and dwell
 * durations, and a delay. The constructor seeds these from the given configuration or, when none
 * is passed, from the factory's EmptyHead configuration. Each setter ignores an unchanged value
 * and otherwise raises a notification. CreateConfiguration packs the fields into a new
 * configuration that becomes Configuration. HasChanges compares the fields with that
 * configuration, and Cancel writes its values back through the setters.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class EmptyHeadViewModel : PrimitiveViewModel, IBuildDwell, IAsyncPrimitive, IDelay
    {
        public EmptyHeadViewModel(CancellationTokenSource tokenSource, 
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null, 
            IDragCanvas dragCanvas = null) : base(OperationPrimitive.EmptyHead, 
                                                  tokenSource, 
                                                  operationConfigurationFactory, 
                                                  opConfiguration,
                                                  dragCanvas)
        {
            // A configuration of another type casts to null here, and the early return then leaves
            // every setting at zero: TimeSpan.Zero for the durations and 0 for the cycle count.
            var config = opConfiguration == null 
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.EmptyHead) as IEmptyHeadConfiguration 
                : opConfiguration as IEmptyHeadConfiguration;

            if (config == null) return;

            // The values go through the setters, so notifications fire during construction for
            // each value that differs from its field default.
            Timeout = config.Timeout;
            PurgeCycles = config.PurgeCycles;
            BuildDuration = config.BuildDuration;
            DwellDuration = config.DwellDuration;
            Delay = config.Delay;
        }
        
        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                // An equal value returns early, so when Cancel restores a value that was never
                // edited, no notification is raised.
                if (value == _timeout) return;
                _timeout = value;
                NotifyPropertyChanged("", nameof(Timeout));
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
                NotifyPropertyChanged("", nameof(BuildDuration));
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
                NotifyPropertyChanged("", nameof(DwellDuration));
            }
        }

        [DisplayName("Delay")]
        public TimeSpan Delay
        {
            get => _delay;
            set
            {
                if (value == _delay) return;
                _delay = value;
                NotifyPropertyChanged("", nameof(Delay));
            }
        }

        [DisplayName("Purge Cycles")]
        public int PurgeCycles
        {
            get => _purgeCycles;
            set
            {
                if (value == _purgeCycles) return;
                _purgeCycles = value;
                NotifyPropertyChanged("", nameof(PurgeCycles));
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The fields are passed rather than the properties, and the result replaces
            // Configuration. A later HasChanges therefore measures edits against this new
            // configuration.
            Configuration = OperationConfigurationFactory.CreateEmptyHeadConfiguration(Alias, id, nextId, _timeout, _purgeCycles, _buildDuration,
                                                                                       _dwellDuration, _delay);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // When Configuration is not an empty-head configuration, config is null, and
                // _timeout != config?.Timeout compares a TimeSpan with null, which is true. The ||
                // chain stops there, so config.PurgeCycles is never read on null. Example: a
                // stored Timeout of 00:00:30 edited to 00:00:45 gives true at the first
                // comparison.
                var config = Configuration as IEmptyHeadConfiguration;

                return base.HasChanges
                       || _timeout != config?.Timeout
                       || _purgeCycles != config.PurgeCycles
                       || _buildDuration != config.BuildDuration
                       || _dwellDuration != config.DwellDuration
                       || _delay != config.Delay;
            }
        }

        /// <summary>
        /// Reverts edits to the stored configuration. Values are restored through the properties,
        /// so bindings receive change notifications for the reverted values.
        /// </summary>
        public override void Cancel()
        {
            // When nothing has changed, the method returns before the base revert and before any
            // setter runs.
            if (!HasChanges) return;

            base.Cancel();
            
            if (Configuration is IEmptyHeadConfiguration config)
            {
                Timeout = config.Timeout;
                PurgeCycles = config.PurgeCycles;
                BuildDuration = config.BuildDuration;
                DwellDuration = config.DwellDuration;
                Delay = config.Delay;
            }
        }

        #region Fields

        /// <summary>
        /// Backing fields. The durations start at TimeSpan.Zero and the count at 0 until the
        /// constructor or a setter assigns them.
        /// </summary>
        private TimeSpan _timeout;
        private TimeSpan _buildDuration;
        private TimeSpan _dwellDuration;
        private TimeSpan _delay;
        private int _purgeCycles;
        #endregion
    }
}
