/*
 * Edits the CheckMissingNozzles primitive: which of its two stages runs, and a timeout. The
 * selected stage lives in one field, _selectedStage, which three views share: the
 * CheckMissingNozzlesStage property and the two radio-style flags MissingNozzlesId and
 * MissingNozzlesAndMismatchMaterialsId. The constructor copies the stage from the given
 * configuration, or from the factory's configuration for this primitive when none is given.
 * CreateConfiguration passes Timeout and the selected stage to the factory and stores the result
 * in Configuration. HasChanges compares the stage against that object and Cancel restores the
 * stage from it.
 */
namespace Cyclone.UserInterface.ViewModels.Primitives
{
    #region using statements

    using Common.Business;
    using Common.Business.Interfaces.Configuration.Operation;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Operations;
    using Common.Business.Operations;
    using Common.DataAccess.Core.ConfigurationCatalogService;
    using Common.DataAccess.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;

    #endregion //using statements

    public class CheckMissingNozzlesViewModel : PrimitiveViewModel, ICheckMissingNozzles
    {
        #region fields

        #endregion //fields

        #region constructors

        public CheckMissingNozzlesViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null)
            : base(
                OperationPrimitive.CheckMissingNozzles,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration)
        {
            // A configuration of another type turns into null, and the stage then stays at its
            // enum default.
            ICheckMissingNozzlesConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CheckMissingNozzles) as ICheckMissingNozzlesConfiguration
                : opConfiguration as ICheckMissingNozzlesConfiguration;

            if (configuration != null)
            {
                CheckMissingNozzlesStage = configuration.CheckMissingNozzlesStage;
            }
        }

        #endregion //constructors

        #region properties

        private TimeSpan _timeout;
        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                _timeout = value;
                NotifyPropertyChanged("", "Timeout");
            }
        }

        #endregion properties

        #region methods

        #region public

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Reads the backing field directly, so this is the same stage that the radio flags
            // report.
            Configuration = OperationConfigurationFactory.CreateCheckMissingNozzlesConfiguration(Alias, id, nextId, this.Timeout, _selectedStage);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                bool result = false;
                ICheckMissingNozzlesConfiguration config = Configuration as ICheckMissingNozzlesConfiguration;
                if (config != null)
                {
                    // Only the stage is compared here; for example, a stored MissingNozzlesId with
                    // the second flag now set gives true.
                    result = _selectedStage != config.CheckMissingNozzlesStage;
                }
                return base.HasChanges
                            || result;
            }
        }


        public override void Cancel()
        {
            // When there are no changes nothing runs; otherwise base state is reset and the stage
            // property is set back from Configuration when it has the expected type.
            if (HasChanges)
            {
                base.Cancel();
                ICheckMissingNozzlesConfiguration config = Configuration as ICheckMissingNozzlesConfiguration;
                if (config != null)
                {
                    CheckMissingNozzlesStage = config.CheckMissingNozzlesStage;
                }
            }
        }

        #endregion //public

        #region properties
        /// <summary>
        /// These two lists are plain auto-properties that raise no change notification when
        /// replaced.
        /// </summary>
        [DisplayName("Missing Nozzles")]
        public IList<IIntegerCoreValue> MissingNozzles { get; set; }

        [DisplayName("Missing Nozzles And Missmatch Materials")]
        public IList<IIntegerCoreValue> MissingNozzlesAndMissmatchMaterials { get; set; }

       
        private CheckMissingNozzlesStage _selectedStage;
        public CheckMissingNozzlesStage CheckMissingNozzlesStage
        {
            get { return _selectedStage; }
            set
            {
                _selectedStage = value;
                // The getter runs after the assignment, so the first argument is the name of the
                // newly set stage.
                NotifyPropertyChanged(CheckMissingNozzlesStage.ToString(), "CheckMissingNozzlesStage");
            } 
        }

        /// <summary>
        /// Radio-button style flag: it reads true when this stage is selected, and assigning true
        /// selects this stage; the false written by an unchecked radio is ignored.
        /// </summary>
        public bool MissingNozzlesId
        {
            get { return _selectedStage == CheckMissingNozzlesStage.MissingNozzlesId; }
            set
            {
                if (!value) return;
                // The field is written directly, bypassing the CheckMissingNozzlesStage setter, so
                // that property's own notification is not raised; NotifyStageChanged refreshes
                // both flags instead.
                _selectedStage = CheckMissingNozzlesStage.MissingNozzlesId;                
                // Every stage pick clears MustGetData, whichever stage is chosen.
                MustGetData = false;
                NotifyStageChanged();
            }
        }

        public bool MissingNozzlesAndMismatchMaterialsId
        {
            get { return _selectedStage == CheckMissingNozzlesStage.MissingNozzlesAndMissmatchMaterialsId; }
            set
            {
                if (!value) return;
                _selectedStage = CheckMissingNozzlesStage.MissingNozzlesAndMissmatchMaterialsId;                
                MustGetData = false;
                NotifyStageChanged();
            }
        }

        /// <summary>
        /// Both flags are announced because selecting one stage turns the other false. Only the two
        /// flag setters call this, so setting CheckMissingNozzlesStage directly does not raise it.
        /// </summary>
        private void NotifyStageChanged()
        {
            NotifyPropertyChanged("MissingNozzlesId", "NotifyStageChanged");
            NotifyPropertyChanged("MissingNozzlesAndMismatchMaterialsId", "NotifyStageChanged");            
        }

        #endregion //properties

        #endregion //methods
    }
}
