/*
 * Edits an EnableStop primitive: a stage of type EnableStopStageId and a timeout. The constructor
 * loads both from the passed configuration or the factory's, and hands no drag canvas to the base.
 * EnableStopStage and the two toggle properties all write _selectedEnableStopStage, and
 * NotifyStageChanged refreshes both toggles whichever one changed. CreateConfiguration builds a
 * new configuration from the timeout and the stage, and HasChanges and Cancel work against it.
 */
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;
using System.ComponentModel;
using System.Threading;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class EnableStopViewModel : PrimitiveViewModel, IEnableStop
    {
        public EnableStopViewModel(CancellationTokenSource tokenSource, 
                                   IOperationConfigurationFactory operationConfigurationFactory,
                                   IOperationConfiguration opConfiguration = null) 
            : base(OperationPrimitive.EnableStop, 
                   tokenSource, 
                   operationConfigurationFactory,
                   opConfiguration,
                   null)
        {
            // The stage and the timeout are loaded from the configuration.
            var config = opConfiguration == null 
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.EnableStop) as IEnableStopConfiguration
                : opConfiguration as IEnableStopConfiguration;

            // When no EnableStop configuration is found, the stage stays at the enum's default
            // value and the timeout at TimeSpan.Zero.
            if (config == null) return;

            EnableStopStage = config.EnableStopStage;
            Timeout = config.Timeout;
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                _timeout = value;
                NotifyPropertyChanged("", nameof(Timeout));
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The result replaces Configuration, so HasChanges and Cancel compare against the
            // stage just saved.
            Configuration = OperationConfigurationFactory.CreateEnableStopConfiguration(Alias, id, nextId, Timeout, _selectedEnableStopStage);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // Stays false when Configuration is not an EnableStop configuration, which leaves
                // the result to the base check. Otherwise it is true only if the selected stage
                // differs from the stored one.
                var stageChanged = false;
                if (Configuration is IEnableStopConfiguration config)
                {
                    stageChanged = _selectedEnableStopStage != config.EnableStopStage;
                }

                return base.HasChanges || stageChanged;
            }
        }

        public override void Cancel()
        {
            if (!HasChanges) return;

            base.Cancel();

            // Restores the stored stage through its setter, which also refreshes both toggle
            // properties.
            if (Configuration is IEnableStopConfiguration config)
            {
                EnableStopStage = config.EnableStopStage;
            }
        }

        [DisplayName("Enable Stop")]
        public EnableStopStageId EnableStopStage
        {
            get => _selectedEnableStopStage;
            set
            {
                _selectedEnableStopStage = value;
                // Like the Timeout setter, this one notifies even when the value is the same.
                NotifyPropertyChanged("", nameof(EnableStopStage));
                NotifyStageChanged();
            }
        }

        /// <summary>
        /// True when the selected stage is Disable. Writing to it selects Disable, sets MustGetData
        /// to false and then refreshes the toggles.
        /// </summary>
        public bool SetDisableStop
        {
            get => _selectedEnableStopStage == EnableStopStageId.Disable;
            set
            {
                _selectedEnableStopStage = EnableStopStageId.Disable;
                MustGetData = false;
                NotifyStageChanged();
            }
        }

        public bool SetEnableStop
        {
            get => _selectedEnableStopStage == EnableStopStageId.Enable; 
            set
            {
                _selectedEnableStopStage = EnableStopStageId.Enable;
                MustGetData = false;
                NotifyStageChanged();
            }
        }

        private void NotifyStageChanged()
        {
            // Raises notifications for both toggles, so selecting one stage also updates the value
            // shown for the other toggle.
            NotifyPropertyChanged(nameof(SetEnableStop), nameof(NotifyStageChanged));
            NotifyPropertyChanged(nameof(SetDisableStop), nameof(NotifyStageChanged));
        }

        #region Fields

        private TimeSpan _timeout;
        private EnableStopStageId _selectedEnableStopStage;
        #endregion
    }
}
