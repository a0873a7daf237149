/*
 * Edits a retract-material operation with an integer channel and step count. Values load from the
 * supplied configuration or the factory default, and CreateConfiguration stores them back.
 * HasChanges and Cancel compare against and restore from Configuration.
 */
using System.ComponentModel;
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
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class RetractMaterialViewModel : PrimitiveViewModel, IRetractMaterial
    {
        private int _channel;
        private int _numSteps;

        #region constructor

        public RetractMaterialViewModel(CancellationTokenSource tokenSource,
                                        IOperationConfigurationFactory operationConfigurationFactory,
                                        IOperationConfiguration opConfiguration = null,
                                        IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.RetractMaterial, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // If neither source is a retract-material configuration, both values stay 0.
            var configuration = (opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.RetractMaterial) : opConfiguration) as IRetractMaterialConfiguration;
            if (configuration != null)
            {
                NumSteps = configuration.NumSteps;
                Channel = configuration.Channel;
            }
        }

        #endregion
        #region properties
        [DisplayName("Channel")]
        public int Channel
        {
            get => _channel;
            set
            {
                // Assigning the current value returns early, so no change notification is raised
                // for it.
                if (value == _channel) return;
                _channel = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Number of Steps")]
        public int NumSteps
        {
            get => _numSteps;
            set
            {
                // Same early return as Channel. There is no range check, so zero or negative
                // counts are kept.
                if (value == _numSteps) return;
                _numSteps = value;
                NotifyPropertyChanged();
            }
        }

        #endregion

        #region Overrides of PrimitiveViewModel

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Argument order is channel, then steps.
            Configuration = OperationConfigurationFactory.CreateRetractMaterialConfiguration( Alias, id, nextId, Channel, NumSteps);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IRetractMaterialConfiguration;
                // With no retract-material configuration, configuration?.Channel is null and an
                // int never equals null, so HasChanges reports true.
                return base.HasChanges || ( _channel != configuration?.Channel || _numSteps != configuration?.NumSteps);
            }
        }

        public override void Cancel()
        {
            // Reverts only when something differs, restoring base state before the two values.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as IRetractMaterialConfiguration;
                if (configuration != null)
                {
                    // The values are restored through the properties, so change notifications fire and
                    // bound controls show the restored values.
                    Channel = configuration.Channel;
                    NumSteps = configuration.NumSteps;
                }
            }
        }
        #endregion
    }
}
