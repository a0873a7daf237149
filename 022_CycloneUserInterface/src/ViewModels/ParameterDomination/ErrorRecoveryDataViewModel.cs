/*
 * Edits how one error-in-state recovery entity maps each machine state to a recovery sequence
 * name, keeping the edited values apart from the entity until Save. The constructor builds the
 * list of choosable names from the given configurations plus a trailing "Not Relevant" entry. It
 * then calls Cancel to copy the entity's current values into the editable properties. Each
 * per-state property holds a string selection and notifies only when its value really changes.
 * HasChanges compares those selections with the entity, Save writes them back into the same entity
 * instance, and Cancel discards them by copying the entity's values again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Business.Interfaces.Configuration.Operation;
using Common.DataAccess.Entities;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    /// <summary>
    /// Serves as one row of the error recovery table; ErrorRecoveryTableViewModel reaches it
    /// through IErrorRecoveryDataViewModel and calls HasChanges, Save and Cancel on every row it
    /// holds.
    /// </summary>
    public class ErrorRecoveryDataViewModel : ModelBase, IErrorRecoveryDataViewModel
    {
        #region Fields

        /// <summary>
        /// The entity being edited, which the constructor does not check for null. When it is null,
        /// Cancel copies nothing, so the selections stay empty strings, and HasChanges always
        /// reports true.
        /// </summary>
        private readonly ErrorInStateRecovery _errorRecovery;

        /// <summary>
        /// Editable selections, one per machine state. They start as empty strings rather than
        /// null, and Cancel overwrites them when an entity is given; Save and HasChanges read these
        /// fields directly.
        /// </summary>
        private string _selectedRecoverySequencesPowerUp = "";
        private string _selectedRecoverySequencesIdle = "";
        private string _selectedRecoverySequencesMaintenance = "";
        private string _selectedRecoverySequencesPrePrint = "";
        private string _selectedRecoverySequencesPrinting = "";
        private string _selectedRecoverySequencesInJobMaintenance = "";
        private string _selectedRecoverySequencesPausing = "";
        private string _selectedRecoverySequencesPaused = "";
        private string _selectedRecoverySequencesResuming = "";
        private string _selectedRecoverySequencesPostPrint = "";
        private string _selectedRecoverySequencesFirmwareUpdate = "";
        private string _selectedRecoverySequencesShutdown = "";
        private string _selectedRecoverySequencesAlert = "";
        private string _selectedRecoverySequencesError = "";
        private string _selectedRecoverySequencesErrorHandler = "";
        private string _selectedRecoverySequencesTransitioning = "";
        private string _selectedRecoverySequencesPrepareForReady = "";
        private string _selectedRecoverySequencesReadyToPrint = "";
        /// <summary>
        /// This field backs two properties, SelectedRecoverySequencesService and
        /// SelectedRecoverySequencesServiceState, so setting either one changes what both return.
        /// </summary>
        private string _selectedRecoverySequencesServiceState = "";

        #endregion

        #region Constructor

        /// <summary>
        /// Only the configuration list is required: a null list throws ArgumentNullException, while
        /// a null entity is accepted. The choice list keeps the configurations' order and ends with
        /// "Not Relevant"; for example, configurations named A and B give A, B, Not Relevant.
        /// Cancel runs last, so with an entity every selection starts equal to the entity's value
        /// and HasChanges is false for a freshly built row.
        /// </summary>
        public ErrorRecoveryDataViewModel(ErrorInStateRecovery errorRecovery, IList<IErrorRecoverySequenceConfiguration> errorRecoveryConfigurationsList)
        {
            if (errorRecoveryConfigurationsList == null) throw new ArgumentNullException("errorRecoveryConfigurationsList");

            _errorRecovery = errorRecovery;

            // Names are copied in as strings, so a later change to a configuration object's Name
            // does not show up in this list.
            RecoverySequencesDataList = new ObservableCollection<string>();
            foreach (IErrorRecoverySequenceConfiguration errorRecoverySequence in errorRecoveryConfigurationsList)
            {
                RecoverySequencesDataList.Add(errorRecoverySequence.Name);
            }

            // adding item for when the user does not want the sequence at all
            RecoverySequencesDataList.Add("Not Relevant");

            // Loads the selections and Description, Code, Priority and Source from the entity;
            // with a null entity it does nothing and everything keeps its default.
            Cancel();
        }

        #endregion

        #region properties

        /// <summary>
        /// Returns the same entity instance given to the constructor, which Save updates in place;
        /// the table view model collects these instances after saving every row.
        /// </summary>
        public ErrorInStateRecovery ErrorRecoveryData
        {
            get { return _errorRecovery; }
        }

        /// <summary>
        /// Choices offered for every state selection; Save stores a selection only when it equals
        /// one of these entries.
        /// </summary>
        public ObservableCollection<string> RecoverySequencesDataList { get; set; }

        /// <summary>
        /// Plain auto-properties with no change notification and no part in HasChanges; Cancel
        /// loads them from the entity and Save writes them back.
        /// </summary>
        public string Description { get; set; }
        public long Code { get; set; }
        public string Priority { get; set; }
        public string Source { get; set; }

        /// <summary>
        /// Each per-state setter returns early on a value equal to the current one, so reassigning
        /// the same string raises no notification. Otherwise it stores the value and passes the
        /// property's own name to NotifyPropertyChanged. The table view model subscribes to this
        /// object's PropertyChanged. Every state property below follows this same pattern.
        /// </summary>
        public string SelectedRecoverySequencesPowerUp
        {
            get { return _selectedRecoverySequencesPowerUp; }
            set
            {
                if (_selectedRecoverySequencesPowerUp == value) return;

                _selectedRecoverySequencesPowerUp = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesPowerUp");
            }
        }

        public string SelectedRecoverySequencesIdle
        {
            get { return _selectedRecoverySequencesIdle; }
            set
            {
                if (_selectedRecoverySequencesIdle == value) return;

                _selectedRecoverySequencesIdle = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesIdle");
            }
        }

        public string SelectedRecoverySequencesMaintenance
        {
            get { return _selectedRecoverySequencesMaintenance; }
            set
            {
                if (_selectedRecoverySequencesMaintenance == value) return;

                _selectedRecoverySequencesMaintenance = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesMaintenance");
            }
        }

        public string SelectedRecoverySequencesPrePrint
        {
            get { return _selectedRecoverySequencesPrePrint; }
            set
            {
                if (_selectedRecoverySequencesPrePrint == value) return;

                _selectedRecoverySequencesPrePrint = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesPrePrint");
            }
        }

        public string SelectedRecoverySequencesPrinting
        {
            get { return _selectedRecoverySequencesPrinting; }
            set
            {
                if (_selectedRecoverySequencesPrinting == value) return;

                _selectedRecoverySequencesPrinting = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesPrinting");
            }
        }

        public string SelectedRecoverySequencesInJobMaintenance
        {
            get { return _selectedRecoverySequencesInJobMaintenance; }
            set
            {
                if (_selectedRecoverySequencesInJobMaintenance == value) return;

                _selectedRecoverySequencesInJobMaintenance = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesInJobMaintenance");
            }
        }

        public string SelectedRecoverySequencesPausing
        {
            get { return _selectedRecoverySequencesPausing; }
            set
            {
                if (_selectedRecoverySequencesPausing == value) return;

                _selectedRecoverySequencesPausing = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesPausing");
            }
        }

        public string SelectedRecoverySequencesPaused
        {
            get { return _selectedRecoverySequencesPaused; }
            set
            {
                if (_selectedRecoverySequencesPaused == value) return;

                _selectedRecoverySequencesPaused = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesPaused");
            }
        }

        public string SelectedRecoverySequencesResuming
        {
            get { return _selectedRecoverySequencesResuming; }
            set
            {
                if (_selectedRecoverySequencesResuming == value) return;

                _selectedRecoverySequencesResuming = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesResuming");
            }
        }

        public string SelectedRecoverySequencesPostPrint
        {
            get { return _selectedRecoverySequencesPostPrint; }
            set
            {
                if (_selectedRecoverySequencesPostPrint == value) return;

                _selectedRecoverySequencesPostPrint = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesPostPrint");
            }
        }

        public string SelectedRecoverySequencesFirmwareUpdate
        {
            get { return _selectedRecoverySequencesFirmwareUpdate; }
            set
            {
                if (_selectedRecoverySequencesFirmwareUpdate == value) return;

                _selectedRecoverySequencesFirmwareUpdate = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesFirmwareUpdate");
            }
        }

        public string SelectedRecoverySequencesShutdown
        {
            get { return _selectedRecoverySequencesShutdown; }
            set
            {
                if (_selectedRecoverySequencesShutdown == value) return;

                _selectedRecoverySequencesShutdown = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesShutdown");
            }
        }

        public string SelectedRecoverySequencesAlert
        {
            get { return _selectedRecoverySequencesAlert; }
            set
            {
                if (_selectedRecoverySequencesAlert == value) return;

                _selectedRecoverySequencesAlert = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesAlert");
            }
        }

        public string SelectedRecoverySequencesError
        {
            get { return _selectedRecoverySequencesError; }
            set
            {
                if (_selectedRecoverySequencesError == value) return;

                _selectedRecoverySequencesError = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesError");
            }
        }

        public string SelectedRecoverySequencesErrorHandler
        {
            get { return _selectedRecoverySequencesErrorHandler; }
            set
            {
                if (_selectedRecoverySequencesErrorHandler == value) return;

                _selectedRecoverySequencesErrorHandler = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesErrorHandler");
            }
        }

        public string SelectedRecoverySequencesTransitioning
        {
            get { return _selectedRecoverySequencesTransitioning; }
            set
            {
                if (_selectedRecoverySequencesTransitioning == value) return;

                _selectedRecoverySequencesTransitioning = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesTransitioning");
            }
        }

        /// <summary>
        /// Shares its backing field with SelectedRecoverySequencesServiceState but passes only its
        /// own name when notifying. A change made through this property is therefore not announced
        /// under the other property's name, although both now return the new value.
        /// </summary>
        public string SelectedRecoverySequencesService
        {
            get { return _selectedRecoverySequencesServiceState; }
            set
            {
                if (_selectedRecoverySequencesServiceState == value) return;

                _selectedRecoverySequencesServiceState = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesService");
            }
        }

        public string SelectedRecoverySequencesReadyToPrint
        {
            get { return _selectedRecoverySequencesReadyToPrint; }
            set
            {
                if (_selectedRecoverySequencesReadyToPrint == value) return;

                _selectedRecoverySequencesReadyToPrint = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesReadyToPrint");
            }
        }

        public string SelectedRecoverySequencesPrepareForReady
        {
            get { return _selectedRecoverySequencesPrepareForReady; }
            set
            {
                if (_selectedRecoverySequencesPrepareForReady == value) return;

                _selectedRecoverySequencesPrepareForReady = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesPrepareForReady");
            }
        }

        /// <summary>
        /// Cancel, Save and HasChanges all go through this property's field for the entity's
        /// Service value; it reads and writes the same field as SelectedRecoverySequencesService.
        /// </summary>
        public string SelectedRecoverySequencesServiceState
        {
            get { return _selectedRecoverySequencesServiceState; }
            set
            {
                if (_selectedRecoverySequencesServiceState == value) return;

                _selectedRecoverySequencesServiceState = value;
                NotifyPropertyChanged("", "SelectedRecoverySequencesServiceState");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// True when there is no entity, or when any per-state selection differs from the matching
        /// entity value by string comparison. Because | binds tighter than ||, a null entity
        /// returns true before any entity member is read. The single | operators evaluate every
        /// comparison instead of stopping at the first difference, which does not change the
        /// result. Description, Code, Priority and Source are not compared, so editing only those
        /// leaves this false. Example: entity Idle "Seq1" with selection "Not Relevant" gives true.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return (_errorRecovery == null) || _errorRecovery.PowerUp != _selectedRecoverySequencesPowerUp |
                       _errorRecovery.Idle != _selectedRecoverySequencesIdle |
                       _errorRecovery.Maintenance != _selectedRecoverySequencesMaintenance |
                       _errorRecovery.PrePrint != _selectedRecoverySequencesPrePrint |
                       _errorRecovery.Printing != _selectedRecoverySequencesPrinting |
                       _errorRecovery.InJobMaintenance != _selectedRecoverySequencesInJobMaintenance |
                       _errorRecovery.Pausing != _selectedRecoverySequencesPausing |
                       _errorRecovery.Paused != _selectedRecoverySequencesPaused |
                       _errorRecovery.Resuming != _selectedRecoverySequencesResuming |
                       _errorRecovery.PostPrint != _selectedRecoverySequencesPostPrint |
                       _errorRecovery.FirmwareUpdate != _selectedRecoverySequencesFirmwareUpdate |
                       _errorRecovery.Shutdown != _selectedRecoverySequencesShutdown |
                       _errorRecovery.Alert != _selectedRecoverySequencesAlert |
                       _errorRecovery.Error != _selectedRecoverySequencesError |
                       _errorRecovery.ErrorHandler != _selectedRecoverySequencesErrorHandler |
                       _errorRecovery.Transitioning != _selectedRecoverySequencesTransitioning |
                       _errorRecovery.PrepareForReady != _selectedRecoverySequencesPrepareForReady |
                       _errorRecovery.ReadyToPrint != _selectedRecoverySequencesReadyToPrint |
                       _errorRecovery.Service != _selectedRecoverySequencesServiceState;
            }
        }
        /// <summary>
        /// Copies the edited values into the entity in place. Each state value is looked up in
        /// RecoverySequencesDataList: a selection equal to an entry stores that entry, and anything
        /// else stores null. For example, a selection still at its initial empty string stores null
        /// when no configuration has an empty name, while "Not Relevant" is stored as that text.
        /// With no entity, the first assignment throws NullReferenceException.
        /// </summary>
        public void Save()
        {
            _errorRecovery.Description = Description;
            _errorRecovery.Code = Code;
            _errorRecovery.Priority = Priority;
            _errorRecovery.Source = Source;
            _errorRecovery.PowerUp = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesPowerUp);
            _errorRecovery.Idle = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesIdle);
            _errorRecovery.Maintenance = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesMaintenance);
            _errorRecovery.PrePrint = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesPrePrint);
            _errorRecovery.Printing = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesPrinting);
            _errorRecovery.InJobMaintenance = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesInJobMaintenance);
            _errorRecovery.Pausing = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesPausing);
            _errorRecovery.Paused = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesPaused);
            _errorRecovery.Resuming = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesResuming);
            _errorRecovery.PostPrint = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesPostPrint);
            _errorRecovery.FirmwareUpdate = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesFirmwareUpdate);
            _errorRecovery.Shutdown = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesShutdown);
            _errorRecovery.Alert = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesAlert);
            _errorRecovery.Error = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesError);
            _errorRecovery.ErrorHandler = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesErrorHandler);
            _errorRecovery.Transitioning = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesTransitioning);
            _errorRecovery.PrepareForReady = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesPrepareForReady);
            _errorRecovery.ReadyToPrint = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesReadyToPrint);
            // The entity's Service value is taken from the shared ServiceState field, so whichever
            // of the two service properties was set last wins.
            _errorRecovery.Service = RecoverySequencesDataList.FirstOrDefault(i => i == SelectedRecoverySequencesServiceState);
        }

        /// <summary>
        /// Reverts every editable value to the entity's current value, including Description, Code,
        /// Priority and Source. Values are copied as they are, even when a name is no longer in
        /// RecoverySequencesDataList, so a selection may match no choice until it is changed. With
        /// a null entity nothing is touched.
        /// </summary>
        public void Cancel()
        {
            if (_errorRecovery != null)
            {
                Description = _errorRecovery.Description;
                Code = _errorRecovery.Code;
                Priority = _errorRecovery.Priority;
                Source = _errorRecovery.Source;
                SelectedRecoverySequencesPowerUp = _errorRecovery.PowerUp;
                SelectedRecoverySequencesIdle = _errorRecovery.Idle;
                SelectedRecoverySequencesMaintenance = _errorRecovery.Maintenance;
                SelectedRecoverySequencesPrePrint = _errorRecovery.PrePrint;
                SelectedRecoverySequencesPrinting = _errorRecovery.Printing;
                SelectedRecoverySequencesInJobMaintenance = _errorRecovery.InJobMaintenance;
                SelectedRecoverySequencesPausing = _errorRecovery.Pausing;
                SelectedRecoverySequencesPaused = _errorRecovery.Paused;
                SelectedRecoverySequencesResuming = _errorRecovery.Resuming;
                SelectedRecoverySequencesPostPrint = _errorRecovery.PostPrint;
                SelectedRecoverySequencesFirmwareUpdate = _errorRecovery.FirmwareUpdate;
                SelectedRecoverySequencesShutdown = _errorRecovery.Shutdown;
                SelectedRecoverySequencesAlert = _errorRecovery.Alert;
                SelectedRecoverySequencesError = _errorRecovery.Error;
                SelectedRecoverySequencesErrorHandler = _errorRecovery.ErrorHandler;
                SelectedRecoverySequencesTransitioning = _errorRecovery.Transitioning;
                SelectedRecoverySequencesPrepareForReady = _errorRecovery.PrepareForReady;
                SelectedRecoverySequencesReadyToPrint = _errorRecovery.ReadyToPrint;
                // The entity's Service value goes into the field shared with
                // SelectedRecoverySequencesService, so both properties return it, but only the
                // ServiceState name is notified.
                SelectedRecoverySequencesServiceState = _errorRecovery.Service;
            }
        }

        #endregion

    }
}
