/*
 * An editor for a workflow step holds a Vpp flag and a timeout, each seeded from the supplied
 * configuration or the factory default. Both setters ignore writes of the current value, so a
 * notification is raised only on a real change. HasChanges compares both values with
 * Configuration, Cancel writes the stored values back through the setters, and CreateConfiguration
 * passes both to the factory and makes the result the new Configuration.
 */
using System;
using System.ComponentModel;
using System.Threading;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class SelectiveSetHeadboardVppViewModel : PrimitiveViewModel, ISelectiveSetHeadboardVpp, IAsyncPrimitive
    {
        private bool _selectiveSetVpp;
        /// <summary>
        /// TimeSpan compares by ticks, so a timeout counts as changed only when its exact duration
        /// differs.
        /// </summary>
        private TimeSpan _timeout;

        public SelectiveSetHeadboardVppViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null) :
            base(OperationPrimitive.SelectiveSetHeadboardVpp, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var config =
                opConfiguration == null
                    ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SelectiveSetHeadboardVpp) as ISelectiveSetHeadboardVppConfiguration
                    : opConfiguration as ISelectiveSetHeadboardVppConfiguration;
            if (config != null)
            {
                // These assignments go through the setters. At construction the fields hold false
                // and TimeSpan.Zero, so a stored value equal to either of those raises no
                // notification.
                SelectiveSetVpp = config.SelectiveSetVpp;
                Timeout = config.Timeout;
            }
        }


        [DisplayName("Selective Set Headboard Vpp")]
        public bool SelectiveSetVpp
        {
            get => _selectiveSetVpp;
            set
            {
                // Returning early on an equal value keeps Cancel, and any repeated binding write,
                // from firing PropertyChanged without a change.
                if (value == _selectiveSetVpp)
                    return;
                _selectiveSetVpp = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                if (value == _timeout)
                    return;
                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        public override bool HasChanges
        {
            get
            {
                // When Configuration is missing or of another type, config is null. A bool
                // compared with a null bool? is unequal, so the expression is true before
                // config.Timeout is ever reached.
                var config = Configuration as ISelectiveSetHeadboardVppConfiguration;
                return
                    base.HasChanges ||
                    _selectiveSetVpp != config?.SelectiveSetVpp ||
                    _timeout != config.Timeout;
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            // Values are written through the properties, so bound controls are notified of the
            // reverted values.
            if (Configuration is ISelectiveSetHeadboardVppConfiguration selectiveSetHeadboardVpp)
            {
                SelectiveSetVpp = selectiveSetHeadboardVpp.SelectiveSetVpp;
                Timeout = selectiveSetHeadboardVpp.Timeout;
            }
        }

        public override Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The new configuration replaces Configuration and becomes the baseline for HasChanges
            // and Cancel.
            Configuration = OperationConfigurationFactory.CreateSelectiveSetHeadboardVppConfiguration(Alias, id, nextId, this._selectiveSetVpp, _timeout);
            return Configuration;
        }
    }
}
