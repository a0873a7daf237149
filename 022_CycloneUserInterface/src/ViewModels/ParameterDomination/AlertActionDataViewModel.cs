/*
 * Keeps an editable copy of one alert action record's code, description, GUI type and GUI name,
 * separate from the wrapped IAlertActionData model. The constructor fills the copy through Cancel.
 * Edits change only the copy and raise change notifications. HasChanges compares copy and model
 * field by field, Save writes the copy into the model, and Cancel reloads the copy from the model.
 */
using System;
using Common.Services;
using Common.Services.Interfaces;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    public class AlertActionDataViewModel : ModelBase, IAlertActionDataViewModel
    {
        // MEMBERS
        private readonly IAlertActionData _alertActionData;// The model

        // BINDINGS
        private long _code;
        private AlertActionGuiType _alertActionGuiType;
        private string _alertDescription=string.Empty;
        private string _alertActionGuiName=string.Empty;

        /// <summary>
        /// The model is kept for the object's lifetime, and Save and Cancel always work against
        /// this one instance.
        /// </summary>
        public AlertActionDataViewModel(IAlertActionData alertActionData)
        {
            // Checked before Cancel runs, since Cancel reads every field from the model.
            if (alertActionData == null)
                throw new ArgumentNullException("alertActionData");

            _alertActionData = alertActionData;

            // Copies the model into the bound fields, so a new instance starts with bound values
            // equal to the model's.
            Cancel();
        }

        public IAlertActionData AlertActionData
        {
            get { return _alertActionData; }
        }

        public long Code
        {
            get { return _code; }
            set
            {
                // Equality guard: assigning the current value raises no notification, so Cancel on
                // an unedited row stays silent.
                if (_code == value) return;
                _code = value;
                NotifyPropertyChanged("", "Code");
            }
        }

        public string AlertDescription
        {
            get { return _alertDescription; }
            set
            {
                if (_alertDescription == value) return;
                _alertDescription = value;
                NotifyPropertyChanged("", "AlertDescription");
            }
        }

        public AlertActionGuiType AlertActionGuiType
        {
            get { return _alertActionGuiType; }
            set
            {
                if (_alertActionGuiType == value) return;
                _alertActionGuiType = value;
                NotifyPropertyChanged("", "AlertActionGuiType");
            }
        }

        public string AlertActionGuiName
        {
            get { return _alertActionGuiName; }
            set
            {
                if (_alertActionGuiName == value) return;
                _alertActionGuiName = value;
                NotifyPropertyChanged("", "AlertActionGuiName");
            }
        }

        public bool HasChanges
        {
            get
            {
                // Reads the model's current values on every call. Strings compare by value, so
                // text edited back to the original counts as no change.
                return (Code != _alertActionData.Code)
                       || (AlertDescription != _alertActionData.AlertDescription)
                       || (AlertActionGuiType != _alertActionData.AlertActionGuiType)
                       || (AlertActionGuiName != _alertActionData.AlertActionGuiName);
            }
        }

        public void Save()
        {
            // Save raises no notification of its own and does not touch the bound fields.
            _alertActionData.Code = Code;
            _alertActionData.AlertDescription = AlertDescription;
            _alertActionData.AlertActionGuiType = AlertActionGuiType;
            _alertActionData.AlertActionGuiName = AlertActionGuiName;
        }

        public void Cancel()
        {
           Code = _alertActionData.Code;
           AlertDescription = _alertActionData.AlertDescription;
            AlertActionGuiType = _alertActionData.AlertActionGuiType;
            AlertActionGuiName = _alertActionData.AlertActionGuiName;
        }
    }
}
