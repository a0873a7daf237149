/*
 * Edits an EnableHeater primitive: which heater it targets, whether that heater is switched on,
 * and whether all other heaters are disabled. The constructor loads these values from the passed
 * configuration or from the factory's EnableHeater configuration. CreateConfiguration writes them
 * into a new configuration held in Configuration, HasChanges compares against it, and Cancel
 * restores from it through the setters. AllHeaters lists the Heaters values for a selector.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class EnableHeaterViewModel : PrimitiveViewModel, IEnableHeater
    {
        public EnableHeaterViewModel(CancellationTokenSource tokenSource, 
                                     IOperationConfigurationFactory operationConfigurationFactory,
                                     IOperationConfiguration opConfiguration = null,
                                     IDragCanvas dragCanvas = null) 
            : base(OperationPrimitive.EnableHeater, 
                   tokenSource, 
                   operationConfigurationFactory,
                   opConfiguration,
                   dragCanvas)
        {
            var config = opConfiguration == null 
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.EnableHeater) as IEnableHeaterConfiguration
                : opConfiguration as IEnableHeaterConfiguration;

            // If the configuration is missing or of another type, the settings keep their
            // defaults: default(Heaters), and false for both flags.
            if (config == null) return;

            HeaterId = config.HeaterId;
            IsEnabled = config.IsEnabled;
            DisableAllOtherHeaters = config.DisableAllOtherHeaters;
        }

        /// <summary>
        /// Because the property is expression-bodied, EnumHelper.GetEnumBinding runs on every read,
        /// and no list is cached.
        /// </summary>
        public IEnumerable<ValueDescription> AllHeaters => EnumHelper.GetEnumBinding<Heaters>();

        [DisplayName("Heater Id")]
        public Heaters HeaterId
        {
            get => _heaterId;
            set
            {
                if (_heaterId == value) return;
                _heaterId = value;
                NotifyPropertyChanged("", nameof(HeaterId));
            }
        }

        [DisplayName("Is Enabled (on/off)")]
        public bool IsEnabled
        {
            get => _isEnabled;
            set 
            {
                if (_isEnabled == value) return;
                _isEnabled = value;
                NotifyPropertyChanged("", nameof(IsEnabled));
            }
        }

        [DisplayName("Disable all other heaters")]
        public bool DisableAllOtherHeaters
        {
            get => _disableAllOtherHeaters;
            set
            {
                if (_disableAllOtherHeaters == value) return;
                _disableAllOtherHeaters = value;
                NotifyPropertyChanged("", nameof(DisableAllOtherHeaters));
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Passes the current fields together with the alias and the ids. The returned
            // configuration replaces Configuration, which HasChanges and Cancel then use as their
            // baseline.
            Configuration = OperationConfigurationFactory.CreateEnableHeaterConfiguration(Alias, id, nextId, _heaterId, _isEnabled, _disableAllOtherHeaters);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // A null config makes _heaterId != config?.HeaterId true, because an enum is
                // compared with null, so the || chain ends before config.IsEnabled is read.
                // Example: a stored IsEnabled of true that the user toggles off yields true at the
                // second comparison.
                var config = Configuration as IEnableHeaterConfiguration;

                return base.HasChanges
                       || _heaterId != config?.HeaterId
                       || _isEnabled != config.IsEnabled
                       || _disableAllOtherHeaters != config.DisableAllOtherHeaters;
            }
        }

        public override void Cancel()
        {
            // Returns early when nothing differs, so the base revert and the setters run only
            // after an edit.
            if (!HasChanges) return;

            base.Cancel();
            
            if (Configuration is IEnableHeaterConfiguration config)
            {
                HeaterId = config?.HeaterId ?? default(Heaters);
                IsEnabled = config?.IsEnabled ?? default(bool);
                DisableAllOtherHeaters = config?.DisableAllOtherHeaters ?? default(bool);
            }
        }

        #region Fields

        private Heaters _heaterId;
        private bool _isEnabled;
        private bool _disableAllOtherHeaters;

        #endregion
    }
}
