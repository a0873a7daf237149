/*
 * Edits the timeout and speed of the MovePlatterAxisInTrayHeightAdjustment primitive, loading them
 * from a configuration in the constructor and writing them back through CreateConfiguration.
 * HasChanges compares the two fields with the stored Configuration, and Cancel copies them back
 * from it through the property setters. The setters drop equal values, so notifications fire only
 * for values that actually change.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;

using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.ViewModels.Navigation;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class MovePlatterAxisInTrayHeightAdjustmentViewModel : PrimitiveViewModel, IMovePlatterAxisInTrayHeightAdjustment, Common.Business.Interfaces.Operations.IAsyncPrimitive
    {
        private TimeSpan _timeout;
        private int _speed;
        public MovePlatterAxisInTrayHeightAdjustmentViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // The source is the factory's stored configuration when opConfiguration is null, and
            // opConfiguration itself otherwise; if the result is not an
            // IMovePlatterAxisInTrayHeightAdjustmentConfiguration, the constructor returns early
            // and Timeout stays TimeSpan.Zero and Speed stays 0.
            if (!((opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment) as Common.Business.Interfaces.Configuration.Primitives.IMovePlatterAxisInTrayHeightAdjustmentConfiguration : opConfiguration as Common.Business.Interfaces.Configuration.Primitives.IMovePlatterAxisInTrayHeightAdjustmentConfiguration) is Common.Business.Interfaces.Configuration.Primitives.IMovePlatterAxisInTrayHeightAdjustmentConfiguration configuration))
                return;
            // Setting through the properties raises a notification for each loaded value that
            // differs from its default.
            Timeout = configuration.Timeout;
            Speed = configuration.Speed;
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                if (value == _timeout) return;
                _timeout = value; NotifyPropertyChanged("", "Timeout");
            }
        }

        [DisplayName("Speed")]
        public int Speed
        {
            get { return _speed; }
            set
            {
                if (value == _speed) return;
                _speed = value; NotifyPropertyChanged("", "Speed");
            }
        }
        public override bool HasChanges
        {
            get
            {
                var changes = false;
                // When Configuration is null or of another type, only the base result decides the
                // answer.
                if (Configuration is IMovePlatterAxisInTrayHeightAdjustmentConfiguration config)
                {
                    if (_timeout != config.Timeout ||
                        _speed != config.Speed) changes = true;
                }
                return base.HasChanges || changes;
            }
        }
        /// <summary>
        /// Unlike the other panels, this one always reverts, even with no pending changes, and
        /// sets Timeout and Speed through their properties, so change notifications are raised.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();

            // Only values that differ from the stored ones raise notifications, because both
            // setters return early on equal values.
            if (Configuration is IMovePlatterAxisInTrayHeightAdjustmentConfiguration config)
            {
                Timeout = config.Timeout;
                Speed = config.Speed;
            }
        }
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Builds a new configuration from the current fields and makes it the stored one, so
            // later HasChanges calls compare against these values. The id defaults to 1 and nextId
            // to -1.
            Configuration = OperationConfigurationFactory.CreateMovePlatterAxisInTrayHeightAdjustmentConfiguration(Alias, id, nextId, _timeout, _speed);
            return Configuration;
        }
    }
}
