/*
 * Edits the block flood sensor calibration step, whose one setting is a Timeout. The constructor
 * takes the timeout from the passed configuration, or from the factory's configuration for this
 * primitive when none is passed, and falls back to 60 seconds. HasChanges compares the timeout
 * with the saved Configuration, and Cancel copies it back. CreateConfiguration builds a new
 * configuration from the current timeout and stores it as Configuration, so later HasChanges and
 * Cancel calls compare against what was just built.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class BlockFloodSensorCalibrationViewModel : PrimitiveViewModel, IBlockFloodSensorCalibration, IAsyncPrimitive
    {
        public BlockFloodSensorCalibrationViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null,
            IDragCanvas dragCanvas = null)
            : base(
                Common.Business.Operations.OperationPrimitive.BlockFloodSensorCalibration,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            // A passed configuration is used even when it belongs to another primitive; the cast
            // then gives null and the 60-second default below stays in place.
            var configuration = (opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.BlockFloodSensorCalibration) as IBlockFloodSensorCalibrationConfiguration
                : opConfiguration as IBlockFloodSensorCalibrationConfiguration);
            // The default for a step with no matching stored settings; a matching configuration
            // overwrites it just below.
            Timeout = TimeSpan.FromSeconds(60);
            if (configuration != null)
            {
                Timeout = configuration.Timeout;
            }
        }

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IBlockFloodSensorCalibrationConfiguration;

                // Only the timeout is compared. With no matching Configuration this class adds
                // nothing and base.HasChanges alone decides.
                return base.HasChanges
                       || configuration != null &&
                       (configuration.Timeout != Timeout);
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            // Base state is reset first, then the timeout is read back through the setter, so
            // bound views get a notification for the restored value.
            var configuration = Configuration as IBlockFloodSensorCalibrationConfiguration;
            if (configuration != null)
            {
                Timeout = configuration.Timeout;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Assigning Configuration makes these freshly built settings the new baseline for
            // HasChanges and Cancel.
            Configuration = OperationConfigurationFactory.CreateBlockFloodSensorCalibrationConfiguration(Alias,
                id, nextId, Timeout);
            return Configuration;
        }

        private TimeSpan _timeout;
        [DisplayName("Timeout")]
        public TimeSpan Timeout { get => _timeout; set { _timeout = value; NotifyPropertyChanged(); } }
    }
}
