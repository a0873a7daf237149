/*
 * Edits the block status step, which has a Timeout and one of three modes: Empty, Full or
 * ReadLastStatus. The mode is stored once and shown as three bool properties that behave like a
 * radio group, plus the BlockStatusMode property. The constructor loads mode and timeout from the
 * passed configuration or from the factory's configuration for this primitive, with a 60-second
 * timeout when neither matches. HasChanges compares mode and timeout with Configuration, Cancel
 * restores both from it, and CreateConfiguration builds a new configuration from the current
 * values and makes it the baseline.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class BlockStatusViewModel : PrimitiveViewModel, IBlockStatus
    {
        /// <summary>
        /// This is the one backing value behind Empty, Full, ReadLastStatus and BlockStatusMode.
        /// Each bool reads true only while this field holds the mode it names.
        /// </summary>
        private BlockStatusMode _selectedBlockStatusMode;

        public BlockStatusViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null,
            IDragCanvas dragCanvas = null
            ) :
            base(OperationPrimitive.BlockStatus,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            var configuration = (opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.BlockStatus) as IBlockStatusConfiguration
                : opConfiguration as IBlockStatusConfiguration);
            // This timeout is kept when neither configuration source is a block status
            // configuration.
            Timeout = System.TimeSpan.FromSeconds(60);
            if (configuration != null)
            {
                Timeout = configuration.Timeout;
                BlockStatusMode = configuration.BlockStatusMode;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateBlockStatusConfiguration(Alias, id, nextId,
                BlockStatusMode, Timeout);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IBlockStatusConfiguration;
                var changedState = false;
                if (configuration != null)
                {
                    changedState = (_selectedBlockStatusMode != configuration.BlockStatusMode);
                }

                // When there is no matching Configuration this returns true, so a step without
                // stored settings counts as modified. The mode check only applies when a
                // configuration exists.
                return base.HasChanges
                       || (configuration == null || (Timeout != configuration.Timeout))
                       || changedState;
            }
        }

        public override void Cancel()
        {
            // When nothing differs, Cancel returns early and base.Cancel is not called either.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as IBlockStatusConfiguration;
                if (configuration != null)
                {
                    Timeout = configuration.Timeout;
                    // The field is written directly rather than through BlockStatusMode, so
                    // NotifyModeChanged refreshes the three bool bindings.
                    _selectedBlockStatusMode = configuration.BlockStatusMode;
                    NotifyModeChanged();
                }
            }
        }

        public bool Empty
        {
            get { return (_selectedBlockStatusMode == BlockStatusMode.Empty); }
            // The incoming value is ignored, so any write, even false, selects Empty. MustGetData
            // is cleared on each mode selection.
            set
            {
                _selectedBlockStatusMode = BlockStatusMode.Empty;
                MustGetData = false;
                NotifyModeChanged();
            }
        }

        public bool Full
        {
            get { return (_selectedBlockStatusMode == BlockStatusMode.Full); }
            // As with Empty, any write selects Full and clears MustGetData.
            set
            {
                _selectedBlockStatusMode = BlockStatusMode.Full;
                MustGetData = false;
                NotifyModeChanged();
            }
        }

        public bool ReadLastStatus
        {
            get { return (_selectedBlockStatusMode == BlockStatusMode.ReadLastStatus); }
            // As with Empty, any write selects ReadLastStatus and clears MustGetData.
            set
            {
                _selectedBlockStatusMode = BlockStatusMode.ReadLastStatus;
                MustGetData = false;
                NotifyModeChanged();
            }
        }

        /// <summary>
        /// All three names are raised together because choosing one mode also changes what the
        /// other two bools return.
        /// </summary>
        private void NotifyModeChanged()
        {
            NotifyPropertyChanged("Empty", "NotifyModeChanged");
            NotifyPropertyChanged("Full", "NotifyModeChanged");
            NotifyPropertyChanged("ReadLastStatus", "NotifyModeChanged");
        }

        public BlockStatusMode BlockStatusMode
        {
            get { return _selectedBlockStatusMode; }
            set
            {
                _selectedBlockStatusMode = value;
                NotifyPropertyChanged(BlockStatusMode.ToString());
            }
        }

        [DisplayName("Timeout")]
        public System.TimeSpan Timeout { get; set; }
    }
}
